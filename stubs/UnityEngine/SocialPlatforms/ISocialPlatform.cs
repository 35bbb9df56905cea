// Stand-in for Unity's UnityEngine.SocialPlatforms.ISocialPlatform (the members the game calls).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}
