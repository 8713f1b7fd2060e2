/*
 * A static facade: every member passes its key, default and value unchanged to FileBasedPrefs, so
 * storage behaves however FileBasedPrefs does.
 */
using UnityEngine;

public static class PlayerPrefsHelper {

    /// <summary>
    /// Removes every stored key, including all of NMenu's level unlock flags.
    /// </summary>
    public static void DeleteAll()
    {
        FileBasedPrefs.DeleteAll();
    }

    public static void DeleteKey(string key)
    {
        FileBasedPrefs.DeleteKey(key);
    }

    public static float GetFloat(string key, float defaultValue = 0F)
    {
        return FileBasedPrefs.GetFloat(key, defaultValue);
    }

    /// <summary>
    /// NMenu.isLevelLocked relies on the default 0 to treat a missing unlock key as locked.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0)
    {
        return FileBasedPrefs.GetInt(key, defaultValue);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return FileBasedPrefs.GetString(key, defaultValue);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        return FileBasedPrefs.GetBool(key, defaultValue);
    }

    public static bool HasKey(string key)
    {
        return FileBasedPrefs.HasKey(key);
    }

    public static void SetFloat(string key, float value)
    {
        FileBasedPrefs.SetFloat(key, value);
    }

    /// <summary>
    /// NMenu.UnlockLevel writes 1 here, and any nonzero value reads as unlocked.
    /// </summary>
    public static void SetInt(string key, int value)
    {
        FileBasedPrefs.SetInt(key, value);
    }

    public static void SetString(string key, string value)
    {
        FileBasedPrefs.SetString(key, value);
    }

    public static void SetBool(string key, bool value)
    {
        FileBasedPrefs.SetBool(key, value);
    }
}
