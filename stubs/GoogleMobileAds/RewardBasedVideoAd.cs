// Stand-in for Google Mobile Ads' legacy RewardBasedVideoAd: one shared instance that loads at once and plays a video to its end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Show raises only opening and closed, at once; the real ad also raises OnAdRewarded, absent
	/// here.
	/// </summary>
	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd _instance = new RewardBasedVideoAd();
		private string m_AdUnitId;
		private bool m_Loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		private RewardBasedVideoAd()
		{
		}

		public static RewardBasedVideoAd Instance
		{
			get { return _instance; }
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			m_AdUnitId = adUnitId;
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
			Debug.Log("[Ads] AdMob rewarded video shown to the end (" + m_AdUnitId + ")");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
