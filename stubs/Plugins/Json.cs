// Stand-in for the JSON helper the face animation uses (string.hashtableFromJson): written from the game's call.
using System.Collections;
using System.Text.Json;

public static class Json
{
    /// <summary>
    /// Parses a JSON object: objects become Hashtable, arrays ArrayList, integers long, other
    /// numbers double, strings string, true/false bool, null null.
    /// </summary>
    public static Hashtable hashtableFromJson(this string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            return Value(doc.RootElement) as Hashtable;
        }
    }

    static object Value(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable h = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    h[p.Name] = Value(p.Value);
                }
                return h;
            case JsonValueKind.Array:
                ArrayList a = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    a.Add(Value(item));
                }
                return a;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                long l;
                if (e.TryGetInt64(out l))
                {
                    return l;
                }
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
