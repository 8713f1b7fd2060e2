// Stand-in for FileBasedPrefs (a PlayerPrefs replacement that keeps its values in a file): values by
// key in memory, read from a JSON file in Application.persistentDataPath on first use; ManualySave
// writes the file, so what was saved is there on the next start (EngineHost.Start drops the memory).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class FileBasedPrefs
{
    static Dictionary<string, JsonElement> values;
    static string FilePath => Path.Combine(Application.persistentDataPath, "filebasedprefs.json");

    static Dictionary<string, JsonElement> Values
        => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JsonElement>();
    internal static void Unload() => values = null;

    public static void SetInt(string key, int value) => Values[key] = JsonSerializer.SerializeToElement(value);
    public static void SetFloat(string key, float value) => Values[key] = JsonSerializer.SerializeToElement(value);
    public static void SetString(string key, string value) => Values[key] = JsonSerializer.SerializeToElement(value);
    public static void SetBool(string key, bool value) => Values[key] = JsonSerializer.SerializeToElement(value);

    public static int GetInt(string key, int defaultValue = 0)
        => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f)
        => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
    public static string GetString(string key, string defaultValue = "")
        => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
    public static bool GetBool(string key, bool defaultValue = false)
        => Values.TryGetValue(key, out var v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean() : defaultValue;

    public static bool HasKey(string key) => Values.ContainsKey(key);
    public static void DeleteKey(string key) => Values.Remove(key);
    public static void DeleteAll() => Values.Clear();

    public static void ManualySave()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }
}
