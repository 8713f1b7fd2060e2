// The host's part of the start, shared with the tests: the scenes of the build and the player's
// start and quit.
using UnityEngine;

public static class Player
{
    public static readonly string[] SceneNames = { "menu", "game0", "game1", "game2", "game3", "game" };

    /// <summary>Starts the player with its data folder and loads the first scene of the build.</summary>
    public static void Start(string dataFolder)
    {
        EngineHost.Start(dataFolder);
        EngineHost.Scenes.Clear();
        EngineHost.Scenes.AddRange(SceneNames);
        EngineHost.SceneBuilder = Scenes.Build;
        EngineHost.LoadScene(SceneNames[0]);
    }

    public static void Quit() => EngineHost.Quit();
}
