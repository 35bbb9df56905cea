/*
 * Tracks living enemies as the child count of the EnemyManager's object. Once that reaches zero in
 * a level, it stops the player's clock, schedules the result screen, records progress in
 * PlayerPrefs and fills the level-complete texts. Start caches services from Locator and writes
 * the level keys. The completion branch runs on every frame while the count stays zero, and
 * m_SendOffLevelComplete limits the difficulty step, analytics and star saving to one pass. The
 * count is refreshed at the end of Update, so each check uses the previous frame's value.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class EnemyCounter : MonoBehaviour
{
	// Main parent of the enemies
	private LaunchController launchController;
	private UIManager UI;
	private FPSPlayer player;
	private EnemyManager manager;

	[ReadOnly] public bool m_SendOffLevelComplete;
	[ReadOnly] public int enemyCount;
	private int enemiesInLevel;

	[ReadOnly] public GUIStyle GameStyle;

	private bool m_ClockAlreadyBeaten;
    
	[ReadOnly] public Font m_TTF;
	private string m_EnemiesKilled;
	private GUIStyle m_BackgroundGUI;
	
	[ReadOnly] public GameObject m_CFMovement;
	
	void Start()
	{
		launchController = Locator.Get<LaunchController>();
		UI = Locator.Get<UIManager>();
		player = Locator.Get<FPSPlayer>();
		manager = Locator.Get<EnemyManager>();
		// The sixth character of the scene name becomes the level label; a name like "Level3"
		// gives "3".
		UIInformationManager.Instance.m_LevelText.text = SceneManagement.Name[5].ToString();
		
		m_SendOffLevelComplete = true;
		
		// Count the enemies
		enemyCount = manager ? manager.gameObject.transform.childCount : 0;
		
		// The starting count is stored as "Killed" and later shown as the kill total, since the
		// level only completes once the count reaches zero.
		enemiesInLevel = enemyCount;
		
		PlayerPrefs.SetInt("Killed", enemiesInLevel);
		
        // Stores the scene index and the next one, e.g. 4 and 5.
        int level = SceneManagement.Index;
		PlayerPrefs.SetInt("CurrentLevel", level);
		
		++level;
		PlayerPrefs.SetInt("NextLevel", level);
		
		PlayerPrefs.Save();
        
		// Fix the GUI text
		GameStyle.fontSize = Screen.width / 35;

		if( TimeManager.Instance )
		{
			// The key is "WeaponWon" plus the level index, e.g. "WeaponWon2"; a stored 1 means the
			// clock was already beaten there.
			m_ClockAlreadyBeaten = PlayerPrefs.GetInt( "WeaponWon" + TimeManager.Instance.m_LevelIndex.ToString() ) == 1;
		}

		int killed = PlayerPrefs.GetInt("Killed");		
		m_EnemiesKilled = "You Killed " + killed.ToString() + " Enemies";
		
		GameStyle.normal.textColor = Color.white;
		
		// For the pause menu
		m_BackgroundGUI = new GUIStyle();
		// Black bold copy of GameStyle's font and size.
		m_BackgroundGUI.normal.textColor = Color.black;
		m_BackgroundGUI.font = GameStyle.font;
		m_BackgroundGUI.fontSize = GameStyle.fontSize;
		m_BackgroundGUI.fontStyle = FontStyle.Bold;
		
		// Found by name; StartResultScreen deactivates it.
		m_CFMovement = GameObject.Find( "CF-Looking" );
	}
	
	void Update()
	{
		
		// Stop powerup obtainment if health is too low
		if( player.hitPoints < 11 )
		{
			// Below 11 hit points this runs on every frame.
			PowerUp.NoPowerUp();
		}
		
		// levels only
		if( SceneManagement.IsTutorial || !TimeManager.Instance || !DynamicDifficultyManager.Instance )
			return;

        // If all the enemies are dead
        if ( enemyCount == 0 && SceneManagement.IsLevel )
        {
	        // player stopped time
	        player.StopClock();

			// Called on each frame of this branch, so a StartResultScreen call follows 8 seconds
			// after each one.
			Invoke("StartResultScreen", 8.0f);
			
            if (m_SendOffLevelComplete)
            {
                // Cleared first, so the block below runs once per scene load.
                m_SendOffLevelComplete = false;

				DynamicDifficultyManager.Instance.IncrementDifficulty();
				
				// Embeds the label in the event name, e.g. "Level3Completed".
				string level = UIInformationManager.Instance.m_LevelText.text;
				string myAnalytics = "Level" + level + "Completed";
				
				Analytics.CustomEvent(myAnalytics, new Dictionary<string, object>
				{
					{ "NumberOfDeaths", AnalyticsManager.Instance.m_NumberOfDeaths },
					{ "NumberOfDeathWatches", AnalyticsManager.Instance.m_NumberOfDeathWatches },
					{ "NumberOfAmmoWatches", AnalyticsManager.Instance.m_NumberOfAmmoWatches }
				});

				// this level highlight
				int iHighLight = DynamicDifficultyManager.Instance.GetDifficultyHighlight() + 1;
				
				// Stars only go up: if 2 is stored and the new value is 3, 3 is saved, while a 1
				// leaves 2.
				string highlightKey = string.Format( "levelStars{0}", SceneManagement.LevelIndex );
				int currentHighlight = PlayerPrefs.GetInt(highlightKey);
				
				// current level highlight is better than last time, so save it
				if (currentHighlight < iHighLight)
				{
					PlayerPrefs.SetInt(highlightKey, iHighLight);
				}
			}
			
			// Get the time pertaining to how long it took to complete level
			TimeManager.Instance.m_MinutesToTest = player.GetMinutes();
			TimeManager.Instance.m_SecondsToTest = player.GetSeconds();
			
			// Gets the index-1 of the weapon for the WeaponCollector
			TimeManager.Instance.m_LevelIndex = int.Parse(SceneManagement.Name[5].ToString()) - 1;
			// The name's digit minus one, clamped at 0, indexes the TimeManager arrays; "3" gives
			// 2.
			TimeManager.Instance.m_LevelIndex = Mathf.Max(0, TimeManager.Instance.m_LevelIndex);

			// Set the model that appears in the end game
			UIInformationManager.Instance.m_CongratsWeaponImage.m_Index = TimeManager.Instance.m_LevelIndex;
            
			// Sets "locksChanged" so LevelLockControl refreshes its locks, and unlocks the
			// following level, e.g. LevelIndex 3 sets "levelUnlocked4".
			PlayerPrefs.SetInt("LastLevelPlayed", SceneManagement.LevelIndex );
            PlayerPrefs.SetInt("locksChanged", 1);
			
			int index = SceneManagement.LevelIndex + 1;
			string key = string.Format( "levelUnlocked{0}", index );

            PlayerPrefs.SetInt(key, 1);
            
			// Set all the messages on the level complete screen
			UIInformationManager.Instance.m_LevelCompleteEnemyText.text = m_EnemiesKilled;

			// Make it so it says 'Mission time was: 0:09' instead of '0:9'
			if( TimeManager.Instance.m_SecondsToBeat[ TimeManager.Instance.m_LevelIndex ] > 9 )
			{
				// Seconds above 9 print as they are; otherwise a "0" is inserted, so 1 minute 5
				// seconds shows "1:05".
				UIInformationManager.Instance.m_LevelCompleteTimerText.text =
				"Mission time was: " + TimeManager.Instance.m_MinutesToBeat[ TimeManager.Instance.m_LevelIndex ].ToString() + ":" + TimeManager.Instance.m_SecondsToBeat[ TimeManager.Instance.m_LevelIndex ].ToString();


			}
			else
			{
				UIInformationManager.Instance.m_LevelCompleteTimerText.text =
				"Mission time was: " + TimeManager.Instance.m_MinutesToBeat[ TimeManager.Instance.m_LevelIndex ].ToString() + ":0" + TimeManager.Instance.m_SecondsToBeat[ TimeManager.Instance.m_LevelIndex ].ToString();
				
			}
			
			// Make it so it says 'You took: 1:03' instead of '1:3'
			if( player.GetSeconds() > 9 )
			{
				UIInformationManager.Instance.m_LevelCompletedInTimeText.text =
					"You took: " + player.GetMinutes().ToString() + ":" + player.GetSeconds() ;
			}
			else
			{
				UIInformationManager.Instance.m_LevelCompletedInTimeText.text =
					"You took: " + player.GetMinutes().ToString() + ":0" + player.GetSeconds() ;
			}
			
			// Check whether or not is finished in time, and if so, add the locked weapon to the inventory
			if( TimeManager.Instance.CompletedInTime() ) 
			{
				// When the clock is beaten, the image is always flagged as unlocked; the permanent
				// unlock is written only if it was not earned before.
				UIInformationManager.Instance.m_CongratsWeaponImage.m_WeaponUnlocked = true;
				
				if( m_ClockAlreadyBeaten )
				{
					UIInformationManager.Instance.m_LevelCompleteWeaponText.text = "You already have the permanent weapon";
				}
				else
				{
					PlayerWeapons collector = Locator.Get<PlayerWeapons>();
					// LevelIndex minus one, so level 1 maps to the first entry.
					WeaponID unlockableWeaponID = collector.UnlockableIDs[ SceneManagement.LevelIndex - 1 ];
					Data.WeaponUnlocked( unlockableWeaponID, true );
					UIInformationManager.Instance.m_LevelCompleteWeaponText.text = "You now have the permanent weapon";
				}
			}
			else
			{
				// If we have managed to beat Clock
				if( m_ClockAlreadyBeaten )
				{
					UIInformationManager.Instance.m_CongratsWeaponImage.m_WeaponUnlocked = true;
					UIInformationManager.Instance.m_LevelCompleteWeaponText.text = "You already have the permanent weapon";
				}
				else
				{
					UIInformationManager.Instance.m_CongratsWeaponImage.m_WeaponUnlocked = false;
					UIInformationManager.Instance.m_LevelCompleteWeaponText.text = "TRY AGAIN to unlock the permanent weapon";
				}
			}
			
			// determines whether weapon is in their inventory
			UIInformationManager.Instance.m_CongratsWeaponImage.SetWeapon();
		}
		else
		{
			// Outside completion, the canvas is hidden on every frame.
			UI.m_LevelCompleteCanvas.SetActive(false);
		}

		// With no EnemyManager, the count keeps its Start value of 0.
		if( !manager )
		{
			return;
		}
		// Finish by resetting the enemy count
		enemyCount = manager.gameObject.transform.childCount;		
		UIInformationManager.Instance.m_EnemyText.text = enemyCount.ToString();
		
	}

	/// <summary>
	/// Always sets levelEndTriggered. The result screen opens only while levelcomplete is set, and
	/// clearing it afterwards makes later calls return early.
	/// </summary>
	private void StartResultScreen()
	{
		PointSystemManager pointsystem = Locator.Get<PointSystemManager>();
		if(pointsystem) pointsystem.levelEndTriggered = true;
		
		if(!pointsystem || !pointsystem.levelcomplete) {
			return;
		}
		
		m_CFMovement.SetActive( false );
		
		pointsystem.SetTimeBonusPoints();
		
		ResultScreenController resultscreen = Locator.Get<ResultScreenController>();
		if(!resultscreen) {
			return;
		}
		
		resultscreen.Open();
		pointsystem.levelcomplete = false;
		
	}

	/// <summary>
	/// Measures unscaled real time, so it still advances when Time.timeScale is 0.
	/// </summary>
	private IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
	    while (Time.realtimeSinceStartup < start + time)
	    {
	        yield return null;
	    }
	}

	public FPSPlayer GetPlayer()
	{
		return player;
	}
}
