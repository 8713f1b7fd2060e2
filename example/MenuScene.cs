// The menu scene ("menu"): built in parts, one per group of jobs.
using UnityEngine;

public static partial class MenuScene
{
    /// <summary>The menu's UI root.</summary>
    public static Transform Canvas;

    public static void Build()
    {
        Canvas = SceneKit.Ui("Canvas", null).transform;
        Core();
        Shop();
        Services();
        Parts();
    }

    /// <summary>Managers, the menu flow, settings and key rebinding (M1, M2, M15, M16).</summary>
    static partial void Core();
    /// <summary>Trains, store, repair and paint (M3-M6).</summary>
    static partial void Shop();
    /// <summary>Profile, leaderboard, graphs, missions, bonus, rewarded video, sales, level up (M7-M14).</summary>
    static partial void Services();
    /// <summary>The screens' smaller parts: start-up, texts, loading, settings, train list, store, profile.</summary>
    static partial void Parts();
}
