/*
 * Signs the player in through Unity's Social API backed by Google Play Games, reports scores to a
 * per-level leaderboard and fills rows of UI Text labels with the fetched results. LoadScores
 * fetches the top scores for a time span and stores ranks, user IDs and formatted scores in
 * parallel lists. OpenLeaderboard then writes ranks and scores and asks for the matching profiles.
 * UsersLoaded writes the names, and LocalUserRankMatch fills row 3 with the local player. The
 * lists are shared across these asynchronous callbacks, so each step relies on the previous one
 * having filled them in the same order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class LeaderboardManager : MonoBehaviour {

	private string DebugMessage;
	/// <summary>
	/// Image of the currently highlighted time-span button; it is null until the first SelectButton
	/// call, so that first call has nothing to un-highlight.
	/// </summary>
	private Image buttonImageSelected;
	/// <summary>
	/// The local player's own entry from the last fetch; it is used for row 3 when the player's
	/// name is not among the fetched entries, and it may be null.
	/// </summary>
	private IScore playerScore;

	// IMPORTANT: Editor references
	public Text messageLog;
	/// <summary>
	/// Index i of the rank, name and score arrays forms one row; ClearLeaderboard touches rows 0–3
	/// and LocalUserRankMatch writes row 3, so each array needs at least four labels.
	/// </summary>
	public Text[] leaderboardRanks;
	public Text[] leaderboardNames;
	public Text[] leaderboardScores;
	public string leaderboardID = "LEADERBOARD_ID_LEVEL_1";
	/// <summary>
	/// Index 0 is the colour of the selected button and index 1 the colour of an unselected one.
	/// </summary>
	public Color[] buttonStatesColors;
	public GameObject[] lbButtons;
	[SerializeField] private Image allTimeButtonImage;
	[SerializeField] private Image weekButtonImage;
	[SerializeField] private Image todayButtonImage;

	// Lists containing the fetched data
	private List<int> rankList = new List<int>();
	/// <summary>
	/// Filled in the same order as rankList and scoreList, so index i of each list belongs to the
	/// same entry; nameList is rebuilt from these IDs in UsersLoaded.
	/// </summary>
	private List<string> nameIDList = new List<string>();
	private List<string> nameList = new List<string>();
	private List<string> scoreList = new List<string>();

	void Awake() {
	}

	void Start() {
		LogIn();
	}

	void OnEnable() {
		// Highlights All Time on every enable but fetches nothing; fetching happens through the
		// Show*Results handlers or a direct LoadScores call.
		SelectButton(LeaderboardTimeSpan.AllTime);
	}

	public void ShowAllTimeResults() {
		SelectButton(LeaderboardTimeSpan.AllTime);
		LoadScores(LeaderboardTimeSpan.AllTime);
	}

	public void ShowWeekResults() {
		SelectButton(LeaderboardTimeSpan.Weekly);
		LoadScores(LeaderboardTimeSpan.Weekly);
	}

	public void ShowTodayResults() {
		SelectButton(LeaderboardTimeSpan.Daily);
		LoadScores(LeaderboardTimeSpan.Daily);
	}

	/// <summary>
	/// Gives the previous button the unselected colour and then gives the button for timeScope the
	/// selected colour.
	/// </summary>
	void SelectButton(LeaderboardTimeSpan timeScope) {
		if (buttonImageSelected){
			buttonImageSelected.color = buttonStatesColors[1];
		}

		switch(timeScope) {
		case LeaderboardTimeSpan.AllTime:
			buttonImageSelected = allTimeButtonImage;
			break;
		case LeaderboardTimeSpan.Weekly:
			buttonImageSelected = weekButtonImage;
			break;
		case LeaderboardTimeSpan.Daily:
			buttonImageSelected = todayButtonImage;
			break;
		}

		buttonImageSelected.color = buttonStatesColors[0];
	}

	public void LogIn(){
		if (!Social.localUser.authenticated)
		{
			// Sign-in is asynchronous and its result is ignored here; AddScore and LoadUsers check
			// localUser.authenticated themselves.
			Social.localUser.Authenticate((bool success) => { });
		}
	}

	public void OnShowLeaderBoard() {
		Social.ShowLeaderboardUI();
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(leaderboardID);
	}

	// THIS FUNCTION ADDS AN SCORE TO THE LEADERBOARD
	public void AddScore(int score, string Leaderboard)
	{
		// Reports only when the player is already signed in; otherwise the score is dropped, not
		// queued.
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(score, Leaderboard, (bool success) => { });
		}
	}

	// Logout 
	private void Logout() {
		((PlayGamesPlatform) Social.Active).SignOut();
	}


	public void LoadScores(LeaderboardTimeSpan TimeSpan = LeaderboardTimeSpan.AllTime) {
		if(PlayGamesPlatform.Instance != null) {
			// Requests up to 25 top public scores for the current leaderboardID; the callback runs
			// later, so the lists change only when results arrive.
			PlayGamesPlatform.Instance.LoadScores(leaderboardID, 
			                                      LeaderboardStart.TopScores, 25, 
			                                      LeaderboardCollection.Public, 
			                                      TimeSpan,
			                                      (LeaderboardScoreData data)  => {
				playerScore = data.PlayerScore;
				// All four lists are cleared together so that they stay index-aligned; nameList is
				// refilled later by UsersLoaded.
				rankList.Clear();
				nameList.Clear();
				nameIDList.Clear();
				scoreList.Clear();

				foreach(IScore score in data.Scores) {
					rankList.Add(score.rank);
					nameIDList.Add(score.userID);
					scoreList.Add(score.formattedValue); 
					PrintScore (score);
				}

				OpenLeaderboard();
			});
		}
	}

	public void ClearLeaderboard()
	{
		for ( int i = 0; i < 4; i++)
		{
			leaderboardRanks[i].text = string.Empty;
			leaderboardNames[i].text = string.Empty;
			leaderboardScores[i].text = string.Empty;
		}
	}

	void OpenLeaderboard() {
		// Clear Leaderboard UI
		for(int i = 0; i < leaderboardRanks.Length; i++) {
			leaderboardRanks[i].text = string.Empty;
			leaderboardNames[i].text = string.Empty;
			leaderboardScores[i].text = string.Empty;

		}
		// Stays visible only if UsersLoaded writes no names, for example when no scores came back
		// or the player is not signed in.
		leaderboardNames[0].text = "No data";

		// Leaderboard Ranks
		int count = Mathf.Min(leaderboardRanks.Length - 1, rankList.Count);
		// count keeps the last label row free for the local player: with four labels and 25
		// fetched scores, count is 3 and rows 0–2 are filled, and rank 7 shows as "7°".
		for(int i = 0; i < count; i++) {
			if(leaderboardRanks[i]) {
				leaderboardRanks[i].text = rankList[i].ToString() + "°";   
				leaderboardScores[i].text = scoreList[i];
			}
		}

		LoadUsers(nameIDList.ToArray());
	}



	void LoadUsers(string[] userIDs) {
		if(Social.localUser.authenticated) {
			Social.LoadUsers(userIDs, UsersLoaded);
		}
	}

	void UsersLoaded(IUserProfile[] profiles) {
		nameList.Clear();
		foreach(string userID in nameIDList) {
			// Matches profiles back by id, so the order of the returned profiles doesn't matter;
			// an ID without a profile adds an empty name, which keeps nameList aligned with
			// rankList.
			IUserProfile profile = Array.Find(profiles, p => p.id == userID);
			nameList.Add(profile == null ? string.Empty : profile.userName);
		}

		int count = Mathf.Min(leaderboardNames.Length - 1, nameList.Count);
		for(int i = 0; i < count; i++) {
			leaderboardNames[i].text = nameList[i];
		}

		LocalUserRankMatch();
	}

	void LocalUserRankMatch() {
		// Finds the local player by comparing display names, not IDs; the first equal name fills
		// row 3 with that entry's rank and score.
		for(int i = 0; i < nameList.Count; i++) {

			if(PlayGamesPlatform.Instance.GetUserDisplayName() == nameList[i]) {
				leaderboardRanks[3].text = rankList[i].ToString() + "°";
				leaderboardNames[3].text = nameList[i];
				leaderboardScores[3].text = scoreList[i]; 
				return;
			}
		}
		// Local user is not among the loaded scores.
		UIPoitSystemController pointSystem = Locator.Get<UIPoitSystemController>();
		// Fallback row: the rank comes from the fetched PlayerScore, the name is the display name,
		// and the score is index 4 of UIPoitSystemController, the same total that
		// ResultScreenController reports.
		leaderboardRanks[3].text = playerScore == null ? string.Empty : playerScore.rank.ToString() + "°";
		leaderboardNames[3].text = PlayGamesPlatform.Instance.GetUserDisplayName();
		leaderboardScores[3].text = pointSystem == null ? "No data" : pointSystem.Scores[4].ToString();
	}


	void PrintScore (IScore score) {
	}

}
