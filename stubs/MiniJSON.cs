// Stand-in for MiniJSON: Json.Deserialize into Dictionary<string, object> / List<object> / string / long / double / bool,
// handing on to System.Text.Json for the parsing; Serialize likewise.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try { using (var doc = JsonDocument.Parse(json)) return Convert(doc.RootElement); }
            catch (JsonException) { return null; }
        }
        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (var i in e.EnumerateArray()) l.Add(Convert(i));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out var n) ? (object)n : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
        /// <summary>
        /// The default encoder of System.Text.Json also escapes characters such as &lt;, &gt; and
        /// &amp;, which MiniJSON writes out as they are.
        /// </summary>
        public static string Serialize(object obj) { return JsonSerializer.Serialize(obj); }
    }
}
