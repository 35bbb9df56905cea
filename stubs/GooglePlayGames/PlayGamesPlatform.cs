// Stand-in for the Google Play Games plugin's PlayGamesPlatform: the signed-in local player and in-memory leaderboards answered ranked.
using System;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames
{
	/// <summary>
	/// LoadScores ignores start, collection and time span, and calls back before returning; the
	/// plugin queries the server with them asynchronously.
	/// </summary>
	public class PlayGamesPlatform : Local
	{
		private static PlayGamesPlatform _instance;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new PlayGamesPlatform();
				}
				return _instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public string GetUserDisplayName()
		{
			return m_LocalUser.authenticated ? m_LocalUser.userName : string.Empty;
		}

		public void SignOut()
		{
			m_LocalUser.authenticated = false;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("[Social] Leaderboard UI shown for " + leaderboardId);
		}

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			Score[] ranked = RankedScores(leaderboardId);
			Score player = ranked.FirstOrDefault(s => s.userID == m_LocalUser.id);
			callback(new LeaderboardScoreData(ranked.Take(rowCount).ToArray<IScore>(), player));
		}
	}
}
