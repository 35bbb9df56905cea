// Stand-in for the game's LitJson fork: its option flags and the JsonIgnore usage flags (written from the game's calls).
using System;

namespace LitJson
{
	[Flags]
	public enum JsonOptions
	{
		None = 0,
		UseTypeHinting = 1,
		PrettyPrint = 2
	}

	[Flags]
	public enum JsonIgnoreWhen
	{
		Serializing = 1,
		Deserializing = 2
	}
}
