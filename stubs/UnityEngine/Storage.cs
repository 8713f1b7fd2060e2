// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a JSON file in
// Application.persistentDataPath (written by Save and when the player quits), and JsonUtility,
// which hands on to System.Text.Json for the public and [SerializeField] fields of a type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        internal static void Unload() => values = null;

        public static void SetInt(string key, int value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetFloat(string key, float value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetString(string key, string value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static int GetInt(string key, int defaultValue = 0)
            => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f)
            => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "")
            => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return Write(obj, 0).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // This stub creates a type derived from ScriptableObject through CreateInstance and
            // fills it. Unity's FromJson rejects types derived from UnityEngine.Object and leaves
            // them to FromJsonOverwrite.
            var obj = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : New(type);
            ReadInto(JsonNode.Parse(json) as JsonObject, obj);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => ReadInto(JsonNode.Parse(json) as JsonObject, objectToOverwrite);

        static object New(Type t)
        {
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        static IEnumerable<FieldInfo> Fields(Type t) => Engine.SerializedFields(t).Where(f => !(f.DeclaringType == typeof(Object)));

        static JsonNode Write(object v, int depth)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (v is string s) return JsonValue.Create(s);
            if (v is bool b) return JsonValue.Create(b);
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (t.IsPrimitive) return JsonValue.Create(Convert.ToDouble(v));
            if (v is Object uo) return new JsonObject { ["instanceID"] = uo.GetInstanceID() };
            if (v is IList list)
            {
                var a = new JsonArray();
                foreach (var e in list) a.Add(Write(e, depth + 1));
                return a;
            }
            var o = new JsonObject();
            if (depth > 10) return o;
            foreach (var f in Fields(t)) o[f.Name] = Write(f.GetValue(v), depth + 1);
            return o;
        }

        static void ReadInto(JsonObject node, object target)
        {
            if (node == null || target == null) return;
            foreach (var f in Fields(target.GetType()))
                if (node.TryGetPropertyValue(f.Name, out var n) && n != null)
                    f.SetValue(target, Read(n, f.FieldType, f.GetValue(target)));
        }

        static object Read(JsonNode n, Type t, object existing)
        {
            if (t == typeof(string)) return n.GetValue<JsonElement>().ToString();
            if (t == typeof(bool)) return n.GetValue<JsonElement>().ValueKind == JsonValueKind.True;
            if (t.IsEnum) return Enum.ToObject(t, (long)n.GetValue<JsonElement>().GetDouble());
            if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<JsonElement>().GetDouble(), t);
            if (typeof(Object).IsAssignableFrom(t)) return existing;
            if (t.IsArray && n is JsonArray arr)
            {
                var a = Array.CreateInstance(t.GetElementType(), arr.Count);
                for (int i = 0; i < arr.Count; i++) a.SetValue(arr[i] == null ? null : Read(arr[i], t.GetElementType(), null), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && n is JsonArray larr)
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in larr) l.Add(e == null ? null : Read(e, t.GetGenericArguments()[0], null));
                return l;
            }
            var obj = existing ?? New(t);
            ReadInto(n as JsonObject, obj);
            return obj;
        }
    }
}
