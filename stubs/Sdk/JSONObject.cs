// Stand-in for the JSON plug-in's value class (JSONObject), handed on to System.Text.Json: parses
// real JSON, indexes arrays, reads and adds object fields, and prints raw JSON text.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
	/// <summary>
	/// Non-ASCII text stays as written, so saved master data reads back the same.
	/// </summary>
	private static readonly JsonSerializerOptions sWriteOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	/// <summary>
	/// The JSON value; null for a JSON null.
	/// </summary>
	private readonly JsonNode mNode;

	/// <summary>
	/// An empty object, for AddField.
	/// </summary>
	public JSONObject()
	{
		mNode = new JsonObject();
	}

	public JSONObject(string json)
	{
		mNode = JsonNode.Parse(json);
	}

	private JSONObject(JsonNode node)
	{
		mNode = node;
	}

	/// <summary>
	/// Elements of an array.
	/// </summary>
	public int Count()
	{
		return mNode.AsArray().Count;
	}

	/// <summary>
	/// The index-th element of an array.
	/// </summary>
	public JSONObject this[int index]
	{
		get { return Wrap(mNode.AsArray()[index]); }
	}

	/// <summary>
	/// null when the field is absent or JSON null.
	/// </summary>
	public JSONObject GetField(string name)
	{
		if (mNode is JsonObject obj && obj.TryGetPropertyValue(name, out JsonNode value))
		{
			return Wrap(value);
		}
		return null;
	}

	/// <summary>
	/// A number field as an int.
	/// </summary>
	public int GetFieldAsInt(string name)
	{
		return int.Parse(mNode[name].ToJsonString(), CultureInfo.InvariantCulture);
	}

	public bool HasField(string name)
	{
		return mNode is JsonObject obj && obj.ContainsKey(name);
	}

	/// <summary>
	/// The JSON text, as ToString.
	/// </summary>
	public string print()
	{
		return ToString();
	}

	public void AddField(string name, int value)
	{
		mNode[name] = JsonValue.Create(value);
	}

	/// <summary>
	/// Written in the shortest form that float.Parse reads back to the same value.
	/// </summary>
	public void AddField(string name, float value)
	{
		mNode[name] = JsonValue.Create(value);
	}

	/// <summary>
	/// Adds a copy of the value.
	/// </summary>
	public void AddField(string name, JSONObject value)
	{
		mNode[name] = value.mNode == null ? null : value.mNode.DeepClone();
	}

	/// <summary>
	/// Raw JSON text: strings keep their quotes, numbers are plain invariant text, booleans are
	/// true/false, objects and arrays are compact.
	/// </summary>
	public override string ToString()
	{
		if (mNode == null)
		{
			return "null";
		}
		return mNode.ToJsonString(sWriteOptions);
	}

	private static JSONObject Wrap(JsonNode node)
	{
		return node == null ? null : new JSONObject(node);
	}
}
