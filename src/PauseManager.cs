/*
 * Pause popup. On enable it registers with BackButton, copies the timer and enemy text, and shows
 * the mission limit and reward for the current level. It also picks a random promoted game and
 * builds a three-slot carousel of the player's unlocked weapons. The left and right buttons rotate
 * the centre slot with wrap-around, and the side slots come from IndexUtility.Add and Remove.
 * Closing through ClosePauseCanvas, ReturnToMenu or the back button sets bClosing, so OnDisable
 * restores normal time and equips the centre weapon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PauseManager : MonoBehaviour, IPopup
{
	public Text m_TimeText;
	public Text m_EnemyText;
	public Text m_MissionText;
	public Text m_WeaponName;
	public Image m_MissionRewardImage;
    public Text m_OtherGameNameField;
	public Image m_OtherGameSpriteField;
	public GameObject[] m_LevelSelectObjs;
	public OtherGamesButtonObj[] m_OtherGames;
	public WeaponSelectionObj LeftWeapon;
	public WeaponSelectionObj MidWeapon;
	public WeaponSelectionObj RightWeapon;
	
	private bool opened;
	private bool bClosing;
	private int m_OtherGameIndex;
	/// <summary>
	/// -1 marks a carousel slot that holds no weapon.
	/// </summary>
	private int indexLeft = -1, indexRight = -1, indexCenter = -1;
	private PlayerWeapons playerWeapons;
	private List<Weapon> weapons = new List<Weapon>();

	[SerializeField, HideInInspector]
	private UIWeaponReward weaponReward;

	//==================================================================================================
	// Runtime
	void OnEnable()
	{
        BackButton.AddPopup(this);

		m_WeaponName.text = string.Empty;
		bClosing = false;

        m_TimeText.text = UIInformationManager.Instance.m_TimerText.text;
        m_EnemyText.text = UIInformationManager.Instance.m_EnemyText.text;

        // Write the mission info to the screen
		SetRewardedWeaponImage();

		// others' games pool
		m_OtherGameIndex = Random.Range(0, m_OtherGames.Length);
		m_OtherGameNameField.text = m_OtherGames[m_OtherGameIndex].GameName;
		m_OtherGameSpriteField.sprite = m_OtherGames[m_OtherGameIndex].GameImage;


		// Found once and kept for later openings.
		if (!playerWeapons)
		{
			playerWeapons = FindObjectOfType<PlayerWeapons>();
		}

		// Clearing first leaves slots blank and indexes at -1 when fewer weapons are found.
		WeaponClean();

		// Set before FindWeapons so FindEquippedWeapon starts from the weapon currently held.
		opened = true;

		FindWeapons();

		if (indexCenter != -1)
		{
			// The name comes straight from the GameObject here; the Knife-to-Machete rename only
			// happens in SetAllWeapons.
			m_WeaponName.text = weapons[indexCenter].gameObject.name;
		}
	}

	//------------------------------------------------------------------------------------------------
	void OnDisable()
	{
        BackButton.RemovePopup(this);

		// Only ClosePauseCanvas, ReturnToMenu and RemovePopup set bClosing; any other disable,
		// such as from RestartLevel, skips resuming time and changing weapons.
		if (!bClosing)
		{
			opened = false;
			return;
		}


        if (Time.timeScale == 0)
            Time.timeScale = 1f;

		if (indexCenter == -1)
			return;

		// The weapon left in the centre slot becomes the equipped one, and SelectWeapon runs only
		// when it differs from the current one.
		WeaponID midWeaponID = weapons[indexCenter].id;
		if (playerWeapons.currentWeaponID != midWeaponID)
		{
			playerWeapons.SelectWeapon(midWeaponID);
		}

		opened = false;
	}

    //------------------------------------------------------------------------------------------------
    public void RemovePopup()
    {
		ClosePauseCanvas();
    }

	//------------------------------------------------------------------------------------------------
	void FindWeapons()
	{
		// Rebuilt on every opening from the player's unlocked weapons in the player's own order,
		// skipping empty slots and WeaponID.None.
		weapons.Clear();

		Weapon w = null;
		for (int i = 0; i < playerWeapons.Count; i++)
		{
			w = playerWeapons[i];
			if (!w || w.id == WeaponID.None)
				continue;

			if (w.unlocked)
			{
				weapons.Add(w);
			}
		}

		FindMiddleWeapon();
	}

	//------------------------------------------------------------------------------------------------
	void FindMiddleWeapon()
	{
	 	if (weapons.Count == 0)
			return;

		Weapon tempWeapon = null;

		tempWeapon = playerWeapons.activeWeapon;
		indexCenter = weapons.IndexOf(tempWeapon);


		FindEquippedWeapon(tempWeapon);

		// With a single weapon only the centre slot is filled, and the side slots stay cleared.
		if (weapons.Count <= 1)
			return;

		FindLeftWeapon();
		FindRightWeapon();
	}

	//------------------------------------------------------------------------------------------------
	void FindEquippedWeapon(Weapon active)
	{
		// If the held weapon is not in the list, for example because it is locked, the centre
		// falls back to the last unlocked weapon.
		if (opened)
		{
			indexCenter = weapons.IndexOf(active);
			if (indexCenter == -1)
			{
				indexCenter = weapons.Last();
				active = weapons[indexCenter];
			}
		}
		else
		{
			indexCenter = weapons.Last();
			active = weapons[indexCenter];
		}


		// Front Weapon
		MidWeapon.WeaponImg.sprite = active.mySprite;
		MidWeapon.WeaponAmmo.text = string.Format("{0}/{1}", active.bulletsLeft, active.ammo);
		// Assigning the sprite to enabled uses UnityEngine.Object's bool conversion, so the image
		// is hidden when there is no sprite.
		MidWeapon.WeaponImg.enabled = MidWeapon.WeaponImg.sprite;
	
	}

	//------------------------------------------------------------------------------------------------
	void FindRightWeapon()
	{
		// Wraps to the start: with three weapons and centre 2, the right slot shows weapon 0.
		indexRight = IndexUtility.Add(indexCenter, weapons);

		
		Weapon rightWeapon = weapons[indexRight];
		RightWeapon.WeaponImg.sprite = rightWeapon.mySprite;
		RightWeapon.WeaponAmmo.text = string.Format("{0}/{1}",rightWeapon.bulletsLeft, rightWeapon.ammo);
		RightWeapon.WeaponImg.enabled = RightWeapon.WeaponImg.sprite;
	}

	//------------------------------------------------------------------------------------------------
	void FindLeftWeapon()
	{
		// Wraps to the end: centre 0 of three puts weapon 2 on the left; with two weapons both
		// sides show the other one.
		indexLeft = IndexUtility.Remove(indexCenter, weapons);

		Weapon leftWeapon = weapons[indexLeft];
		LeftWeapon.WeaponImg.sprite = leftWeapon.mySprite;
		LeftWeapon.WeaponAmmo.text = string.Format("{0}/{1}",leftWeapon.bulletsLeft, leftWeapon.ammo);
		LeftWeapon.WeaponImg.enabled = LeftWeapon.WeaponImg.sprite;
	}

	//------------------------------------------------------------------------------------------------
	void WeaponClean()
	{
		LeftWeapon.WeaponAmmo.text = MidWeapon.WeaponAmmo.text = RightWeapon.WeaponAmmo.text = string.Empty;
		LeftWeapon.WeaponImg.enabled = MidWeapon.WeaponImg.enabled = RightWeapon.WeaponImg.enabled = false;
		indexCenter = indexRight = indexLeft = -1;
	}

	//------------------------------------------------------------------------------------------------
	public void LeftWeaponButton()
	{
		if (weapons.Count <= 1)
			return;

		// Rotation wraps around, so repeated presses cycle through every unlocked weapon.
		indexCenter--;
		if (indexCenter < 0)
			indexCenter = weapons.Count - 1;

		SetAllWeapons();
	}

	//------------------------------------------------------------------------------------------------
	public void RightWeaponButton()
	{
		if (weapons.Count <= 1)
			return;

		indexCenter++;
		if (indexCenter >= weapons.Count)
			indexCenter = 0;

		SetAllWeapons();
	}

	//------------------------------------------------------------------------------------------------
	void SetAllWeapons()
	{
		MidWeapon.WeaponImg.sprite = weapons[indexCenter].mySprite; 
		MidWeapon.WeaponAmmo.text = weapons[indexCenter].bulletsLeft.ToString() + "/" + weapons[indexCenter].ammo.ToString();
		if (MidWeapon.WeaponImg.sprite == null)
		{
			MidWeapon.WeaponImg.enabled = false;
		}
		else
		{
			MidWeapon.WeaponImg.enabled = true;
		}



		FindLeftWeapon();
		FindRightWeapon();

		m_WeaponName.text = weapons[indexCenter].gameObject.name;
		if (m_WeaponName.text == "Knife")
		{
			m_WeaponName.text = "Machete";
		}
	}

	//------------------------------------------------------------------------------------------------
	public void RestartLevel()
	{
		// The popup is hidden without setting bClosing, so the reload happens without restoring
		// the time scale or weapon here.
		gameObject.SetActive(false);
		UIManager.LoadScene(SceneManagement.Name);
	}
	
	//------------------------------------------------------------------------------------------------
	public void ClosePauseCanvas()
	{
		bClosing = true;
		gameObject.SetActive(false);
	}

	public void ReturnToMenu()
	{
		SceneManagement.Load("Menu");
		bClosing = true;
		gameObject.SetActive(false);
	}

	//------------------------------------------------------------------------------------------------
	// Open the other games link from the browser
	public void OpenOtherGameLink()
	{
		// Tracking data
		Analytics.CustomEvent("ClickOtherGame",new Dictionary<string, object>());

		// The analytics event is sent first, then the link opens for the game shown when the popup
		// opened.
		Application.OpenURL(m_OtherGames[m_OtherGameIndex].GameLink);
	}

	//------------------------------------------------------------------------------------------------
	private void SetRewardedWeaponImage()
	{
		// Example: LevelIndex 3 gives 2, which is used for both the time limit text and the reward
		// sprite.
		int currentSceneIndex = SceneManagement.LevelIndex - 1; // To get the no. of the level, not scene
		string timeString = TimeManager.FormatTimeRequire(currentSceneIndex);
		string missionString = string.Format("Finish mission within {0} to win", timeString);
		
		m_MissionText.text = missionString;
		m_MissionRewardImage.sprite = weaponReward.GetSprite(currentSceneIndex);

	}
}
