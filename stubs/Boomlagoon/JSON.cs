// Stand-in for the Boomlagoon JSON library: JSONObject.Parse, GetString, GetNumber, GetArray and
// JSONArray (Length, indexer, items whose Obj is a JSONObject), over System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	/// <summary>
	/// Only reading is provided here, whereas the library's JSONObject can also be built up and
	/// changed (Add, Remove) and written back out as text.
	/// </summary>
	public class JSONObject
	{
		JsonElement m_Element;

		JSONObject(JsonElement element) { m_Element = element; }

		/** The object in text, or null if text is not a JSON object */
		public static JSONObject Parse(string text)
		{
			if (text == null)
				return null;
			try
			{
				using (var doc = JsonDocument.Parse(text))
					return doc.RootElement.ValueKind == JsonValueKind.Object ? new JSONObject(doc.RootElement.Clone()) : null;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		bool TryGet(string key, JsonValueKind kind, out JsonElement value)
		{
			return m_Element.TryGetProperty(key, out value) && value.ValueKind == kind;
		}

		public string GetString(string key)
		{
			JsonElement value;
			return TryGet(key, JsonValueKind.String, out value) ? value.GetString() : null;
		}

		public double GetNumber(string key)
		{
			JsonElement value;
			return TryGet(key, JsonValueKind.Number, out value) ? value.GetDouble() : double.NaN;
		}

		public JSONArray GetArray(string key)
		{
			JsonElement value;
			if (!TryGet(key, JsonValueKind.Array, out value))
				return null;
			var array = new JSONArray();
			foreach (JsonElement item in value.EnumerateArray())
				array.Add(new JSONValue(item.ValueKind == JsonValueKind.Object ? new JSONObject(item) : null));
			return array;
		}
	}

	public class JSONValue
	{
		public JSONObject Obj { get; private set; }

		public JSONValue(JSONObject obj) { Obj = obj; }
	}

	public class JSONArray
	{
		List<JSONValue> m_Values = new List<JSONValue>();

		public int Length { get { return m_Values.Count; } }

		public JSONValue this[int index] { get { return m_Values[index]; } }

		public void Add(JSONValue value) { m_Values.Add(value); }
	}
}
