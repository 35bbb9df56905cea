/*
 * Holds data for six levels: target times, enemy counts, and the IDs of weapons that can be
 * unlocked. The first instance is exposed as a static. CompletedInTime checks the time stored in
 * m_MinutesToTest and m_SecondsToTest against the target for m_LevelIndex. Which weapons were won
 * is loaded from the PlayerPrefs keys "WeaponWon0" to "WeaponWon5".
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
  private static TimeManager instance;
  public WeaponID[] unlockableWeapon;
  public int[] m_MinutesToBeat = new int[6];
  public int[] m_SecondsToBeat = new int[6];
  public int[] m_WeaponsWon;
  public int m_MinutesToTest;
  public int m_SecondsToTest;

  public int[] m_EnemiesInLevel = new int[6];
  public int m_LevelIndex;

  public static TimeManager Instance { get { return instance; } }

  void Awake()
  {
    // Only the first instance is registered, but every instance still sets up its own arrays.
    if (instance == null)
    {
      instance = this;
    }

    // Awake replaces these two arrays, so any inspector values for them are lost; the time and
    // enemy arrays are kept.
    unlockableWeapon = new WeaponID[6];
    m_WeaponsWon = new int[6];

    SetWeaponsWon();
  }

  public void SetMinutes(int index, int value)
  {
    m_MinutesToBeat[index] = value;
  }

  public void SetSeconds(int index, int value)
  {
    m_SecondsToBeat[index] = value;
  }

  public void SetWeaponWonID(int index, WeaponID id)
  {
    unlockableWeapon[index] = id;
  }

  public void SetEnemies(int index, int value)
  {
    m_EnemiesInLevel[index] = value;
  }

  public void SetWeaponsWon()
  {
    for(int i = 0; i < 6; ++i)
    {
      // A level with no saved key counts as 0.
      if(PlayerPrefs.HasKey( "WeaponWon" + i.ToString()))
      {
        m_WeaponsWon[i] = PlayerPrefs.GetInt("WeaponWon" + i.ToString());
      }
      else
      {
        m_WeaponsWon[i] = 0;
      }
    }
  } 

  public bool CompletedInTime()
  {
    // The tutorial never counts as completed in time.
    if (SceneManagement.IsTutorial)
      return false;

    // Test mins
    if (m_MinutesToBeat[m_LevelIndex] > m_MinutesToTest)
      return true;

    // Test secs
    if (m_MinutesToBeat[m_LevelIndex] == m_MinutesToTest && m_SecondsToBeat[m_LevelIndex] > m_SecondsToTest)
      return true;

    return false;
  }

  public static string FormatTimeRequire(int level)
  {

    string min = Instance.m_MinutesToBeat[level].ToString();

    int scnd = Instance.m_SecondsToBeat[level];

    // Pads one-digit seconds, so 3 minutes 5 seconds prints "3:05".
    string sec = string.Format(scnd > 9 ? "{0}" : "0{0}", scnd);

    return string.Format("{0}:{1}", min, sec);

  }

  public static int Enemies(int level)
  {
    return Instance.m_EnemiesInLevel[level];
  }
}
