// A replacement for SimpleJSON: the calls that Monster.SetAttributes makes, handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return new JSONNode(JsonDocument.Parse(text).RootElement);
        }
    }

    public class JSONNode
    {
        private readonly JsonElement element;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        // a missing key gives an empty node
        public JSONNode this[string key]
        {
            get
            {
                JsonElement value;
                return new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out value) ? value : default(JsonElement));
            }
        }

        // an empty node or one that is not a number reads as 0
        public int AsInt
        {
            // A number held in a string reads as 0 here, while SimpleJSON parses it.
            get { return element.ValueKind == JsonValueKind.Number ? (int)element.GetDouble() : 0; }
        }
    }
}
