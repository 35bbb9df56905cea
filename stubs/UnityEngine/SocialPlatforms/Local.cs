// Stand-in for Unity's default local social platform: the local player signs in on request and scores are kept in memory per leaderboard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// ReportScore keeps one best score per player per board, and RankedScores numbers them from 1,
	/// highest first.
	/// </summary>
	public class Local : ISocialPlatform
	{
		protected readonly LocalUser m_LocalUser = new LocalUser();
		private readonly Dictionary<string, Dictionary<string, long>> m_Boards = new Dictionary<string, Dictionary<string, long>>();

		public ILocalUser localUser
		{
			get { return m_LocalUser; }
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			IUserProfile[] profiles = userIDs.Where(id => id == m_LocalUser.id).Select(id => (IUserProfile)m_LocalUser).ToArray();
			callback(profiles);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!m_LocalUser.authenticated)
			{
				callback(false);
				return;
			}
			if (!m_Boards.TryGetValue(board, out Dictionary<string, long> scores))
			{
				scores = new Dictionary<string, long>();
				m_Boards[board] = scores;
			}
			if (!scores.TryGetValue(m_LocalUser.id, out long best) || score > best)
			{
				scores[m_LocalUser.id] = score;
			}
			callback(true);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("[Social] Leaderboard UI shown");
		}

		protected Score[] RankedScores(string board)
		{
			if (!m_Boards.TryGetValue(board, out Dictionary<string, long> scores))
			{
				return new Score[0];
			}
			return scores.OrderByDescending(s => s.Value).Select((s, i) => new Score(s.Key, s.Value, i + 1)).ToArray();
		}
	}
}
