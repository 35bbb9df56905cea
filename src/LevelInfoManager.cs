/*
 * Fills the mission panel for one level: its name, the enemy count, the time limit for the
 * permanent-weapon reward and a locked or unlocked weapon image. These come from TimeManager and
 * PlayerWeaponSettings arrays at index level minus one. SetInfo stores the level first because
 * SetPermanentWeaponImage and HideWhenLocked index by that field. When no TimeManager instance
 * exists, it only logs and leaves the panel unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoManager : MonoBehaviour
{
    [SerializeField]
    private PlayerWeaponSettings playerWeaponSettings;

    [SerializeField]
    private Text levelNameTxt;

    [SerializeField]
    private Text missionDescriptionTxt;

    [SerializeField]
    private string[] levelsNameList;

    [Header("Permanent weapon")]
    [SerializeField]
    private Text permanentWeaponTxt;

    [SerializeField]
    private Image permanentWeaponImg;

    [SerializeField]
    private Sprite[] lockedWeaponsSprites;

    [SerializeField]
    private Sprite[] unlockedWeaponsSprites;

    [Header("Difficulty and next button parents")]
    [SerializeField]
    private GameObject difficulty;

    [SerializeField]
    private GameObject nextBtn;

    /// <summary>
    /// One-based level, 1 to 6 in the callers; every array lookup subtracts one.
    /// </summary>
    private int level;

    public void SetInfo(int level, bool isLocked)
    {
        if(TimeManager.Instance)
        {
            this.level = level;

            levelNameTxt.text = levelsNameList[level - 1];
            missionDescriptionTxt.text = "Defeat " + TimeManager.Instance.m_EnemiesInLevel[level - 1] + " enemies";

            int _sec = TimeManager.Instance.m_SecondsToBeat[level - 1];
            string zeroSec;

            // Seconds are padded to two digits, so 2 minutes and 5 seconds reads as 2:05.
            if(_sec == 0)
            { zeroSec = "00";  }
            else
            { zeroSec = TimeManager.Instance.m_SecondsToBeat[level - 1].ToString("00"); }

            permanentWeaponTxt.text = "Finish the mission within " + TimeManager.Instance.m_MinutesToBeat[level - 1] + ":" + zeroSec + " minutes and get this permanent weapon.";
            SetPermanentWeaponImage();

            HideWhenLocked(isLocked);
        }
        else
        {
            Debug.LogFormat("<Color=blue>You need to run from menu level</Color>");
        }
    }

    private void SetPermanentWeaponImage()
    {
        WeaponID weaponID = playerWeaponSettings.Unlockables[level - 1];

        if(Data.WeaponUnlocked(weaponID))
        {
            permanentWeaponImg.sprite = unlockedWeaponsSprites[level - 1];
        }
        else
        {
            permanentWeaponImg.sprite = lockedWeaponsSprites[level - 1];
        }        
    }

    private void HideWhenLocked(bool isLocked)
    {
        if(isLocked)
        {
            difficulty.SetActive(false);
            nextBtn.SetActive(false);

            // Replaces the name that SetInfo just wrote, giving "Name - Locked", and the
            // difficulty and next-button parents are hidden.
            levelNameTxt.text = levelsNameList[level - 1] + " - " + "Locked";
        }
        else
        {
            difficulty.SetActive(true);
            nextBtn.SetActive(true);
        }        
    }
}
