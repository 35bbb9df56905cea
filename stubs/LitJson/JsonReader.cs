// Stand-in for the game's LitJson fork's JsonReader: holds the text to read and the type-hinting switch (written from the game's calls).
namespace LitJson
{
	public class JsonReader
	{
		public bool TypeHinting { get; set; }
		internal readonly string m_Json;

		public JsonReader(string json)
		{
			m_Json = json;
		}
	}
}
