/*
 * Signs the player in through the active social platform, then requests the player's own rank and
 * formatted score on each of six Google Play Games leaderboards. Results go into the public ranks
 * and scores arrays, at index level minus one. The loads are asynchronous, so the arrays fill in
 * as callbacks arrive. NewLevelSelectManager.GetLeaderboardData copies the arrays to the UI once,
 * right after the requests are sent, and then every timeToRefresh seconds from an endless
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderboardUserDataManager : MonoBehaviour
{
    /// <summary>
    /// Shared by every callback: each one overwrites it and then copies it into its own slot.
    /// </summary>
    private IScore playerScore;

    [SerializeField]
    private float timeToRefresh;

    public string[] ranks = new string[6];
    public string[] scores = new string[6];

    [SerializeField]
    private string[] leaderboardIds = new string[6];

    private void Awake()
    {
        // The slot order matters: leaderboardIds[i] feeds ranks[i] and scores[i], and the
        // level-select UI reads those by the same index.
        leaderboardIds[0] = "LEADERBOARD_ID_LEVEL_1";
        leaderboardIds[1] = "LEADERBOARD_ID_LEVEL_2";
        leaderboardIds[2] = "LEADERBOARD_ID_LEVEL_3";
        leaderboardIds[3] = "LEADERBOARD_ID_LEVEL_4";
        leaderboardIds[4] = "LEADERBOARD_ID_LEVEL_5";
        leaderboardIds[5] = "LEADERBOARD_ID_LEVEL_6";

        LogIn();
    }

    public void LogIn()
    {               
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((success) =>
            {
                // A failed sign-in leaves the arrays empty and starts no refresh loop.
                if (success)
                {
                    getData();
                }
                else
                {
                }
            });
        }
        else
        {
            getData();
        }
    }

    private void Logout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void LoadScores(string leaderboardID, int index, LeaderboardTimeSpan TimeSpan = LeaderboardTimeSpan.AllTime)
    {
        if (PlayGamesPlatform.Instance == null)
        {
            return;
        }

        // Requests the top 25 public scores, but only the player's own entry is used.
        PlayGamesPlatform.Instance.LoadScores(
            leaderboardID,
            LeaderboardStart.TopScores,
            25,
            LeaderboardCollection.Public,
            TimeSpan,
            (LeaderboardScoreData data) =>
            {
                playerScore = data.PlayerScore;

                // Both strings stay empty when the player has no score on that board, so the UI
                // shows blank text and no trophy.
                ranks[index] = playerScore == null ? string.Empty : playerScore.rank.ToString();
                scores[index] = playerScore == null ? string.Empty : playerScore.formattedValue.ToString();
            }
        );
    }

    private void getData()
    {
        for (int i = 0; i < ranks.Length; i++)
        {
            LoadScores(leaderboardIds[i], i, LeaderboardTimeSpan.AllTime);
        }

        NewLevelSelectManager.instance.GetLeaderboardData();

        StartCoroutine("GetLbData");
    }

    private IEnumerator GetLbData()
    {
        while (true)
        {
            // The loop never exits; Unity stops it only when this object is disabled or destroyed.
            yield return new WaitForSeconds(timeToRefresh);

            NewLevelSelectManager.instance.GetLeaderboardData();
        }        
    }
}
