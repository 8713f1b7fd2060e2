using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from StreamingAssets/Localization.txt (one "key=text" a line,
/// English). A key without a text comes back as it is.
/// </summary>
public static class Localizator
{
    /// <summary>
    /// The system language when the build has it (ProjectInfo.BuildSettings), else English.
    /// </summary>
    public static SystemLanguage defaultLanguage = SystemLanguage.English;
    public static bool isInited;

    static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

    /// <summary>
    /// Waits for the build's settings: ProjectInfo calls it again once it has read them.
    /// </summary>
    public static void Init()
    {
        if (ProjectInfo.BuildSettings != null)
            ForceInit();
    }

    /// <summary>
    /// Starts now, with English alone when the build's settings are not read yet.
    /// </summary>
    public static void ForceInit()
    {
        SystemLanguage[] languages = ProjectInfo.BuildSettings != null ? ProjectInfo.BuildSettings.BuildLanguages : new SystemLanguage[0];
        defaultLanguage = Array.IndexOf(languages, Application.systemLanguage) >= 0 ? Application.systemLanguage : SystemLanguage.English;

        strings.Clear();
        foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Localization.txt")))
        {
            int split = line.IndexOf('=');
            if (split > 0)
                strings[line.Substring(0, split)] = line.Substring(split + 1);
        }
        isInited = true;
    }

    public static string GetString(string key)
    {
        string text;
        return strings.TryGetValue(key, out text) ? text : key;
    }

    /// <summary>
    /// Replaces each "[key]" in the text by its string: "[Level] 5" gives "Level 5".
    /// </summary>
    public static string Localize(string text)
    {
        return Regex.Replace(text, @"\[([^\]]+)\]", match => GetString(match.Groups[1].Value));
    }
}
