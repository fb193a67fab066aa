/*
 * Stand-in for the ad SDK's JSON helper (PolyXXJSON.MiniJSON), handing the work to
 * System.Text.Json: objects decode to Hashtable, arrays to ArrayList, numbers to double, and text
 * that is not JSON to null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace PolyXXJSON
{
    public static class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return JsonSerializer.Serialize(Plain(json));
        }

        public static object jsonDecode(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json)) return Tree(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Plain(object value)
        {
            if (value is IDictionary map)
            {
                Dictionary<string, object> plain = new Dictionary<string, object>();
                foreach (DictionaryEntry e in map) plain["" + e.Key] = Plain(e.Value);
                return plain;
            }
            if (value is IList list)
            {
                List<object> plain = new List<object>();
                foreach (object item in list) plain.Add(Plain(item));
                return plain;
            }
            return value;
        }

        static object Tree(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Hashtable table = new Hashtable();
                    foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Tree(p.Value);
                    return table;
                case JsonValueKind.Array:
                    ArrayList list = new ArrayList();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Tree(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
