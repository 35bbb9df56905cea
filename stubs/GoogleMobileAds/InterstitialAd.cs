// Stand-in for Google Mobile Ads' legacy InterstitialAd: loads at once, Show prints and raises opening then closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// OnAdLoaded fires inside LoadAd and OnAdFailedToLoad never fires; the real ad loads over the
	/// network.
	/// </summary>
	public class InterstitialAd
	{
		private readonly string m_AdUnitId;
		private bool m_Loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
			m_AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			m_Loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return m_Loaded;
		}

		public void Show()
		{
			if (!m_Loaded)
			{
				return;
			}
			m_Loaded = false;
			Debug.Log("[Ads] AdMob interstitial shown (" + m_AdUnitId + ")");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
