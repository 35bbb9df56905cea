/*
 * Runs a leaderboard popup with six per-level Google Play Games boards, shown in daily, weekly or
 * all-time spans. OnClick and pageChange set leaderboardID and the span, then OnLoadScores fetches
 * the top 25 scores into parallel lists. One second later openLeaderboard fills the grid rows and
 * asks for player profiles, and OnLeaderboardUsersLoaded writes the names and marks the local
 * player's row. The rank, name and score Text arrays are bound to the grid rows in Start and
 * indexed in step with those lists. The popup also shows and adds block currency and opens the
 * weapon upgrade scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using System.Collections;
using ProgressPrefs;
using CurrencyPrefs;

public class AllLeaderboardsManager : MonoBehaviour, IPopup
{
    /// <summary>
    /// Amount added to BlockCurrency each time the plus-cubes button fires ShowAd.
    /// </summary>
    [SerializeField]
    int rewaredCubes;
    /// <summary>
    /// Set to this instance in Start, so the last instance to start is the one held here.
    /// </summary>
    public static AllLeaderboardsManager _ALM;
    [SerializeField]
    Text cubesLabel;
    [SerializeField]
    Text messageLog = null;
    [SerializeField]
    UIButton weaponUpgradesButton;
    [SerializeField]
    UIButton plusCubesButtons;

    /// <summary>
    /// These lists are parallel: index i in rankList, nameIDList and scoreList is the same entry.
    /// nameList is filled later, in the same order.
    /// </summary>
    List<int> rankList = new List<int>();
    List<string> nameIDList = new List<string>();
    List<string> nameList = new List<string>();
    List<string> scoreList = new List<string>();

    string myScores;
    [SerializeField]
    public string leaderboardID = "LEADERBOARD_ID_LEVEL_1";
    /// <summary>
    /// These arrays get one entry per grid row from SetUITextReferences. clearLeaderboard writes
    /// 100 entries, so each array needs at least 100 slots.
    /// </summary>
    [SerializeField]
    Text[] leaderboardRanks;
    [SerializeField]
    Text[] leaderboardNames;
    [SerializeField]
    Text[] leaderboardScores;
    [SerializeField]
    Transform grid;
    [SerializeField]
    Text info;
    /// <summary>
    /// The span passed to every reload. Only the span buttons change it.
    /// </summary>
    GooglePlayGames.BasicApi.LeaderboardTimeSpan ldType = LeaderboardTimeSpan.Daily;
    [SerializeField]
    GameObject[] rowsPrefabs;
    /// <summary>
    /// Level toggles, where index = level - 1.
    /// </summary>
    [SerializeField]
    GameObject[] buttonSelected;
    /// <summary>
    /// Span indicators: index 0 is today, 1 is week and 2 is all time.
    /// </summary>
    [SerializeField]
    GameObject[] buttonModeSelected;

    /// <summary>
    /// Only passed to SetInfoText; loading uses ldType.
    /// </summary>
    string currentMode = "AllTime";
    int currentLevel=1;
    /// <summary>
    /// One flag per level, kept with exactly one true by SelectPageOnlyOnce. Start sets index 0,
    /// matching currentLevel 1.
    /// </summary>
    bool[] selectedLevels;

    void Start()
    {
        selectedLevels = new bool[6];
        selectedLevels[0] = true;
        _ALM = this;
        // The Text references must be bound before clearLeaderboard writes through them.
        SetUITextReferences();
        InicializeLeaderboardFields();
        UpdateCubes();
    }

    /// <summary>
    /// Reloads scores each time the popup is shown. The handler subscriptions pair with OnDisable,
    /// so reopening does not attach the handlers twice.
    /// </summary>
    void OnEnable()
    {
        BackButton.AddPopup(this);
        OnLoadScores(ldType);
        weaponUpgradesButton.up += LoadWeaponUpgrade;
        plusCubesButtons.up += ShowAd;
    }

    void OnDisable()
    {
        weaponUpgradesButton.up -= LoadWeaponUpgrade;
        plusCubesButtons.up -= ShowAd;
        BackButton.RemovePopup(this);
    }

    /// <summary>
    /// Writes progress to messageLog. After a successful sign-in it starts firstLeaderboardData. If
    /// the user is already authenticated nothing is loaded.
    /// </summary>
    public void LogIn()
    {
        messageLog.text += "Checking if user is logged...\n";
        if (!Social.localUser.authenticated)
        {
            messageLog.text += "Logging in..\n";
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    messageLog.text += "Login Sucess\n";
                    StartCoroutine(firstLeaderboardData());
                }
                else
                {
                    messageLog.text += "Login failed\n";
                }
            });
        }
        else
        {
            messageLog.text += "Already Logged In\n";
        }
    }

    /// <summary>
    /// The cast requires PlayGamesPlatform to be the active social platform.
    /// </summary>
    void OnLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        messageLog.text += "Log Out";
    }

    void InicializeLeaderboardFields()
    {
        clearLeaderboard();
    }

    /// <summary>
    /// Walks the grid rows in order: the rank is the first child's first child, the name the second
    /// child and the score the third. Each array must be at least as long as the grid's child
    /// count.
    /// </summary>
    void SetUITextReferences()
    {
        int i = 0;
        foreach (Transform child in grid)
        {
            leaderboardRanks[i] = child.GetChild(0).GetChild(0).GetComponent<Text>();
            leaderboardNames[i] = child.GetChild(1).GetComponent<Text>();
            leaderboardScores[i] = child.GetChild(2).GetComponent<Text>();
            i++;
        }

    }

    /// <summary>
    /// Dispatches on the button's GameObject name, so a renamed button matches no case. SetInfoText
    /// runs after every click, including unmatched names.
    /// </summary>
    public void OnClick(GameObject button)
    {
        switch (button.name)
        {
            // A level button acts only when that level is not already selected. It then sets the
            // flags, clears the rows, sets the ID, loads with the current span and checks its
            // toggle.
            case "Lvl1Btn":
                if (selectedLevels[0] == false)
                {
                    SelectPageOnlyOnce(1);
                    clearLeaderboard();
                    leaderboardID = "LEADERBOARD_ID_LEVEL_1";
                    OnLoadScores(ldType);
                    messageLog.text += "Getting leaderboard Level1...\n";
                    currentLevel = 1;
                    setButtonSelected(0, 0);
                }
                break;
            case "Lvl2Btn":
                if (selectedLevels[1] == false)
                {
                    SelectPageOnlyOnce(2);
                    clearLeaderboard();
                    leaderboardID = "LEADERBOARD_ID_LEVEL_2";
                    OnLoadScores(ldType);
                    messageLog.text += "Getting leaderboard Level2...\n";
                    currentLevel = 2;
                    setButtonSelected(0, 1);

                }
                break;
            case "Lvl3Btn":
                if (selectedLevels[2] == false)
                {
                    SelectPageOnlyOnce(3);
                    clearLeaderboard();
                    leaderboardID = "LEADERBOARD_ID_LEVEL_3";
                    OnLoadScores(ldType);
                    messageLog.text += "Getting leaderboard Level3...\n";
                    currentLevel = 3;
                    setButtonSelected(0, 2);
                }
                break;
            case "Lvl4Btn":
                if (selectedLevels[3] == false)
                {
                    SelectPageOnlyOnce(4);
                    clearLeaderboard();
                    leaderboardID = "LEADERBOARD_ID_LEVEL_4";
                    OnLoadScores(ldType);
                    messageLog.text += "Getting leaderboard Level4...\n";
                    currentLevel = 4;
                    setButtonSelected(0, 3);
                }

                break;
            case "Lvl5Btn":
                if (selectedLevels[4] == false)
                {
                    SelectPageOnlyOnce(5);
                    clearLeaderboard();
                    leaderboardID = "LEADERBOARD_ID_LEVEL_5";
                    OnLoadScores(ldType);
                    messageLog.text += "Getting leaderboard Level5...\n";
                    currentLevel = 5;
                    setButtonSelected(0, 4);
                }
                break;
            case "Lvl6Btn":
                if (selectedLevels[5] == false)
                {
                    SelectPageOnlyOnce(6);
                    clearLeaderboard();
                    leaderboardID = "LEADERBOARD_ID_LEVEL_6";
                    OnLoadScores(ldType);
                    messageLog.text += "Getting leaderboard Level6...\n";
                    currentLevel = 6;
                    setButtonSelected(0, 5);
                }
                break;
            // Span buttons keep the current level and always reload, even if that span is already
            // shown.
            case "LdrBrdAllTimeBtn":
                ldType = LeaderboardTimeSpan.AllTime;
                OnLoadScores(ldType);
                currentMode = "AllTime";
                setButtonSelected(1, 2);
                break;
            case "LdrBrdWeekBtn":
                ldType = LeaderboardTimeSpan.Weekly;
                OnLoadScores(ldType);
                currentMode = "Week";
                setButtonSelected(1, 1);
                break;
            case "LdrBrdTodayBtn":
                ldType = LeaderboardTimeSpan.Daily;
                OnLoadScores(ldType);
                currentMode = "Today";
                setButtonSelected(1, 0);
                break;
            case "ButtonLogIn":
                LogIn();
                break;
            case "ButtonLogOut":
                OnLogOut();
                break;
            case "LdrBrdPageChangeBtn":
                break;
            default:
                break;
        }
        SetInfoText(currentLevel, currentMode);

    }

    /// <summary>
    /// Deactivating the object also runs OnDisable, which unsubscribes the buttons and calls
    /// BackButton.RemovePopup.
    /// </summary>
    public void RemovePopup()
    {
        CloseAllLeaderboard();
    }

    void UpdateCubes()
    {
        // A balance of 40 shows as "x 40".
        cubesLabel.text = "x " + (BlockCurrency.Balance);
    }

    void LoadWeaponUpgrade()
    {
        SceneManagement.Load("WeaponUpgrade");
        UIManager ui = Locator.Get<UIManager>();
        ui.gameObject.SetActive(false);
    }

    /// <summary>
    /// rewaredCubes is added as soon as AdCentral.ShowAd returns, then the label is refreshed.
    /// </summary>
    void ShowAd()
    {
        AdCentral.ShowAd("Ad5Death");
        BlockCurrency.Add(rewaredCubes);
        UpdateCubes();
    }

    public void OpenAllLeaderboard()
    {
        // If the object was inactive, SetActive also runs OnEnable, which loads scores too.
        gameObject.SetActive(true);
        OnLoadScores(ldType);
    }

    public void CloseAllLeaderboard()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Moves to the next level and wraps from 6 back to 1. The toggles are zero-based, so
    /// setButtonSelected(0, currentLevel) before the increment checks the next level's toggle. From
    /// level 3: the ID becomes level 4, toggle index 3 is checked and currentLevel becomes 4.
    /// </summary>
    public void pageChange()
    {
        clearLeaderboard();
        if (currentLevel < 6)
        {
            switch (currentLevel)
            {
                case 1:
                    SelectPageOnlyOnce(2);
                    leaderboardID = "LEADERBOARD_ID_LEVEL_2";
                    break;
                case 2:
                    SelectPageOnlyOnce(3);
                    leaderboardID = "LEADERBOARD_ID_LEVEL_3";
                    break;
                case 3:
                    SelectPageOnlyOnce(4);
                    leaderboardID = "LEADERBOARD_ID_LEVEL_4";
                    break;
                case 4:
                    SelectPageOnlyOnce(5);
                    leaderboardID = "LEADERBOARD_ID_LEVEL_5";
                    break;
                case 5:
                    SelectPageOnlyOnce(6);
                    leaderboardID = "LEADERBOARD_ID_LEVEL_6";
                    break;
                default:
                    break;
            }
            OnLoadScores(ldType);
            setButtonSelected(0, currentLevel);
            currentLevel++;
        }
        else
        {
            // The wrap case: back to level 1 and toggle 0.
            leaderboardID = "LEADERBOARD_ID_LEVEL_1";
            OnLoadScores(ldType);
            setButtonSelected(0, 0);
            currentLevel = 1;
            SelectPageOnlyOnce(1);
        }
        SetInfoText(currentLevel, currentMode);

    }

    public void AnalyticsForLeaderboard()
    {
        Debug.Log("Analytics");
        // Sends the SixLevelsLeaderboard event with no parameters.
        UnityEngine.Analytics.Analytics.CustomEvent("SixLevelsLeaderboard", new Dictionary<string, object>());
    }

    /// <summary>
    /// The parameter hides the field of the same name. Only index currentLevel - 1 becomes true: 3
    /// gives F,F,T,F,F,F, and a value outside 1 to 6 clears every flag.
    /// </summary>
    void SelectPageOnlyOnce(int currentLevel)
    {
        for (int i = 0; i < selectedLevels.Length; i++)
        {
            if (i == currentLevel - 1)
            {
                selectedLevels[i] = true;
            }
            else
            {
                selectedLevels[i] = false;
            }
        }
    }
    /// <summary>
    /// Group 0 sets the level toggles through Toggle.isOn, and group 1 sets the span objects
    /// through SetActive. All are turned off, then the chosen one on, so button must be a valid
    /// index.
    /// </summary>
    void setButtonSelected(int group, int button)
    {
        if (group == 0)
        {
            for (int i = 0; i < buttonSelected.Length; i++)
            {
                buttonSelected[i].GetComponent<Toggle>().isOn = false;
            }
            buttonSelected[button].GetComponent<Toggle>().isOn = true;
        }
        else if (group == 1)
        {
            for (int i = 0; i < buttonModeSelected.Length; i++)
            {
                buttonModeSelected[i].SetActive(false);
            }
            buttonModeSelected[button].SetActive(true);

        }
    }

    void SetInfoText(int level, string mode)
    {
        // Shows only the level number; mode is not used.
        info.text = "Level " + level;
    }

    void OnLoadScores(LeaderboardTimeSpan timeSpan = LeaderboardTimeSpan.Daily)
    {
        // Without a Play Games instance nothing loads and the rows keep their current state.
        if (PlayGamesPlatform.Instance == null)
        {
            return;
        }

        PlayGamesPlatform.Instance.LoadScores(
            leaderboardID,
            LeaderboardStart.TopScores,
            25,
            LeaderboardCollection.Public,
            timeSpan, (LeaderboardScoreData data) =>
            {
                // The callback replaces the list contents, so a late result overwrites an earlier
                // one. nameList is left empty here until the profiles arrive.
                rankList.Clear();
                nameList.Clear();
                nameIDList.Clear();
                scoreList.Clear();

                foreach (var score in data.Scores) //loops through contacts in "Score data" to get whatever info you want
                {
                    rankList.Add(score.rank);       //add users rank to "Rank List", which is a List<int>
                    nameIDList.Add(score.userID);    //add users id to "Name ID List"
                    scoreList.Add(score.formattedValue);  //add users score to "Score List"
                }

                // Invoke looks the method up by its name string, so renaming openLeaderboard stops
                // the rows from filling.
                Invoke("openLeaderboard", 1f);
            });
    }

    /// <summary>
    /// The rows are hidden here and shown again by openLeaderboard.
    /// </summary>
    void clearLeaderboard() //clears UI data for leaderboard
    {
        for (int i = 0; i < 100; i++)                       //there are 100 rows for the leaderboard
        {
            leaderboardRanks[i].text = string.Empty;        //set the leaderboard ranks UI to "nothing"
            leaderboardNames[i].text = string.Empty;        //set the leaderboard names UI to "nothing"
            leaderboardScores[i].text = string.Empty;       //set the leaderboard score UI to "nothing"
        }
        foreach (Transform child in grid)                   //take all the children within the grid object (ie the row objects) and disables them
        {
            child.gameObject.SetActive(false);
        }

    }

    void openLeaderboard()
    {
        for (int i = 0; i < leaderboardRanks.Length; i++)//set all ranks, names, and scores to nothing
        {
            leaderboardRanks[i].text = string.Empty;
            leaderboardNames[i].text = string.Empty;
            leaderboardScores[i].text = string.Empty;
        }

        grid.GetChild(0).gameObject.SetActive(true);        //the first children of grid is the "no data" leaderboard. If all the data gets wiped (if there is no one on the leaderboard) then this part of the code activates the "no data leaderboard"
        leaderboardNames[0].text = "No data";

        // Entry i fills row i: rank 3 shows as "3°". Names stay blank until the profiles load, and
        // row 0 shows "No data" until then. At most 25 rows fill.
        for (int i = 0; i < rankList.Count; i++)
        {
            messageLog.text += "LeaderbardRank: " + leaderboardRanks[i];
            // Tests the Text with Unity's object-to-bool conversion, which is false for a missing
            // or destroyed component.
            if (leaderboardRanks[i])//ranks is probally not needed but is a good backup 
            {
                grid.GetChild(i).gameObject.SetActive(true);

                leaderboardRanks[i].text = rankList[i].ToString() + "°"; //update rank UI
                leaderboardScores[i].text = scoreList[i];                    //update score UI

                messageLog.text += "LeaderbardRowUpdated: " + i;
            }
        }
        LoadLeaderboardUsers(nameIDList.ToArray());
    }

    private void LoadLeaderboardUsers(string[] userIDs)  //gets user info
    {
        messageLog.text += "There was " + userIDs.Length + " user ids \n";
        // When the user is not authenticated, the names stay blank and row 0 keeps "No data".
        if (Social.localUser.authenticated)
        {
            Social.LoadUsers(userIDs, OnLeaderboardUsersLoaded);
        }
    }

    private void OnLeaderboardUsersLoaded(IUserProfile[] profiles)
    {
        messageLog.text += "There was " + profiles.Length + " profiles loaded \n";
        // Name i is the profile whose ID is nameIDList[i], blank when no such profile came back, and
        // row i takes nameList[i].
        nameList.Clear();



        foreach (IUserProfile profile in profiles)
        {
            messageLog.text += "PROFILE NAME = " + profile.userName + " \n";
        }
        foreach (string userID in nameIDList)
        {
            IUserProfile profile = System.Array.Find(profiles, p => p.id == userID);
            nameList.Add(profile == null ? string.Empty : profile.userName);
        }

        for (int i = 0; i < rankList.Count; i++)
        {
            leaderboardNames[i].text = nameList[i];
        }
        OnLeaderboardLocalUserRankMatch();
    }

    /// <summary>
    /// Child 3 of a row is the local-player overlay. It is hidden on rows 0 to 99, so the grid
    /// needs at least 100 rows. It is then shown and filled on any row whose name equals the
    /// player's display name. The match is made by name, not by user ID.
    /// </summary>
    private void OnLeaderboardLocalUserRankMatch()
    {
        messageLog.text += "Local User ID: " + Social.localUser.id;
        for (int i = 0; i < 100; i++)
        {
            messageLog.text += "clearing to standard record UI, index: " + i;
            grid.GetChild(i).GetChild(3).gameObject.SetActive(false);
        }

        for (int i = 0; i < nameIDList.Count; i++)//checks for local user. If it does find local uer, it will update UI (leaderboard, leaderboard name, leaderboard score) with user's info
        {
            messageLog.text += "\nUser ID: " + nameIDList[i];
            if (PlayGamesPlatform.Instance.GetUserDisplayName() == nameList[i])
            {
                messageLog.text += "\nLocal User Rank Found" + i;
                if (i < 100)
                {
                    grid.GetChild(i).GetChild(3).gameObject.SetActive(true);
                    grid.GetChild(i).GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = rankList[i].ToString() + "°";
                    grid.GetChild(i).GetChild(3).GetChild(1).GetComponent<Text>().text = nameList[i];
                    grid.GetChild(i).GetChild(3).GetChild(2).GetComponent<Text>().text = scoreList[i];
                }
            }
            else
            {
                messageLog.text += "\nLocal User Rank Not Found";
            }
        }
    }
    /// <summary>
    /// Waits 2 seconds after sign-in, then loads the daily span whatever ldType is.
    /// </summary>
    private System.Collections.IEnumerator firstLeaderboardData()
    {
        yield return new WaitForSeconds(2.0f);
        OnLoadScores(LeaderboardTimeSpan.Daily);
    }
}
