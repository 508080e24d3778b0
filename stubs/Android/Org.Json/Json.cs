// Stand-in for Org.Json's JSONObject and JSONArray: JSON values read and written through System.Text.Json.
using System;
using System.Text.Json.Nodes;

namespace Org.Json
{
  public class JSONException : Java.Lang.Exception
  {
    public JSONException(string message) : base(message)
    {
    }
  }

  public class JSONObject : Java.Lang.Object
  {
    readonly JsonObject node;

    public JSONObject()
    {
      node = new JsonObject();
    }

    public JSONObject(string json)
    {
      try
      {
        node = JsonNode.Parse(json) as JsonObject ?? throw new JSONException("Not a JSON object: " + json);
      }
      catch (System.Text.Json.JsonException e)
      {
        throw new JSONException(e.Message);
      }
    }

    public bool Has(string name) => node.ContainsKey(name);

    public string GetString(string name) => Get(name).ToString();

    public bool GetBoolean(string name)
    {
      var value = Get(name);
      if (value is JsonValue v && v.TryGetValue(out bool b))
        return b;
      if (bool.TryParse(value.ToString(), out b))
        return b;
      throw new JSONException($"JSONObject[\"{name}\"] is not a boolean.");
    }

    /// <summary>
    /// Only text that parses as a whole int is accepted, so 1.5 throws; Android's getInt truncates
    /// it to 1.
    /// </summary>
    public int GetInt(string name) => int.TryParse(Get(name).ToString(), out var i) ? i : throw new JSONException($"JSONObject[\"{name}\"] is not a number.");

    public string OptString(string name) => node.TryGetPropertyValue(name, out var value) && value != null ? value.ToString() : string.Empty;

    public JSONObject Put(string name, string value)
    {
      node[name] = value;
      return this;
    }

    public JSONObject Put(string name, bool value)
    {
      node[name] = value;
      return this;
    }

    public JSONObject Put(string name, int value)
    {
      node[name] = value;
      return this;
    }

    JsonNode Get(string name) =>
      node.TryGetPropertyValue(name, out var value) && value != null ? value : throw new JSONException($"JSONObject[\"{name}\"] not found.");

    public override string ToString() => node.ToJsonString();
  }

  public class JSONArray : Java.Lang.Object
  {
    readonly JsonArray node;

    public JSONArray()
    {
      node = new JsonArray();
    }

    public JSONArray(string json)
    {
      // Malformed text throws System.Text.Json's JsonException here, not JSONException as in the
      // JSONObject constructor and in org.json.
      node = JsonNode.Parse(json) as JsonArray ?? throw new JSONException("Not a JSON array: " + json);
    }

    public int Length() => node.Count;

    public string GetString(int index) => node[index]?.ToString();

    public override string ToString() => node.ToJsonString();
  }
}
