/*
 * Drives the revive panel shown after the player dies. Enabling the panel starts a one-second
 * real-time guard, and both buttons ignore clicks until it ends. SaveLife restores full health,
 * can add a shield and return the player to the start, and shows a death ad unless NoAds or
 * IAPLife is set. DontSave kills the player and loads a scene based on the bonuses held. Both
 * paths hide the panel and set the time scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class SaveLifeScript : MonoBehaviour 
{
  private bool m_SafeGuard;
  private FPSPlayer player;
  private LaunchController launchController;
  [SerializeField]
  private UIManager UI;
  [SerializeField]
  private Text saveText;

  [Range(0, 20)]
  public int invulnerabilityShieldDuration = 3;

  /// <summary>
  /// Set by FallingDown. It sends the revived player back to the start, and SaveLife clears it
  /// afterwards.
  /// </summary>
  public bool m_FellDown;


  /// <summary>
  /// Start this instance.
  /// </summary>
  void Start()
  {
    UI = Locator.Get<UIManager>();
    launchController = Locator.Get<LaunchController>();

    if (launchController)
    {
      if (launchController.NoAds || launchController.IAPLife)
      {
        saveText.text = "Continue for free!";
      }
    }

    // The duration from BalanceCentral replaces the inspector value when that instance exists.
    if(BalanceCentral.instance != null)
    {
      invulnerabilityShieldDuration = BalanceCentral.instance.GetInvulnerabilityDuration();
    }
  }

  /// <summary>
  /// Raises the enable event.
  /// </summary>
  void OnEnable()
  {
    player = Locator.Get<FPSPlayer>();
    m_SafeGuard = false;
    StartCoroutine(SafeGuard());

    // On the first enable OnEnable runs before Start, so launchController is still null and Start
    // sets the text instead.
    if (launchController)
    {
      if (launchController.NoAds || launchController.IAPLife)
      {
        saveText.text = "Continue for free!";
      }
    }
  }

  /// <summary>
  /// Saves the life.
  /// </summary>
  public void SaveLife()
  {
    if (m_SafeGuard)
    {
      // Fetches the controller again if it was missing.
      if (!launchController)
      {
        launchController = Locator.Get<LaunchController>();
      }

      // Death-ad analytics are counted only when neither ad-free flag is set.
      if (!launchController.IAPLife && !launchController.NoAds)
      {
        AnalyticsManager.Instance.IncrementDeathWatches();
        AnalyticsManager.Instance.SendOffDeathVideos();
      }
      
      if (m_FellDown)
      {
        player.ReturnToStart();
        m_FellDown = false;
      }

      player.ReenableCamera();
      // Heals by the missing amount, so the player ends at 100: hitPoints 30 heals 70.
      player.HealPlayer(100 - player.hitPoints);
      if (invulnerabilityShieldDuration > 0)
      {
        player.setInvencibilityTimer(invulnerabilityShieldDuration);
      }
      
      // Shows the ad and the test counters only for players with ads.
      if(launchController && !launchController.NoAds && !launchController.IAPLife)
      {
        AdCentral.ShowAd("Ad5Death");

        if (ABTest_AdCounter.instance != null)
        {
          ABTest_AdCounter.instance.IncreaseAdCounter();
          ABTest_AdCounter.instance.AdShownEvent(string.Empty, SceneManager.GetActiveScene().name, "Save me button");
        }

        if (ABTest_Level1Measurements.instance != null)
        {
          ABTest_Level1Measurements.instance.Level1AdsCount("Save me button");
        }
      }

      // The counter goes up on every revive, including the ad-free ones.
      UI.AdsCount++;
      gameObject.SetActive(false);
      Time.timeScale = 1.0f;
    }
  }

  /// <summary>
  /// The user don't want to be revived.
  /// </summary>
  public void DontSave()
  {
    if (m_SafeGuard)
    {
      Time.timeScale = 1.0f;
      UI.SetInvulnerabilityPanelStatus(false);
      KillPlayer();
      gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Kill the player and changes scenes accordingly to the player state
  /// </summary>
  void KillPlayer()
  {
    #pragma warning disable
    // Die is sent without needing a receiver.
    player.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
    // The player's bonuses decide the outcome. With none held the player goes to LevelSelect.
    // Otherwise the bonuses are cleared and the current scene reloads.
    PowerUp.NoPowerUp();

    if(PowerUp.GetNoPowerUp())
    {
      PowerUp.PlayerDied();
      SceneManagement.Load("LevelSelect");
    }
    else
    {
      PowerUp.Reset();
      SceneManagement.Load(SceneManagement.Index);
    }
  }
  
  /// <summary>
  /// Safeguard button, 1 second that the user has to check if he really wants to revive himself.
  /// </summary>
  IEnumerator SafeGuard()
  {
    float
      start = Time.realtimeSinceStartup;
    
    // Uses real time so the guard still runs out while the game is paused with Time.timeScale 0.
    while (Time.realtimeSinceStartup < start + 1f)
      yield return null;
    
    m_SafeGuard = true;
  }

  public void FallingDown()
  {
    m_FellDown = true;
  }
}
