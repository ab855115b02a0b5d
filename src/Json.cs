/*
 * Wraps System.Text.Json nodes so that lookups do not fail on absent data: Get on a missing key,
 * an index past the end, or a value that is not an object or array yields a wrapper around null,
 * and the getters turn that into 0 or null. BJUtility reads config files into this wrapper through
 * ToObjectFromJS.
 */
using System.IO;
using System.Text.Json.Nodes;

/// <summary>A read-only view of a JSON value; a missing key or index gives a null value.</summary>
public class JsonValue
{
    readonly JsonNode mNode;

    public JsonValue(JsonNode node)
    {
        mNode = node;
    }

    public JsonNode Node => mNode;

    public JsonValue Get(string key)
    {
        return new JsonValue(mNode is JsonObject obj ? obj[key] : null);
    }

    public JsonValue Get(int index)
    {
        // For example, index 5 of a three-element array gives a null value.
        return new JsonValue(mNode is JsonArray array && index < array.Count ? array[index] : null);
    }

    public int GetInt()
    {
        // The long is cast to int, so a number outside the int range wraps.
        return (int)GetLong();
    }

    public long GetLong()
    {
        return mNode == null ? 0 : mNode.GetValue<long>();
    }

    public string GetString()
    {
        return mNode?.GetValue<string>();
    }

    public int GetLength()
    {
        return mNode is JsonArray array ? array.Count : 0;
    }

    public override string ToString()
    {
        return mNode?.ToJsonString();
    }
}

public static class JsonUtility
{
    public static JsonValue ToObjectFromJS(string text)
    {
        return new JsonValue(JsonNode.Parse(text));
    }

    public static bool IsNull(JsonValue json)
    {
        // True both for a null reference and for a wrapper of a missing value.
        return json == null || json.Node == null;
    }
}

public static class BJUtility
{
    /// <summary>Reads Config/&lt;name&gt;.json beside the assembly; null when it is absent.</summary>
    public static JsonValue LoadJsonConfig(string name)
    {
        string path = Path.Combine(Path.GetDirectoryName(typeof(BJUtility).Assembly.Location), "Config", name + ".json");
        return File.Exists(path) ? JsonUtility.ToObjectFromJS(File.ReadAllText(path)) : null;
    }
}
