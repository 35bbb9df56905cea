/*
 * The game's currency-prefs namespace. AllLeaderboardsManager imports it but uses none of its
 * types; the currency itself is kept by BlockCurrency.
 */
namespace CurrencyPrefs
{
	internal static class Placeholder
	{
	}
}
