/*
 * Keeps three tiers of watch counts: lifetime totals restored from and written to PlayerPrefs,
 * session counts that last as long as this object, and per-level counts cleared on Start and on
 * each level load. The Increment methods raise the counters and save the total, while the SendOff
 * methods only report the counters as they stand as custom analytics events. A view counted after
 * a send therefore shows up only in the next event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour 
{
	public static AnalyticsManager Instance;			// Are we a singleton here to be accessed anywhere.

	public int m_DeathVideosWatchedTotal = 0;
	/// <summary>
	/// Session counters are never reset in this class, so they span every level loaded while this
	/// object lives.
	/// </summary>
	public int m_DeathVideosWatchedSession = 0;
	public int m_AmmoVideosWatchedTotal = 0;
	public int m_AmmoVideosWatchedSession = 0;
	public int m_PowerUpVideosWatchedTotal = 0;
	public int m_PowerUpVideosWatchedSession = 0;
	
	public int m_NumberOfDeaths = 0;
	public int m_NumberOfDeathWatches = 0;
	public int m_NumberOfAmmoWatches = 0;

	void Start()
	{
		// When a key has never been saved, the total keeps its default of zero.
		if (PlayerPrefs.HasKey("DVWTotal"))
		{
			m_DeathVideosWatchedTotal = PlayerPrefs.GetInt("DVWTotal");
		}

		if (PlayerPrefs.HasKey("AVWTotal"))
		{
			m_AmmoVideosWatchedTotal = PlayerPrefs.GetInt("AVWTotal");
		}

		if (PlayerPrefs.HasKey("PVWTotal"))
		{
			m_PowerUpVideosWatchedTotal = PlayerPrefs.GetInt("PVWTotal");
		}

		// Mark this instance of the player.
		Instance = this;
		RestartAnalyticStats();
	}

	/// <summary>
	/// Clears only the per-level counters, so session and total counts carry across levels.
	/// </summary>
	void OnLevelWasLoaded (int level)
	{
		RestartAnalyticStats();
	}
	
	void RestartAnalyticStats ()
	{
		m_NumberOfDeaths = 0;
		m_NumberOfDeathWatches = 0;
		m_NumberOfAmmoWatches = 0;
	}

	public void SendOffDeathVideos()
	{
		string name = "DeathVideoWatched";
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("Total", m_DeathVideosWatchedTotal);
		param.Add("Session", m_DeathVideosWatchedSession);
		param.Add("Level", m_NumberOfDeathWatches);
		Analytics.CustomEvent(name, param);
	}

	public void SendOffAmmoVideos()
	{
		string name = "AmmoVideoWatched";
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("Total", m_AmmoVideosWatchedTotal);
		param.Add("Session", m_AmmoVideosWatchedSession);
		param.Add("Level", m_NumberOfAmmoWatches);
		Analytics.CustomEvent(name, param);
	}

	public void SendOffPowerUpVideos()
	{
		string name = "PowerUpVideoWatched";
		Dictionary<string, object> param = new Dictionary<string, object>();
		// No Level field is sent, since power-up watches have no per-level counter.
		param.Add("Total", m_PowerUpVideosWatchedTotal);
		param.Add("Session", m_PowerUpVideosWatchedSession);
		Analytics.CustomEvent(name, param);
	}

	public void IncrementDeathWatches()
	{
		// Example: with a saved total of 4, one call makes the total 5, raises the session and
		// level counts by one, and writes 5 under DVWTotal for the next Start to restore.
		m_DeathVideosWatchedTotal++;
		m_DeathVideosWatchedSession++;
		m_NumberOfDeathWatches++;

		// Save out to player prefs.
		PlayerPrefs.SetInt("DVWTotal", m_DeathVideosWatchedTotal);
	}

	public void IncrementAmmoWatches()
	{
		m_AmmoVideosWatchedTotal++;
		m_AmmoVideosWatchedSession++;
		m_NumberOfAmmoWatches++;

		// Save out to player prefs.
		PlayerPrefs.SetInt("AVWTotal", m_AmmoVideosWatchedTotal);
	}

	public void IncrementPowerUpWatches()
	{
		m_PowerUpVideosWatchedTotal++;
		m_PowerUpVideosWatchedSession ++;

		// Save out to player prefs.
		PlayerPrefs.SetInt("PVWTotal", m_PowerUpVideosWatchedTotal);
	}
}
