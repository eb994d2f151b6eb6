// Stand-in for System.Net.Json, the JSON library that SelsaTo uses, which no registry here serves.
// Only the types and members that SelsaTo calls; the parsing is done by Newtonsoft.Json. Every
// scalar comes back from GetValue() as a string (numbers in invariant form), a JSON null as null.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Net.Json
{
    public abstract class JsonObject
    {
        public abstract object GetValue();
    }

    public class JsonObjectCollection : JsonObject
    {
        private readonly Dictionary<string, JsonObject> m_items = new Dictionary<string, JsonObject>();

        /// <summary>The value under the key, or null when the object has no such key.</summary>
        public JsonObject this[string name]
        {
            get
            {
                JsonObject value;
                m_items.TryGetValue(name, out value);
                return value;
            }
        }

        public int Count { get { return m_items.Count; } }

        public override object GetValue() { return this; }

        internal void Add(string name, JsonObject value) { m_items[name] = value; }
    }

    public class JsonArrayCollection : JsonObject
    {
        private readonly List<JsonObject> m_items = new List<JsonObject>();

        public JsonObject this[int index] { get { return m_items[index]; } }

        public int Count { get { return m_items.Count; } }

        public override object GetValue() { return this; }

        internal void Add(JsonObject value) { m_items.Add(value); }
    }

    internal class JsonValue : JsonObject
    {
        private readonly string m_value;

        internal JsonValue(string value) { m_value = value; }

        public override object GetValue() { return m_value; }
    }

    public class JsonTextParser
    {
        public JsonObject Parse(string text)
        {
            // Dates stay text: the code parses them itself.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                return Convert(JToken.ReadFrom(reader));
        }

        private static JsonObject Convert(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    JsonObjectCollection obj = new JsonObjectCollection();
                    foreach (JProperty property in ((JObject)token).Properties())
                        obj.Add(property.Name, Convert(property.Value));
                    return obj;
                case JTokenType.Array:
                    JsonArrayCollection array = new JsonArrayCollection();
                    foreach (JToken item in (JArray)token)
                        array.Add(Convert(item));
                    return array;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return new JsonValue(null);
                case JTokenType.Boolean:
                    return new JsonValue((bool)token ? "true" : "false");
                default:
                    return new JsonValue(System.Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture));
            }
        }
    }

    public static class JsonUtility
    {
        public static bool GenerateIndentedJsonText = true;
    }
}
