// Stand-in for Unity Ads' Advertisement, the engine-integrated service that starts by itself: an ad is
// ready at once, Show prints it and reports it watched to the end.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("[Ads] Unity Ads shown (" + placementId + ")");
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(ShowResult.Finished);
			}
		}
	}
}
