// Stand-in for the Facebook SDK's Facebook.MiniJSON.Json (only imported by the game), handed on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	/// <summary>
	/// Deserialize throws on text that is not JSON and on null, where MiniJSON's Deserialize gives
	/// null.
	/// </summary>
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}

		public static object Deserialize(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return ToObject(document.RootElement);
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(p => p.Name, p => ToObject(p.Value));
				case JsonValueKind.Array: return element.EnumerateArray().Select(ToObject).ToList();
				case JsonValueKind.String: return element.GetString();
				case JsonValueKind.Number: return element.TryGetInt64(out long l) ? (object)l : element.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
