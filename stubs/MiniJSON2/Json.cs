// Stand-in for the game's renamed MiniJSON copy (namespace MiniJSON2), handing on to the MiniJSON stand-in (written from the game's calls).
namespace MiniJSON2
{
	public class Json
	{
		public static object Deserialize(string json)
		{
			return MiniJSON.Json.Deserialize(json);
		}
	}
}
