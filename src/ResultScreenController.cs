/*
 * Runs the end-of-level results popup. Open shows the canvas and SetUIScores asks
 * UIPoitSystemController for fresh values; a short time later SetScores copies them into the
 * labels and reports the total to the level's leaderboard. The bonus count-ups are started from
 * outside, and each one counts finalScore up by one bonus through UpdateScore.
 * StartFinalScoreAnimation shows the total and then chains the high-score, gold and leaderboard
 * stages with Invoke delays of timeBetweenScores. CancelAnimation jumps to the end state, and
 * OnDisable resets the screen so it can be shown again. Scores indices follow SetScores: 0 enemy
 * blocks, 1 level bonus, 2 time bonus, 3 difficulty, 4 total.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class ResultScreenController : MonoBehaviour, IPopup
{
    private UIPoitSystemController UIPointSystem;

    [SerializeField] private GameObject parentCanvas;
    [SerializeField] private LeaderboardManager leaderboard;


    [SerializeField] private Text level;
    [SerializeField] private Text pointsCollected;
    [SerializeField] private Text FinishedLevelLabel;
    [SerializeField] private Text dificultyScore;
    [SerializeField] private Text timeBonusScore;
    [SerializeField] private Text levelBonusScore;
    [SerializeField] private Text cubesCollected;
    [SerializeField] private Text goldText;
    [SerializeField] private Text finalScore;
    [SerializeField] private Text finalScoreFly;
    [SerializeField] private Text OverAllScore;
    [SerializeField] private Text CubesScore;



    [SerializeField] private Animator resultScreenAnim;
    [SerializeField] private Animator anim;
    [SerializeField] private Animator leaderboardAnim;
    [SerializeField] private Animator HighscoreAnim;
    [SerializeField] private Animator GlowAnim;
    [SerializeField] private Animator goldAnim;



    [SerializeField] private GameObject Congratulations;
    [SerializeField] private GameObject[] congratulationsText;
    [SerializeField] private GameObject GoldObject;
    [SerializeField] private GameObject finalScoreUI;
    [SerializeField] private Transform bonusesUI;
    [SerializeField] private Transform finalScoreLabelUI;
    [SerializeField] private GameObject[] stars;
    [SerializeField] private GameObject overAllScoreObj;
    [SerializeField] private GameObject totalCubesUI;

    [SerializeField] private Sprite[] starsSprites;
    [SerializeField] private bool Highscore;
    [SerializeField] private float timeBetweenScores = 2f;
    /// <summary>
    /// Stays true until the final score is shown or the animation is cancelled; while true, the
    /// bonus count-ups and CancelAnimation act. ResetResultsScreen sets it back to true.
    /// </summary>
    [SerializeField] private bool doItOnce = true;
    [SerializeField] private float duration = 0.2f;
    /// <summary>
    /// Running total shown in finalScore; each bonus count-up starts from it, so the bonuses add up
    /// in turn.
    /// </summary>
    private int scoreNum;
    /// <summary>
    /// Shared with the running count-up coroutine: a new UpdateScore call while one is running only
    /// moves its target and does not start another.
    /// </summary>
    private int targetScore;
    private bool updatingScore;
    [SerializeField] private bool isGoldBonus = true;





    private void Awake()
    {
        Locator.Add(this, isPermanent: true);
    }

    // Use this for initialization
    void Start()
    {
        UIPointSystem = Locator.Get<UIPoitSystemController>();
    }

    /// <summary>
    /// Registers as a popup with BackButton and tells the A/B test singletons, when they exist,
    /// that the level has finished.
    /// </summary>
    void OnEnable()
    {
        BackButton.AddPopup(this);
        
     //ΑΒ Testing
            if(ABTest_LevelTimer.instance != null) ABTest_LevelTimer.instance.LevelFinished();
        if(ABTest_Level1Measurements.instance != null) ABTest_Level1Measurements.instance.Level1Finished();

    }

    void OnDisable()
    {
        ResetResultsScreen();
        BackButton.RemovePopup(this);
    }

    /// <summary>
    /// Skips any remaining animation, hides the screen and loads the LevelSelect scene.
    /// </summary>
    public void RemovePopup()
    {
        CancelAnimation();
        CloseResultsScreen();
        SceneManagement.Load("LevelSelect");


    }

    //MUST BE INVOKED OUTSIDE TO OPEN THE RESULT SCREEN
    public void Open()
    {
        // Returns without doing anything when no parent canvas is assigned.
        if (!parentCanvas) return;
        parentCanvas.SetActive(true);
        SetUIScores();
		// Starts sign-in before the delayed SetScores; AddScore reports only if sign-in has
		// finished by then.
		leaderboard.LogIn ();
    }

    ///THIS FUNCTION IS CALLING THE UIPOINTSYSTEMMANAGER TO UPDATE THE RESULT SCREEN WITH THE LATEST DATA
    public void SetUIScores()
    {
        if (UIPointSystem)
        {
            UIPointSystem.GetScores();
        }

        // Invoked by method name after 0.1 s, so renaming SetScores breaks this call.
        Invoke("SetScores", 0.1f);
    }
    private void SetScores()
    {
        if (UIPointSystem)
        {
            pointsCollected.text = UIPointSystem.Scores[0].ToString();
            dificultyScore.text = UIPointSystem.Scores[3].ToString();
            timeBonusScore.text = UIPointSystem.Scores[2].ToString();
            levelBonusScore.text = UIPointSystem.Scores[1].ToString();
            // Starts at "0" so the count-ups run from zero; CheckFinalScore later parses this text
            // as an integer.
            finalScore.text = "0";
            cubesCollected.text = UIPointSystem.cubesCollected.ToString();
            goldText.text = UIPointSystem.gold.ToString();
            level.text = "Level " + UIPointSystem.level.ToString() + " Cleared!";
            FinishedLevelLabel.text = "Finish Level " + UIPointSystem.level.ToString();
            Highscore = UIPointSystem.highscoreFlag;
            OverAllScore.text = UIPointSystem.overAllScore.ToString();
			UpdateLeaderboard ();
        }
    }

	private void UpdateLeaderboard ()
	{
		if (!leaderboard) return;

		// Levels 1–6 choose a leaderboard ID; any other level keeps the ID that was set before.
		switch (UIPointSystem.level) {
			case 1: leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_1"; break;
			case 2: leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_2"; break;
			case 3: leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_3"; break;
			case 4: leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_4"; break;
			case 5: leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_5"; break;
			case 6: leaderboard.leaderboardID = "LEADERBOARD_ID_LEVEL_6"; break;
		}

		leaderboard.LogIn ();
		// Reports the total, Scores[4]; LeaderboardManager drops it if the player is not signed
		// in.
		leaderboard.AddScore (UIPointSystem.Scores [4], leaderboard.leaderboardID);
	}

    public void StartCounters()
    {
        anim.SetTrigger("CollectingEnemyBlocks");

    }
    public void StartCollectingEnemyBlocksAnimation()
    {
        if (doItOnce == true)
        {
            GlowAnim.SetTrigger("glow");
            // Counts from the running total to the total plus this bonus over duration seconds:
            // with scoreNum 0 and 50 block points it counts 0 to 50, and a later 300 level bonus
            // counts 50 to 350.
            UpdateScore(scoreNum + UIPointSystem.Scores[0], duration, null, scoreNum);
        }
    }
    public void StartLevelFinishBonusAnimation()
    {
        if (doItOnce == true)
        {
            GlowAnim.SetTrigger("glow");
            UpdateScore(scoreNum + UIPointSystem.Scores[1], duration, null, scoreNum);
        }
    }
    public void StartTimeCompletionBonusAnimation()
    {
        if (doItOnce == true)
        {
            GlowAnim.SetTrigger("glow");
            UpdateScore(scoreNum + UIPointSystem.Scores[2], duration, null, scoreNum);
        }
    }
    public void StartDifficultyBonusAnimation()
    {
        if (doItOnce == true)
        {
            GlowAnim.SetTrigger("glow");
            UpdateScore(scoreNum + UIPointSystem.Scores[3], duration, null, scoreNum);
        }
    }
    public void StartFinalScoreAnimation()
    {
        GlowAnim.SetTrigger("glow");
        // Sets the total directly instead of counting up to it, so whatever a count-up left behind
        // is overwritten.
        finalScore.text = UIPointSystem.Scores[4].ToString();
        finalScoreFly.text = UIPointSystem.Scores[4].ToString();
        HighScoreAnim();
    }
    private void StartHighScoreAnimation()
    {
        anim.SetTrigger("HighScore");
    }
    /// <summary>
    /// Clearing doItOnce stops later bonus count-ups and CancelAnimation from acting. A high score
    /// only adds the badge; both branches schedule the same next step after timeBetweenScores.
    /// </summary>
    private void HighScoreAnim()
    {
        doItOnce = false;
        if (Highscore == true)
        {
            HighscoreAnim.gameObject.SetActive(true);
            if (isGoldBonus == true)
            {
                Invoke("StartGoldBonusPoints", timeBetweenScores);
            }
            else
            {
                Invoke("StartLeaderboardAnimation", timeBetweenScores);
            }

        }
        else
        {
            if (isGoldBonus == true)
            {
                Invoke("StartGoldBonusPoints", timeBetweenScores);
            }
            else
            {
                Invoke("StartLeaderboardAnimation", timeBetweenScores);
            }
        }
    }

    /// <summary>
    /// Hides the high-score badge, shows the gold object and schedules the leaderboard stage.
    /// </summary>
    private void StartGoldBonusPoints()
    {
        HighscoreAnim.SetTrigger("reset");
        HighscoreAnim.gameObject.SetActive(false);
        GoldObject.SetActive(true);
        Invoke("StartLeaderboardAnimation", timeBetweenScores);
        return;
    }

    private void StartLeaderboardAnimation()
    {
        HighscoreAnim.gameObject.SetActive(false);
        GetComponent<Animator>().SetTrigger("leaderboard");
        // The leaderboard trigger goes to this object's own Animator, which can differ from
        // resultScreenAnim.
        StarsAnimation();
    }

    /// <summary>
    /// Counts the OverAllScore label from the stored overall score to that plus the total over one
    /// second, then stores and saves the new sum. Each call adds the total again: with 5000 stored
    /// and a total of 1093, one call gives 6093.
    /// </summary>
    public void SetOverAllScore()
    {
        overAllScoreObj.GetComponent<Animator>().enabled = true;
        UpdateScore(UIPointSystem.overAllScore + UIPointSystem.Scores[4], 1, delegate { ItsDone(); }, UIPointSystem.overAllScore, 2);
        UIPointSystem.overAllScore = UIPointSystem.overAllScore + UIPointSystem.Scores[4];
        PointSystemManager pointSystemManager = Locator.Get<PointSystemManager>();
        if (!pointSystemManager) return;
        pointSystemManager.SetOverallScore(UIPointSystem.overAllScore);
    }

    public void SetLeaderboardValues()
    {
        if ( !leaderboard )
        {
            return;
        }

		leaderboard.ClearLeaderboard();
        // Rows are emptied first, so old names don't show while the asynchronous fetch is running.
        leaderboard.LoadScores(GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime);
    }

    /// <summary>
    /// The final-score check and the star reveal run as separate coroutines. Difficulty 0 gives
    /// stars 1 and 2 sprite 1, difficulty 1 gives only star 2 sprite 1, and other values keep
    /// sprite 0 from the reset.
    /// </summary>
    private void StarsAnimation()
    {
        StartCoroutine(CheckFinalScore(delegate { ItsDone(); }));
        switch (UIPointSystem.dificulty)
        {
            case 0:
                stars[1].GetComponent<Image>().sprite = starsSprites[1];
                stars[2].GetComponent<Image>().sprite = starsSprites[1];
                break;
            case 1:
                stars[2].GetComponent<Image>().sprite = starsSprites[1];
                break;
        }
        StartCoroutine(StarsAppearance(delegate { ItsDone(); }));
    }

    public void ShowLeaderboard()
    {
        leaderboard.OnShowLeaderBoard();
    }

    private void ItsDone()
    {
    }

    IEnumerator CheckFinalScore(UnityAction onComplete)
    {

        // Rewrites the text every frame until it parses to the total; int.Parse throws if the text
        // is not an integer.
        while (int.Parse(finalScore.text) != UIPointSystem.Scores[4])
        {
            finalScore.text = UIPointSystem.Scores[4].ToString();
            yield return null;
        }

        if (onComplete != null)
            onComplete();

    }
    IEnumerator StarsAppearance(UnityAction onComplete)
    {
        // Shows the stars one by one, 0.5 s of scaled time apart.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }

        if (onComplete != null)
            onComplete();

    }

    private void FinalPoints()
    {
        finalScore.text = UIPointSystem.Scores[4].ToString();
        finalScoreFly.text = UIPointSystem.Scores[4].ToString();
        resultScreenAnim.SetTrigger("leaderboard");
        leaderboardAnim.SetTrigger("open");
        HighscoreAnim.SetTrigger("reset");
        goldAnim.SetTrigger("reset");
        StarsAnimation();

    }

    /// <summary>
    /// Acts only while doItOnce is true. Stopping all coroutines halts any count-up, so
    /// updatingScore is cleared by hand; otherwise later UpdateScore calls would never start a new
    /// coroutine.
    /// </summary>
    public void CancelAnimation()
    {
        if (doItOnce)
        {
            doItOnce = false;
            StopAllCoroutines();
            updatingScore = false;
            anim.SetTrigger("CancelAnimation");
            FinalPoints();
        }
    }

    public void AddGoldCubes()
    {
        // Gold counts as 0 without a point system. With a balance of 40 and 11 gold, the label
        // counts from "x 40" to "x 51" while the currency is credited at once.
        int gold = UIPointSystem ? UIPointSystem.gold : 0;
        int BlockBalance = BlockCurrency.Balance;
        BlockCurrency.Add(gold);
        UpdateScore(BlockBalance + gold, 1, delegate { ItsDone(); }, BlockBalance, 1);
        totalCubesUI.GetComponent<Animator>().enabled = true;
    }



    void UpdateScore(int target, float duration, UnityAction onComplete, int scoreNumber, int UItarget = 0)
    {
        targetScore = target;
        if (!updatingScore)
            StartCoroutine(IE_UpdateScore(duration, onComplete, UItarget, scoreNumber));
    }

    /// <summary>
    /// t grows by deltaTime / duration and Lerp clamps it at 1, so the count reaches the target
    /// after about duration seconds; the cast truncates the values in between. UItarget 0 drives
    /// finalScore and scoreNum, 1 drives CubesScore and any other value drives OverAllScore. While
    /// timeScale is 0, deltaTime is 0 and the count stalls.
    /// </summary>
    IEnumerator IE_UpdateScore(float duration, UnityAction onComplete, int UItarget, int scoreNumber)
    {
        updatingScore = true;
        float start = scoreNumber;
        float current = scoreNumber;
        float t = 0;

        while (scoreNumber != targetScore)
        {

            t += Time.deltaTime / duration;
            current = Mathf.Lerp(start, targetScore, t);
            scoreNumber = (int)current;



            if (UItarget == 0)
            {
                scoreNum = scoreNumber;
                finalScore.text = scoreNumber.ToString();
            }
            else if (UItarget == 1)
            {
                CubesScore.text = "x " + scoreNumber.ToString();
            }
            else
            {
                OverAllScore.text = scoreNumber.ToString();
            }
            yield return null;
        }

        if (onComplete != null)
            onComplete();

        updatingScore = false;
    }

    public void CloseResultsScreen()
    {
        gameObject.SetActive(false);
        parentCanvas.gameObject.SetActive(false);
    }

    public void PauseGame()
    {
        // Count-ups and star delays use scaled time and stop while the game is paused; NextLevel
        // sets the time scale back to 1.
        Time.timeScale = 0;
    }

    public void GoHome()


    {

        UIManager ui = Locator.Get<UIManager>();

        // Without a UIManager or its Loader, the fallback loads Menu directly through
        // SceneManagement.
        if (!ui || !ui.Loader)

        {

            SceneManagement.LoadAsync("Menu");

            return;

        }

        ui.Loader.LoadAsync("Menu");
    }

    public void Retry()
    {
        UIManager ui = Locator.Get<UIManager>();

        // The fallback reloads by build index; the loader path reloads by scene name and hides the
        // canvas first.
        if (!ui || !ui.Loader)

        {

            SceneManagement.LoadAsync(SceneManagement.Active.buildIndex);

            return;

        }

        parentCanvas.SetActive(false);
        ui.Loader.LoadAsync(SceneManagement.Name);
    }

    public void NextLevel()
    {

        Time.timeScale = 1;
        UIManager ui = Locator.Get<UIManager>();
        LaunchController launchController = Locator.Get<LaunchController>();

        int index = SceneManagement.LevelIndex;
        int newIndex = index + 1;

        parentCanvas.SetActive(false);

        // GetInt returns 0 for a missing key, so before the game is first finished the next level
        // is stored as the one to zoom in on.
        if (PlayerPrefs.GetInt("GameFinished") != 1) // check if boolean of game completion is false
        {
            PlayerPrefs.SetInt("LevelToZoom", newIndex); // update the level to zoom in
            PlayerPrefs.SetInt("ComesFromMenu", 1); // update the boolean value that indicates that we comes from menu and not from the last level
        }
        else // game completed
        {
            PlayerPrefs.SetInt("ComesFromMenu", 0); // update the boolean value that indicates that we comes from our last level and not from the menu

        }



        // With levelCount 6, index 2 gives newIndex 3, which is below 7, so the rate-us object is
        // shown; index 6 gives 7, which marks the game finished and loads LevelSelect.
        if (newIndex < launchController.levelCount + 1) // check if level exists
        {

			ui.rateUsGameObject.SetActive(true);

        }

        else // game completed
        {
            PlayerPrefs.SetInt("GameFinished", 1); // update boolean value
            UIManager.LoadScene("LevelSelect");
        }


    }

    private void ResetResultsScreen()
    {
        scoreNum = 0;
        Animator animation = GetComponent<Animator>();
        // The reset triggers are set only on initialized animators; the high-score and gold
        // animators are reset unconditionally.
        if (animation && animation.isInitialized) animation.SetTrigger("reset");
        if (anim.isInitialized) anim.SetTrigger("reset");
        if (leaderboardAnim.isInitialized) leaderboardAnim.SetTrigger("reset");
        leaderboardAnim.gameObject.SetActive(false);
        HighscoreAnim.SetTrigger("reset");
        HighscoreAnim.gameObject.SetActive(false);
        goldAnim.SetTrigger("reset");
        overAllScoreObj.GetComponent<Animator>().enabled = false;
        finalScoreUI.SetActive(false);
        bonusesUI.localPosition = new Vector3(0, 0f, 0f);
        finalScoreLabelUI.localPosition = new Vector3(0, 14.47499f, 0);
        goldAnim.gameObject.SetActive(false);
        // Re-arms the count-ups and CancelAnimation for the next time the screen opens.
        doItOnce = true;
        stars[1].GetComponent<Image>().sprite = starsSprites[0];
        stars[2].GetComponent<Image>().sprite = starsSprites[0];
        GoldObject.SetActive(false);
        totalCubesUI.GetComponent<Animator>().enabled = false;
    }

}
