/*
 * Computes a level's score from points for collected enemy blocks, a per-level finish bonus, a
 * bonus for time left and a difficulty bonus, then derives a total and gold and saves a new high
 * score in PlayerPrefs. StartSystem resolves the player, the launch controller and its
 * DynamicDifficultyManager through Locator. It stops early if any of them is missing; otherwise it
 * loads the saved scores, the current level and the level bonus. At level end, SetTimeBonusPoints
 * starts a chain that runs SetDifficultyBonus, then SetTotalPoints, then opens the result screen.
 * Each step reads the fields set by the one before it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]

public class PointSystemManager : MonoBehaviour 
{ 
	/// <summary>
	/// Added to CollectingEnemyBlocks for each block; with the default of 10, five blocks give 50.
	/// </summary>
	[SerializeField] private int PointsForEnemyBlock = 10;
	/// <summary>
	/// Bonus per level, looked up at index level − 1; six entries cover levels 1–6.
	/// </summary>
	[SerializeField] private int[] PointsForLevel = new int[] {100,300,700,1700,3700,7900};

	private FPSPlayer player;
	private LaunchController launchController;
	private DynamicDifficultyManager dynamicDifficulty;

	public int EnemyBlocksCollected = 0;
	public int CollectingEnemyBlocks = 0;
	public int LevelFinishBonus = 0;
	public int TimeCompletionBonus = 0;
	public int DifficultyBonus = 0;
	public int TotalPoints = 0;
	public int Gold = 0;
	public int highScore;
	public int overallScore;
	public bool isHighScore = false;
	[HideInInspector] public bool levelEndTriggered;
	public bool levelcomplete = true;
	public int currentLevel;
	public int dificultyLevel;
	[SerializeField] public ResultScreenController resultScreen;


	private void Awake()
	{
		// Registered so that ResultScreenController can find this instance with Locator.Get to
		// save the overall score.
		Locator.Add(this, isPermanent: true);
	}


	// Use this for initialization
	void Start () 
	{
		player = Locator.Get<FPSPlayer> ();
		launchController = Locator.Get<LaunchController> ();

		// StartSystem can also be called again later: its null checks re-fetch missing references,
		// and it returns before touching any score while one is still missing.
		StartSystem ();
	}


	public void StartSystem ()
	{
		if (null == player) {
			player = Locator.Get<FPSPlayer> ();
		}

		if (null == player) {
			return;
		}

		if (null == launchController) {
			launchController = Locator.Get<LaunchController> ();
		}

		if (null == launchController) {
			return;
		}

		if (null == dynamicDifficulty) {
			dynamicDifficulty = launchController.GetComponent<DynamicDifficultyManager> ();
		}

		if (null == dynamicDifficulty) {
			return;
		}


		GetSavedScores ();
		GetCurrentLevel ();
		// Has to follow GetCurrentLevel, since the bonus is looked up from currentLevel.
		SetLevelFinishBonus ();
	}

	void GetSavedScores()
		
		{
		highScore = GetHighScore();
		overallScore = GetOverallScore();
		}

		public void SetEnemyBlockPoints()
		{
		CollectingEnemyBlocks += PointsForEnemyBlock;
		EnemyBlocksCollected++;
		}

		public void SetLevelFinishBonus()
		{
				// The clamp also rewrites currentLevel: level 2 gives 300, level 0 is treated as 1
				// and gives 100, and level 9 is treated as 6 and gives 7900.
				currentLevel = Mathf.Clamp (currentLevel, 1, PointsForLevel.Length);
				LevelFinishBonus = PointsForLevel[currentLevel - 1];
		}
		

/// <summary>
/// Guards the whole scoring chain so that it runs once; no shown code sets it back to true.
/// </summary>
public bool doItOnce = true;
		public void SetTimeBonusPoints()
		{
			if(doItOnce == true)
			{
				doItOnce = false;

				// Re-reads the level from the scene name; LevelFinishBonus itself is not
				// recomputed here.
				GetCurrentLevel();
				int minutes = player.CountingDownMinutes;
				int seconds = player.CountingDownSeconds;

				// Each remaining second adds 1% of the points so far: with 2:30 left, 150 s gives
				// 1.5, and 50 block points plus a 300 level bonus give 350 × 1.5 = 525.
				int totalSeconds = (minutes * 60 )+ seconds;
				int totalPointsCollected = CollectingEnemyBlocks + LevelFinishBonus;

				float percentage = ((float)totalSeconds / 100);
				float bonus = totalPointsCollected * percentage;

				TimeCompletionBonus = Mathf.RoundToInt(bonus);

				SetDifficultyBonus();
			}

		}

		public void GetCurrentLevel()
		{
			//Capturing the current scene name
			string sceneName = SceneManagement.Name;
			//Store the current level from the scene name.
			currentLevel = int.Parse(sceneName.Substring(5));
		}


		//THIS FUNCTION IS CALCULATING THE BONUS 
		public void SetDifficultyBonus()
		{
			dificultyLevel = dynamicDifficulty.GetDifficultyHighlight();

				// Level 0 adds nothing, level 1 adds a truncated quarter of the sum and level 2
				// doubles it; any other value leaves DifficultyBonus as it was. For example, 875
				// at level 1 gives 218.
				switch (dificultyLevel)
				{
				case 0:
					DifficultyBonus = 0;
					break;
				case 1:
						int medium = CollectingEnemyBlocks + LevelFinishBonus + TimeCompletionBonus;
						float mediumBonus = medium * 0.25f;
						DifficultyBonus = (int)mediumBonus;
					break;
				case 2:
						int hard = CollectingEnemyBlocks + LevelFinishBonus + TimeCompletionBonus;
						DifficultyBonus = hard;
					break;
				}

				SetTotalPoints();
		}

		//THIS FUNCTION IS CALCULATING TOTAL POINTS, DIFFICULTY BONUS AND SAVES THE BEST SCORE 
		public void SetTotalPoints()
		{
			TotalPoints = CollectingEnemyBlocks + LevelFinishBonus + TimeCompletionBonus + DifficultyBonus;
			// Gold is 1% of the total, rounded: a total of 1093 gives 11.
			Gold = Mathf.RoundToInt(TotalPoints * 0.01f);
			// Only a strictly higher total replaces the saved high score and sets isHighScore,
			// which stays true afterwards.
			if(TotalPoints > highScore)
			{
				highScore = TotalPoints;
				isHighScore = true;
				SetHighScore(highScore);
			}
			OpenResultScreen();
		}
		//THIS FUNCTION OPENS RESULT SCREEN AFTER THE GAME HAS BEEN FINISHED
		private void OpenResultScreen()
		{
			resultScreen.Open();

		}
		private void LoadUIScoreCanvas()
		{
			SceneManager.LoadScene ("UIPointSystem", LoadSceneMode.Additive);
		}
		public void ActiveResultScreen()
		{
		
		// Invoke is by method name, so renaming LevelIsComplete breaks this call; levelcomplete
		// becomes true 5 seconds of scaled time later.
		Invoke ("LevelIsComplete", 5f);

		}
		void LevelIsComplete()
		{
		levelcomplete = true;
		}


		//THIS FUNCTION READS THE SAVED HIGHEST SCORE
		private int GetHighScore()
		{
			// A missing key reads as 0, so the first finished level always beats it unless the
			// total is 0.
			if(PlayerPrefs.HasKey("HighScore"))
			{
				return PlayerPrefs.GetInt ("HighScore");
			}
			else
			{
				return 0;
			}
		}
		public void SetHighScore(int Highscore)
	{
		PlayerPrefs.SetInt ("HighScore", Highscore);
	}

		//THIS FUNCTION READS THE SAVED OVERALL SCORE
		private int GetOverallScore()
		{
			if(PlayerPrefs.HasKey("OverallScore"))
			{
				return PlayerPrefs.GetInt("OverallScore");
			}
			else
			{
				return 0;
			}
		}
		public void SetOverallScore( int Overallscore)
	{
		PlayerPrefs.SetInt ("OverallScore", Overallscore);
	}

}
