// Stand-in for SimpleJSON (the small JSON library for Unity): JSON.Parse and the JSONNode/JSONArray
// members the game uses. The parsing and the tree are System.Text.Json's; a JSONNode wraps one of
// its nodes (none for a missing key, which reads as a null string).
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => new JSONNode(JsonNode.Parse(aJSON));
    }

    public class JSONNode
    {
        internal readonly JsonNode node;
        internal JSONNode(JsonNode node) { this.node = node; }

        public JSONNode this[string aKey]
        {
            get => new JSONNode((node as JsonObject)?[aKey]);
            set => ((JsonObject)node)[aKey] = value?.node?.DeepClone();
        }

        public JSONArray AsArray => node is JsonArray ? new JSONArray(node) : null;

        public bool AsBool
            => node is JsonValue v && (v.GetValueKind() == JsonValueKind.True
                || v.GetValueKind() == JsonValueKind.String && bool.TryParse(v.GetValue<string>(), out bool b) && b);

        public static implicit operator string(JSONNode d)
        {
            if (d?.node == null) return null;
            return d.node.GetValueKind() == JsonValueKind.String ? d.node.GetValue<string>() : d.node.ToJsonString();
        }

        public static implicit operator JSONNode(string s) => new JSONNode(s == null ? null : JsonValue.Create(s));
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonNode node) : base(node) { }

        public int Count => ((JsonArray)node).Count;
        public JSONNode this[int aIndex] => new JSONNode(((JsonArray)node)[aIndex]);
    }
}
