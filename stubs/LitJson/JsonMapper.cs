// Replacement for LitJson (no registry here serves it): the members SdkCenter calls,
// with the parsing and writing handed to System.Text.Json.
using System.Text.Json;

namespace LitJson
{
	public class JsonData
	{
		private readonly JsonElement _element;

		public JsonData(JsonElement element)
		{
			_element = element;
		}

		public JsonData this[string name]
		{
			get { return new JsonData(_element.GetProperty(name)); }
		}

		public static explicit operator string(JsonData data)
		{
			return data._element.GetString();
		}

		/** A string's value, a number's text, an object's JSON */
		public override string ToString()
		{
			// Unlike LitJson, an object gives its JSON, not "JsonData object".
			return _element.ValueKind == JsonValueKind.String ? _element.GetString() : _element.GetRawText();
		}
	}

	public static class JsonMapper
	{
		public static JsonData ToObject(string json)
		{
			return new JsonData(JsonElement.Parse(json));
		}

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}
	}
}
