// Stand-in for the maker's analytics plug-in (SafeAnalytics): each call writes its event to the log.
// EndEvent (the plug-in's end of a session) is never raised here.
using System;
using UnityEngine;

public static class SafeAnalytics
{
    public static event Action EndEvent;

    public static void StartLevel(string level, string mode) => Debug.Log($"SafeAnalytics: StartLevel {level} {mode}");
    public static void LevelWin(string level, string mode) => Debug.Log($"SafeAnalytics: LevelWin {level} {mode}");
    public static void LevelLose(string level, string mode) => Debug.Log($"SafeAnalytics: LevelLose {level} {mode}");
    public static void GameOver(string mode) => Debug.Log($"SafeAnalytics: GameOver {mode}");
    public static void ButtonClick(string button) => Debug.Log($"SafeAnalytics: ButtonClick {button}");
}
