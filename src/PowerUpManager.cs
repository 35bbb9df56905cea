/*
 * Popup that offers one power-up per day. On enable it loads PowerUp state and lets
 * PowerUp.ChoosePowerUp pick the offer, and it hides itself at once when nothing is chosen.
 * Declining stores the day in PlayerPrefs, so the next opening that day is titled as the last
 * chance. Earning shows an ad unless NoAds is set, grants the power-up, marks both day keys and
 * shows a congratulation panel. Ten seconds later a coroutine closes the popup, loading Level1
 * first when the scene index is 0.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpManager : MonoBehaviour, IPopup
{
    private LaunchController launchController;

    [SerializeField] private PowerUp.Type powerupType;
    [SerializeField] private Text title;
    [SerializeField] private Image image;
    [SerializeField] private Sprite spriteSprint;
    [SerializeField] private Sprite spriteSpecialBullet;
    [SerializeField] private Sprite spriteDoubleDamage;
    [SerializeField] private Sprite spriteBodyArmor;
    [SerializeField] private GameObject panelCongratulations;
    [SerializeField] private GameObject closeButton;
    [SerializeField] private PanelEarn panelEarn;

    /// <summary>
    /// With internet the earn and no-thanks buttons show; without it a notice and the close button
    /// appear instead. Hiding only touches the main object.
    /// </summary>
    [Serializable]
    private struct PanelEarn
    {
        [SerializeField] private GameObject main;
        [SerializeField] private GameObject buttonGameObject;
        [SerializeField] private GameObject noThanksGameObject;
        [SerializeField] private GameObject noInternetGameObject;
        public void SetActive(bool value, bool internet, GameObject closeButton)
        {
            main.SetActive(value);

            if (!value)
                return;

            buttonGameObject.SetActive(internet);
            noThanksGameObject.SetActive(internet);
            noInternetGameObject.SetActive(!internet);

            if (!internet && closeButton)
                closeButton.SetActive(true);
        }
        public void SetActive(bool value)
        {
            main.SetActive(value);
        }
    }

    void OnEnable()
    {
        BackButton.AddPopup(this);

        if (!launchController)
            launchController = Locator.Get<LaunchController>();

        PowerUp.Load();

        // Only the day of the year is stored, so the year is ignored; a missing key reads as 0,
        // which never matches a day from 1 to 366.
        if (PlayerPrefs.GetInt("LastPowerUpDay") == DateTime.Now.DayOfYear)
            title.text = "last chance";

        panelEarn.SetActive(true, InternetPing.Instance.m_InternetAvailable, closeButton);
        panelCongratulations.SetActive(false);

        // The chosen type is kept in powerupType for EarnPowerUp; none hides the popup, which also
        // unregisters it from BackButton through OnDisable.
        switch (PowerUp.ChoosePowerUp(false))
        {
            case PowerUp.Type.armor:
            image.sprite = spriteBodyArmor;
            powerupType = PowerUp.Type.armor;
            break;
            case PowerUp.Type.bullet:
            image.sprite = spriteSpecialBullet;
            powerupType = PowerUp.Type.bullet;
            break;
            case PowerUp.Type.bulletRIP:
            image.sprite = spriteDoubleDamage;
            powerupType = PowerUp.Type.bulletRIP;
            break;
            case PowerUp.Type.speed:
            image.sprite = spriteSprint;
            powerupType = PowerUp.Type.speed;
            break;
            case PowerUp.Type.none:
            powerupType = PowerUp.Type.none;
            gameObject.SetActive(false);
            break;
        }
    }

    void OnDisable()
    {
        BackButton.RemovePopup(this);
    }

    // Actions on removing this pop up
    public void RemovePopup()
    {
        // Closing through the back button counts as declining.
        NoThanks();
    }

	public void NoThanks()
	{
        // The first decline of the day stamps LastPowerUpDay, which turns the next opening into
        // the last chance; a second decline stamps LastChanceDay.
        if (PlayerPrefs.GetInt("LastPowerUpDay") != DateTime.Now.DayOfYear)
            PlayerPrefs.SetInt("LastPowerUpDay", DateTime.Now.DayOfYear);
        else if (PlayerPrefs.GetInt("LastChanceDay") != DateTime.Now.DayOfYear)
            PlayerPrefs.SetInt("LastChanceDay", DateTime.Now.DayOfYear);

        gameObject.SetActive(false);
    }

	public void EarnPowerUp()
	{
		// Show ad on button click
		if (launchController && !launchController.NoAds)
		{
			// The ad is shown only when a LaunchController was found and NoAds is off; the A/B
			// counter updates only if its instance exists.
			AdCentral.ShowAd("Ad1Launch");
            if(ABTest_AdCounter.instance != null)
            {
                ABTest_AdCounter.instance.IncreaseAdCounter();
                ABTest_AdCounter.instance.AdShownEvent(string.Empty, "Level select", "Power up button");
            }
        }

        // Sets the chosen flag to 1 and saves; with none nothing is granted, but both days are
        // still stamped.
        switch (powerupType)
        {
            case PowerUp.Type.armor: PowerUp.armor = 1; PowerUp.Save(); break;
            case PowerUp.Type.bullet: PowerUp.bullet = 1; PowerUp.Save(); break;
            case PowerUp.Type.bulletRIP: PowerUp.bulletRIP = 1; PowerUp.Save(); break;
            case PowerUp.Type.speed: PowerUp.speed = 1; PowerUp.Save(); break;
        }

        PlayerPrefs.SetInt("LastPowerUpDay", DateTime.Now.DayOfYear);
        PlayerPrefs.SetInt("LastChanceDay", DateTime.Now.DayOfYear);
        panelEarn.SetActive(false);
        panelCongratulations.SetActive(true);
        closeButton.SetActive(true);
        // Deactivating this object stops the coroutine, so closing earlier skips the scene load.
        StartCoroutine(CloseCongratulationPanel());
    }

    IEnumerator CloseCongratulationPanel()
    {
        yield return new WaitForSeconds(10);

        // After ten seconds, scene index 0 moves on to Level1 before the popup hides.
        if(SceneManagement.LevelIndex == 0)
        {
            UIManager.LoadScene("Level1");
        }

        gameObject.SetActive(false);
    }
}
