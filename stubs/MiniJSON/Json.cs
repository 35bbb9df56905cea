// Stand-in for the MiniJSON helper script (namespace MiniJSON), handing on to System.Text.Json (written from the game's calls).
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static string Serialize(object obj)
		{
			// System.Text.Json writes a plain object's public properties here, where MiniJSON
			// writes any type it has no case for as the string its ToString() gives.
			return JsonSerializer.Serialize(obj, s_Options);
		}

		// Like MiniJSON, text that is not JSON gives null.
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return ToPlain(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		internal static object ToPlain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						dict[p.Name] = ToPlain(p.Value);
					}
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
					{
						list.Add(ToPlain(item));
					}
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
