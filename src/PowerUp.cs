/*
 * Keeps four start bonuses as 0/1 flags, saves them in PlayerPrefs, and picks one by weighted
 * random draw to offer once a day through immediate-mode GUI buttons. OfferStartPowerUp must run
 * inside OnGUI, because it calls GUI.Button, and it is called again each pass until it returns
 * true. Static fields carry the offer between passes: powerUpChosen, buttonPressed and
 * congratsStartTime. The offer moves from drawing a type, to the buttons, to a ten-second
 * congratulation wait, and then grants and saves the bonus. Stats reads bullet and bulletRIP to
 * scale damage, and a death calls NoPowerUp and then Reset or PlayerDied.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class PowerUp 
{
  
  public static int
    bullet,
    bulletRIP,
    armor,
    speed;
  
  public static bool
    buttonPressed;

  private static bool 
    powerUpChosen,
    m_PlayerDied,
    m_NoPowerUp,
    m_WaitedForPlay;

  private static float
    congratsStartTime;

  public static Type powerUpOffered;

  public enum Type { bullet, bulletRIP, armor, speed, none };
  public static float speedIncreasePercentage = 0.25f;

  /// <summary>
  /// Load the bonuses from the PlayerPrefs file
  /// </summary>
  public static void Load()
  {
    // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run no bonus is held.
    bullet = PlayerPrefs.GetInt("bulletBonus");
    bulletRIP = PlayerPrefs.GetInt("bulletRIPBonus");
    armor = PlayerPrefs.GetInt("armorBonus");
    speed = PlayerPrefs.GetInt("speedBonus");

    PlayerPrefs.Save();
  }

  /// <summary>
  /// Save the bonuses into the PlayerPrefs file
  /// </summary>
  public static void Save()
  {
    PlayerPrefs.SetInt("bulletBonus", bullet);
    PlayerPrefs.SetInt("bulletRIPBonus", bulletRIP);
    PlayerPrefs.SetInt("armorBonus", armor);
    PlayerPrefs.SetInt("speedBonus", speed);

    PlayerPrefs.Save();
  }

  /// <summary>
  /// Chooses randomly a power up to offer.
  /// </summary>
  /// <returns>The selected power up type.</returns>
  public static Type ChoosePowerUp(bool noneIsOption)
  {
    // When all four flags are 1 their sum is 4 and nothing is left to offer; a type is also
    // withheld when both daily stamps equal today's day of year.
    if (bullet + bulletRIP + armor + speed == 4 || 
        (PlayerPrefs.GetInt("LastPowerUpDay") == System.DateTime.Now.DayOfYear && PlayerPrefs.GetInt("LastChanceDay") == System.DateTime.Now.DayOfYear))
      return Type.none;
    
    // The 0.01 start leaves a thin band above the last cumulative weight that falls through to
    // none. With bullet held the total is 0.01 + 10 + 20 + 20 = 50.01, and a draw in [50, 50.01)
    // returns none.
    float totalSum = 0.01f;

    if (bullet != 1)
      totalSum += Probability.bullet;
    if (bulletRIP != 1)
      totalSum += Probability.bulletRIP;
    if (armor != 1)
      totalSum += Probability.armor;
    if (speed != 1)
      totalSum += Probability.speed;

    if (noneIsOption)
    {
      // The none weight is scaled by the share of weight still available. With nothing held, 70.01
      // / 70.001 * 30 ≈ 30. With bullet held, 50.01 / 70.001 * 30 ≈ 21.4, so none keeps about the
      // same share of the total.
      totalSum += (totalSum / (Probability.bullet + Probability.bulletRIP + Probability.armor + Probability.speed + 0.001f)) * Probability.none;
    }

    // Walks the same types in the same order as the sum above, so each type owns its own slice of
    // [0, totalSum).
    float random = Random.Range(0f, totalSum);
    float currentSum = 0f;

    if (bullet != 1)
    {
      currentSum += Probability.bullet;
      if (random < currentSum)
        return Type.bullet;
    }

    if (bulletRIP != 1)
    {
      currentSum += Probability.bulletRIP;
      if (random < currentSum)
        return Type.bulletRIP;
    }

    if (armor != 1)
    {
      currentSum += Probability.armor;
      if (random < currentSum)
        return Type.armor;
    }

    if (speed != 1)
    {
      currentSum += Probability.speed;
      if (random < currentSum)
        return Type.speed;
    }

    // Reached when the draw lands in the none share or in the 0.01 band.
    return Type.none;
  }

  /// <summary>
  /// Offers a start power up. Returns true when the offer is over.
  /// </summary>
  public static bool OfferStartPowerUp()
  {
    Load();
    
    // Also needs WaitedForPlay to have been called. If any of these checks fails, the method
    // returns true at once and nothing is shown.
    if(bullet + armor + speed + bulletRIP < 4 && PlayerPrefs.GetInt("NoStartPowerUp") != 1)
    {
      if(PlayerPrefs.GetInt("LastPowerUpDay") != System.DateTime.Now.DayOfYear && m_WaitedForPlay)
      {
        // Draws only once per offer, so repeated GUI passes keep the same choice.
        if (!powerUpChosen)
        {
          powerUpOffered = ChoosePowerUp(false);
          powerUpChosen = true;
        }
        
        // GUI switch
        if (powerUpOffered == Type.none)
        {
          // With nothing to give, the method skips the buttons and goes straight to the ten-second
          // wait, which grants nothing but still stamps today.
          buttonPressed = true;
        }
        else if (!buttonPressed)
        {
          // The button is a quarter as tall as it is wide, and both sizes come from the screen
          // width and height.
          if (GUI.Button(new Rect (Screen.width * 0.14f + Screen.height * 0.45f, Screen.height * 0.55f, Screen.width * 0.72f - Screen.height * 0.45f, (Screen.width * 0.72f - Screen.height * 0.45f) / 4f), "JUST TO COMPILE"))
          {
            LaunchController launchScript = Locator.Get<LaunchController>();
            AnalyticsManager.Instance.IncrementPowerUpWatches();
            AnalyticsManager.Instance.SendOffPowerUpVideos();
            buttonPressed = true;
            
            if (launchScript && !launchScript.NoAds)
            {

              AdCentral.ShowAd("Ad1Launch");
            }
            
            // Returns false so the next pass enters the congratulation wait; buttonPressed is
            // already true.
            return false;
          }
          
          if (GUI.Button(new Rect (Screen.width * 0.4f + Screen.height * 0.225f, Screen.height * 0.775f, Screen.width * 0.2f, Screen.height * 0.1f), "No Thanks"))
          {
            // Declining stamps today, so no offer appears again today and no bonus is granted.
            PlayerPrefs.SetInt("LastPowerUpDay", System.DateTime.Now.DayOfYear);
            return true;
          }

          return false;
        }
        
        // A zero value means the wait has not started yet, so the first pass records the start
        // time.
        if (congratsStartTime == 0f)
        {
          congratsStartTime = Time.timeSinceLevelLoad;
        }
        
        // After ten seconds the offer flags and the start time are cleared so the next offer draws
        // and waits again, and only the offered type is set to 1.
        if (Time.timeSinceLevelLoad > congratsStartTime + 10f)
        {
          powerUpChosen = false;
          buttonPressed = false;
          congratsStartTime = 0f;

          // Set the power up
          if (powerUpOffered == Type.bullet)
            bullet = 1;
          if (powerUpOffered == Type.bulletRIP)
            bulletRIP = 1;
          if (powerUpOffered == Type.armor)
            armor = 1;
          if (powerUpOffered == Type.speed)
            speed = 1;

          // Save
          PlayerPrefs.SetInt("LastPowerUpDay", System.DateTime.Now.DayOfYear);
          Save();
          return true;
        }
        
        return false;
      }
    }

    // Returns true when there is nothing to offer today.
    return true;
  }

  /// <summary>
  /// Reset this instance.
  /// </summary>
  public static void Reset()
  {
    // Clears all bonuses and writes the cleared values to PlayerPrefs at once.
    bullet = 0;
    bulletRIP = 0;
    armor = 0;
    speed = 0;
    
    Save();
  }

  public static void NoPowerUp()
  {
    // m_NoPowerUp becomes true only when no bonus flag is set.
    if(bullet + bulletRIP + armor + speed >= 1)
    {
      m_NoPowerUp = false;
    }
    else
    {
      m_NoPowerUp = true;
    }
  }

  public static void WaitedForPlay()
  {
    m_WaitedForPlay = true;
  }

  public static bool GetNoPowerUp()
  {
    return m_NoPowerUp;
  }


  public static void PlayerDied()
  {
    m_PlayerDied = true;
  }

  public static class Probability
  {
    /// <summary>
    /// The weights add up to 100, so each reads as a percentage when nothing is held.
    /// </summary>
    public static float
      bullet = 20f,
      bulletRIP = 10f,
      armor = 20f,
      speed = 20f,
      none = 30f;
  }
}
