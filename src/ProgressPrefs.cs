/*
 * The game's progress-prefs namespace. AllLeaderboardsManager and WeaponImageSwap import it but use
 * none of its types; the progress prefs themselves are kept by Data.
 */
namespace ProgressPrefs
{
	internal static class Placeholder
	{
	}
}
