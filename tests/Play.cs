// Test helper: a fresh player in its own data folder, started as the example starts it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Starts the player on an empty profile; returns its data folder.</summary>
    public static string Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "train-game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Player.Start(dir);
        return dir;
    }

    /// <summary>Quits and starts the player again on the same data folder.</summary>
    public static void Restart(string dir)
    {
        Player.Quit();
        Player.Start(dir);
    }

    /// <summary>Clicks the one active button of that name, then runs a frame.</summary>
    public static void Click(string name)
    {
        EngineHost.FindAll<Button>(false).Single(b => b.name == name).onClick.Invoke();
        EngineHost.Frame();
    }

    /// <summary>Plays a line typed in the start ("set MusicSlider 0.4", "type NameField Neo"...): the
    /// player's own input, as example/Program.cs takes it.</summary>
    public static void Command(string line) => Program.Command(line);

    /// <summary>The first component of that type on an object of that name, active or not.</summary>
    public static T Find<T>(string name) where T : Component => EngineHost.FindAll<T>().First(c => c.name == name);

    /// <summary>Drags the cab's throttle and brake levers, as the start's "set" does.</summary>
    public static void Levers(float speed, float brake)
    {
        Command(FormattableString.Invariant($"set SpeedLever {speed}"));
        Command(FormattableString.Invariant($"set BrakeLever {brake}"));
    }
}
