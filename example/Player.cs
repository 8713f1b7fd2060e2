// The host's part of the start, shared with the tests: the scenes of the build and the player's
// start and quit.
using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

public static class Player
{
    /// <summary>The build order: "menu" first (the player starts there; the tutorial's depot button loads
    /// index 0), then "garage" and "game" (DepoInterface's Back and Play load index - 1 and + 1), the
    /// older menus (they load "game" by name) and the four lines in map order (NGameMenu's next
    /// level is index + 1; the last line has none).</summary>
    public static readonly string[] SceneNames = { "menu", "garage", "game", "mainmenu", "newmainmenu", "game0", "game1", "game2", "game3" };

    /// <summary>Starts the player with its data folder and loads the first scene of the build.</summary>
    public static void Start(string dataFolder)
    {
        EngineHost.Start(dataFolder);
        ResetGameStatics();
        EngineHost.Scenes.Clear();
        EngineHost.Scenes.AddRange(SceneNames);
        EngineHost.SceneBuilder = Scenes.Build;
        EngineHost.LoadScene(SceneNames[0]);
    }

    public static void Quit() => EngineHost.Quit();

    /// <summary>A start of the player is a new process: the game's static fields start over, and
    /// each class's static constructor runs again.</summary>
    static void ResetGameStatics()
    {
        foreach (var type in typeof(Stats).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            if (type.TypeInitializer == null) continue;
            var rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, type, true);
            var il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }
}
