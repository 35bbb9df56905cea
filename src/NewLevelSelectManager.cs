/*
 * Runs the level-select scene. At start it reads PlayerPrefs to mark unlocked levels, set the
 * light mask, show earned stars and the cube count, and default the difficulty to medium. A
 * platform click calls SetLevel through the static instance; this points the camera animator at
 * the level and fills the info panel. On the first call since the panel was closed, it also plays
 * the show animation and disables the platform colliders. Next and previous wrap around levels 1
 * to 6 with a delayed camera change, and StartLevel passes the chosen difficulty on before loading
 * the level scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewLevelSelectManager : MonoBehaviour
{
    /// <summary>
    /// Global access point used by LevelSelected and LeaderboardUserDataManager; only the first
    /// instance to run Awake is stored.
    /// </summary>
    public static NewLevelSelectManager instance;

    [SerializeField]
    private BoxCollider[] platformsCollider;

    [SerializeField]
    private LevelInfoManager levelInfoManager;

    [Header("Camera animations")]
    [SerializeField]
    private Animator cameraAnimator;

    [SerializeField]
    private Animator missionInfoAnimator;

    [SerializeField]
    private float timeToStartNewAnimation;

    [Header("Locked/Unlocked levels")]
    [SerializeField]
    private Light sceneLight;

    /// <summary>
    /// Indexed by the number of unlocked levels, so it needs an entry for each count from 0 to 6.
    /// </summary>
    [SerializeField]
    private LayerMask[] layerMasks;

    /// <summary>
    /// Ordered by level: entry i is level i + 1, matching the other level-indexed arrays here.
    /// </summary>
    [SerializeField]
    private LevelSelected[] levelsInScene;

    /// <summary>
    /// One entry per level; SetLevelsUnlocked activates at most one of them.
    /// </summary>
    [SerializeField]
    private GameObject[] unlockedAnimations;

    [Header("Leaderboard")]
    [SerializeField]
    private LeaderboardUserDataManager leaderboardData;

    [SerializeField]
    private Text[] UIScores;

    [SerializeField]
    private Text[] UIRanks;

    [SerializeField]
    private Image[] rankTrophyImgs;

    [SerializeField]
    private GameObject[] standardMedal;

    [SerializeField]
    private Sprite goldenTrophy;

    [SerializeField]
    private Sprite silverTrophy;

    [SerializeField]
    private Sprite bronzeTrophy;

    [SerializeField]
    private Sprite normalMedal;

    [Header("Stars")]
    [SerializeField]
    private Sprite[] starsSprites;

    [SerializeField]
    private Image[] starsLevel1;

    [SerializeField]
    private Image[] starsLevel2;

    [SerializeField]
    private Image[] starsLevel3;

    [SerializeField]
    private Image[] starsLevel4;

    [SerializeField]
    private Image[] starsLevel5;

    [SerializeField]
    private Image[] starsLevel6;

    [Header("Difficulty selection")]
    [SerializeField]
    private GameObject[] difficultyButtons;

    [SerializeField]
    private Color difficultyBtnSelectedColor;

    [SerializeField]
    private Color difficultyOutlineSelectedColor;

    [Header("Golden cubes")]
    [SerializeField]
    private Text earnedCubes;
    
    [SerializeField]
    private GameObject levelInfoPanel;

    private string levelUnlockKey = string.Empty;
    /// <summary>
    /// The level currently shown, 1 to 6 once one is selected; it drives the camera, the info panel
    /// and the scene that StartLevel loads.
    /// </summary>
    private int level;
    /// <summary>
    /// True while the info panel is open, so switching levels inside it doesn't replay the show
    /// animation; CloseInfoCanvas clears it.
    /// </summary>
    private bool alreadyPlayShowInfo;
    private bool coroutineRunning;
    private Color difficultyBtnNormalColor;
    private Color difficultyOutlineNormalColor;
    /// <summary>
    /// 0 is easy, 1 medium and 2 hard; StartLevel passes it to DynamicDifficultyManager.
    /// </summary>
    private int selectedDifficulty;

    private DynamicDifficultyManager dynamicDifficultyManager;

    private UIManager uiManager;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        // The defaults must exist before anything reads them, and InitializeBtnColors captures the
        // normal colors before SelectMediumMode recolors a button.
        CreatePrefsForUnlockedLevels();
        SetLevelsUnlocked();
        SetStars();
        InitializeBtnColors();
        ShowCubes();

        // Both are fetched here, so StartLevel must not run before Start.
        dynamicDifficultyManager = Locator.Get<DynamicDifficultyManager>();
        uiManager = Locator.Get<UIManager>();
    }

    public void NextLevel()
    {
        // Zero sends the camera back out first; StartNewAnimation sets the new level after
        // timeToStartNewAnimation seconds.
        cameraAnimator.SetInteger("selectedLevel", 0);

        // Level 6 wraps to 1.
        if (level < 6)
        {
            ++level;
            
        }
        else
        {
            level = 1;
        }

        StartCoroutine("StartNewAnimation");
    }

    public void PreviousLevel()
    {
        cameraAnimator.SetInteger("selectedLevel", 0);

        // Level 1 wraps to 6.
        if (level > 1)
        {
            --level;
        }
        else
        {
            level = 6;
        }

        StartCoroutine("StartNewAnimation");
    }

    public void CloseInfoCanvas()
    {
        missionInfoAnimator.SetTrigger("hideInfo");
        cameraAnimator.SetInteger("selectedLevel", 0);
        // Re-enabling the colliders and clearing the flag lets the next platform click play the
        // show animation again.
        ShowCollider();
        alreadyPlayShowInfo = false;
        SelectMediumMode();
    } 

    public void SetLevel(int level)
    {        
        this.level = level;

        cameraAnimator.SetInteger("selectedLevel", this.level);
        // level must be 1 to 6, or this lookup throws.
        bool isLocked = levelsInScene[level - 1].GetState();

        levelInfoManager.SetInfo(level, isLocked);

        if(!alreadyPlayShowInfo)
        {
            alreadyPlayShowInfo = true;
            PlayShowInfo();
            HideCollider();
        }
    }  

    public void StartLevel()
    {
        missionInfoAnimator.SetTrigger("finishInfo");
        dynamicDifficultyManager.DifficultySelected(selectedDifficulty);

        // Started by name. WaitAndStartLevel waits one second after the finish trigger and then
        // loads "Level" plus the number; for example, level 3 loads Level3.
        StartCoroutine("WaitAndStartLevel");
    }

    public void GetLeaderboardData()
    {
        Debug.Log("Getting leaderboard data to the UI");

        // Loops over UIScores, so UIRanks, rankTrophyImgs, standardMedal and the leaderboard
        // arrays need at least as many entries.
        for (int i = 0; i < UIScores.Length; i++)
        {
            UIScores[i].text = leaderboardData.scores[i];
            UIRanks[i].text = leaderboardData.ranks[i];

            // Ranks are compared as text; an empty rank or any rank above 3 changes neither the
            // trophy nor the medal.
            if (UIRanks[i].text.Equals("1"))
            {
                SetFirstPlace(i);
            }
            else if (UIRanks[i].text.Equals("2"))
            {
                SetSecondPlace(i);
            }
            else if (UIRanks[i].text.Equals("3"))
            {
                SetThirdPlace(i);
            }
        }
    }

    public void BackToMenu()
    {
        SceneManagement.Load("Menu");
    }   

    private void PlayShowInfo()
    {
        missionInfoAnimator.SetTrigger("showInfo");
    }

    private void HideCollider()
    {
        for (int i = 0; i < platformsCollider.Length; i++)
        {
            platformsCollider[i].enabled = false;
        }
    }

    private void ShowCollider()
    {
        for (int i = 0; i < platformsCollider.Length; i++)
        {
            platformsCollider[i].enabled = true;
        }
    }

    private void SetLevelsUnlocked()
    {
        // Counts the unlocked levels and records the highest one; level i reads the key
        // levelUnlocked{i}.
        int layerMaskNum = 0;
        int lastUnlockedLevel = 0;

        for (int i = 1; i < 7; i++)
        {
            levelUnlockKey = string.Format("levelUnlocked{0}", i);

            if (PlayerPrefs.GetInt(levelUnlockKey) == 1 || i == 0)
            {
                layerMaskNum++;
                lastUnlockedLevel = i;
                levelsInScene[i - 1].UnlockLevel();
            }

            // Reassigned on every pass, so the final mask is layerMasks[number of unlocked
            // levels]; with levels 1 and 2 unlocked it ends as layerMasks[2].
            sceneLight.cullingMask = layerMasks[layerMaskNum];
        }

        // Plays the unlock animation for the highest unlocked level: index 0 when none is
        // unlocked, and level minus one for levels 2 to 5. Level 6 plays only while GameFinished
        // is 0, and with only level 1 unlocked nothing plays.
        if (lastUnlockedLevel == 0)
            unlockedAnimations[0].SetActive(true);
        else if (lastUnlockedLevel > 1 && lastUnlockedLevel < 6)
            unlockedAnimations[lastUnlockedLevel - 1].SetActive(true);
        else if (lastUnlockedLevel == 6 && PlayerPrefs.GetInt("GameFinished") == 0)
            unlockedAnimations[lastUnlockedLevel - 1].SetActive(true);
    }

    private void CreatePrefsForUnlockedLevels()
    {
        // Each key is written only when missing, so saved progress is kept and a fresh install
        // starts every value at 0.
        if (!PlayerPrefs.HasKey("UnlockedLevel2"))
        {
            PlayerPrefs.SetInt("UnlockedLevel2", 0);
        }

        if (!PlayerPrefs.HasKey("UnlockedLevel3"))
        {
            PlayerPrefs.SetInt("UnlockedLevel3", 0);
        }

        if (!PlayerPrefs.HasKey("UnlockedLevel4"))
        {
            PlayerPrefs.SetInt("UnlockedLevel4", 0);
        }

        if (!PlayerPrefs.HasKey("UnlockedLevel5"))
        {
            PlayerPrefs.SetInt("UnlockedLevel5", 0);
        }

        if (!PlayerPrefs.HasKey("UnlockedLevel6"))
        {
            PlayerPrefs.SetInt("UnlockedLevel6", 0);
        }

        if(!PlayerPrefs.HasKey("GameFinished"))
        {
            PlayerPrefs.SetInt("GameFinished", 0);
        }
    }

    private void SetStars()
    {
        // Resets every star to starsSprites[0]; the loop length comes from starsLevel1, so the
        // other five arrays must be at least as long.
        for (int i = 0; i < starsLevel1.Length; i++)
        {
            starsLevel1[i].sprite = starsSprites[0];
            starsLevel2[i].sprite = starsSprites[0];
            starsLevel3[i].sprite = starsSprites[0];
            starsLevel4[i].sprite = starsSprites[0];
            starsLevel5[i].sprite = starsSprites[0];
            starsLevel6[i].sprite = starsSprites[0];
        }

        for(int i = 1; i <= 6; i++)
        {
            string levelKeyStars = string.Format("levelStars{0}", i);
            // A missing key reads as 0.
            int levelValueStars = PlayerPrefs.GetInt(levelKeyStars);
            
            switch(i)
            {
                case 1:
                    // A value N from 1 to 3 fills the first N stars with starsSprites[1]; for
                    // example, 2 fills stars 0 and 1. Zero or any other value leaves them all
                    // empty.
                    switch(levelValueStars)
                    {
                        case 1:
                            starsLevel1[0].sprite = starsSprites[1];
                            break;

                        case 2:
                            starsLevel1[0].sprite = starsSprites[1];
                            starsLevel1[1].sprite = starsSprites[1];
                            break;

                        case 3:
                            starsLevel1[0].sprite = starsSprites[1];
                            starsLevel1[1].sprite = starsSprites[1];
                            starsLevel1[2].sprite = starsSprites[1];
                            break;
                    }
                    
                    break;

                case 2:
                    switch (levelValueStars)
                    {
                        case 1:
                            starsLevel2[0].sprite = starsSprites[1];
                            break;

                        case 2:
                            starsLevel2[0].sprite = starsSprites[1];
                            starsLevel2[1].sprite = starsSprites[1];
                            break;

                        case 3:
                            starsLevel2[0].sprite = starsSprites[1];
                            starsLevel2[1].sprite = starsSprites[1];
                            starsLevel2[2].sprite = starsSprites[1];
                            break;
                    }

                    break;

                case 3:
                    switch (levelValueStars)
                    {
                        case 1:
                            starsLevel3[0].sprite = starsSprites[1];
                            break;

                        case 2:
                            starsLevel3[0].sprite = starsSprites[1];
                            starsLevel3[1].sprite = starsSprites[1];
                            break;

                        case 3:
                            starsLevel3[0].sprite = starsSprites[1];
                            starsLevel3[1].sprite = starsSprites[1];
                            starsLevel3[2].sprite = starsSprites[1];
                            break;
                    }
                    break;

                case 4:
                    switch (levelValueStars)
                    {
                        case 1:
                            starsLevel4[0].sprite = starsSprites[1];
                            break;

                        case 2:
                            starsLevel4[0].sprite = starsSprites[1];
                            starsLevel4[1].sprite = starsSprites[1];
                            break;

                        case 3:
                            starsLevel4[0].sprite = starsSprites[1];
                            starsLevel4[1].sprite = starsSprites[1];
                            starsLevel4[2].sprite = starsSprites[1];
                            break;
                    }
                    break;

                case 5:
                    switch (levelValueStars)
                    {
                        case 1:
                            starsLevel5[0].sprite = starsSprites[1];
                            break;

                        case 2:
                            starsLevel5[0].sprite = starsSprites[1];
                            starsLevel5[1].sprite = starsSprites[1];
                            break;

                        case 3:
                            starsLevel5[0].sprite = starsSprites[1];
                            starsLevel5[1].sprite = starsSprites[1];
                            starsLevel5[2].sprite = starsSprites[1];
                            break;
                    }
                    break;

                case 6:
                    switch (levelValueStars)
                    {
                        case 1:
                            starsLevel6[0].sprite = starsSprites[1];
                            break;

                        case 2:
                            starsLevel6[0].sprite = starsSprites[1];
                            starsLevel6[1].sprite = starsSprites[1];
                            break;

                        case 3:
                            starsLevel6[0].sprite = starsSprites[1];
                            starsLevel6[1].sprite = starsSprites[1];
                            starsLevel6[2].sprite = starsSprites[1];
                            break;
                    }
                    break;
            }            
        }
    }

    private void InitializeBtnColors()
    {
        // Every button is later reset to these colors read from button 0, so each button needs an
        // Image and an Outline component.
        difficultyBtnNormalColor = difficultyButtons[0].GetComponent<Image>().color;
        difficultyOutlineNormalColor = difficultyButtons[0].GetComponent<Outline>().effectColor;

        SelectMediumMode();
    }

    public void SelectEasyMode()
    {
        // All buttons are reset first, so only the chosen one stays enlarged and highlighted.
        ReturnBtnToNormal();

        difficultyButtons[0].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        difficultyButtons[0].GetComponent<Image>().color = difficultyBtnSelectedColor;
        difficultyButtons[0].GetComponent<Outline>().effectColor = difficultyOutlineSelectedColor;

        selectedDifficulty = 0;
    }

    public void SelectMediumMode()
    {
        ReturnBtnToNormal();

        difficultyButtons[1].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        difficultyButtons[1].GetComponent<Image>().color = difficultyBtnSelectedColor;
        difficultyButtons[1].GetComponent<Outline>().effectColor = difficultyOutlineSelectedColor;

        selectedDifficulty = 1;
    }

    public void SelectHardMode()
    {
        ReturnBtnToNormal();

        difficultyButtons[2].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        difficultyButtons[2].GetComponent<Image>().color = difficultyBtnSelectedColor;
        difficultyButtons[2].GetComponent<Outline>().effectColor = difficultyOutlineSelectedColor;

        selectedDifficulty = 2;
    }

    private void ReturnBtnToNormal()
    {
        for (int i = 0; i < difficultyButtons.Length; i++)
        {
            difficultyButtons[i].transform.localScale = Vector3.one;
            difficultyButtons[i].GetComponent<Image>().color = difficultyBtnNormalColor;
            difficultyButtons[i].GetComponent<Outline>().effectColor = difficultyOutlineNormalColor;
        }
    }

    private void ShowCubes()
    {
        // A missing key shows 0.
        earnedCubes.text = PlayerPrefs.GetInt("CubesPickup").ToString();
    }

    /// <summary>
    /// The parameter is the leaderboard row index from GetLeaderboardData, not a one-based level.
    /// </summary>
    private void SetFirstPlace(int level)
    {
        rankTrophyImgs[level].sprite = goldenTrophy;
        standardMedal[level].SetActive(false);
        rankTrophyImgs[level].gameObject.SetActive(true);
    }

    private void SetSecondPlace(int level)
    {        
        rankTrophyImgs[level].sprite = silverTrophy;
        standardMedal[level].SetActive(false);
        rankTrophyImgs[level].gameObject.SetActive(true);
    }

    private void SetThirdPlace(int level)
    {
        rankTrophyImgs[level].sprite = bronzeTrophy;
        standardMedal[level].SetActive(false);
        rankTrophyImgs[level].gameObject.SetActive(true);
    }

    private IEnumerator StartNewAnimation()
    {
        yield return new WaitForSeconds(timeToStartNewAnimation);

        cameraAnimator.SetInteger("selectedLevel", level);
        // Uses level as changed by NextLevel or PreviousLevel; the panel stays open, so
        // alreadyPlayShowInfo is left as it is.
        bool isLocked = levelsInScene[level - 1].GetState();
        levelInfoManager.SetInfo(level, isLocked);
        SelectMediumMode();        
    }

    private IEnumerator WaitAndStartLevel()
    { 
        yield return new WaitForSeconds(1f);

        uiManager.Loader.LoadAsync("Level" + level);
    }
}
