// Stand-in for the Heyzap SDK's HeyzapAds: the mediation test suite is only printed.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void ShowMediationTestSuite()
		{
			Debug.Log("[Ads] Heyzap mediation test suite shown");
		}
	}
}
