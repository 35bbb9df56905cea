// Stand-in for Unity Ads' Advertisement: ready once initialized, Show prints and reports the ad watched to the end.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("[Ads] Unity Ads started for game " + gameId + (testMode ? " in test mode" : ""));
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = ShowResult.Failed;
			if (IsReady(placementId))
			{
				Debug.Log("[Ads] Unity Ads shown (" + placementId + ")");
				result = ShowResult.Finished;
			}
			else
			{
				Debug.Log("[Ads] Unity Ads not ready (" + placementId + ")");
			}
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(result);
			}
		}
	}
}
