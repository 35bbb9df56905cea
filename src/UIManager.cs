using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

#if UNITY_5_3
using UnityEngine.SceneManagement;
#endif

using CnControls;
using UnityEngine.Events;

public class UIManager : MonoBehaviour {
    private static UIManager instance;
    private LaunchController launchController;

    //Canvas to see in game, menu, paused state and UpgradePower screen
    public GameObject m_GamePlayCanvas;
    public GameObject m_MenuCanvas;
    public GameObject m_PowerUpCanvas;
    public GameObject rateUsGameObject;
    public GameObject m_LevelCompleteCanvas;

    public UISaveMe saveMe;
    public SaveLifeScript m_SaveLifeButton;
    public EarnAmmoScript m_EarnAmmoButton;

    //Player HEALtH BAR and text
    public Slider m_HealthBar;

    //Player Ammo bar and text
    public Slider m_AmmoBar;

    // Stamina bar to show progress
    public Slider m_StaminaBar;

    //Joystick for movement and game buttons
    public GameObject m_GamePlayButtons;

    //Player MOVEMENT AND CAMERA
    public UIMovementTouch m_CameraMovement;
    public Slider m_MovementSlider;
    public Slider m_CameraSlider;

    //Slider and text for flavor text loading screen
    public Slider m_TipSlider;
    public Text m_LoadingText;

    // reference to the CubeUIManager that we had to move from gameplaycanvas
    public CubePickupUI m_CubeUIManager;

    [SerializeField] private UIGamePlay gameplay;
    [SerializeField] private UILoading loader;
    [SerializeField] private RateUsManager rateUs;
    [SerializeField] private UIDifficultySelection difficultySelection;

    public UIRemoveAdsGameplay removeAds;
    [SerializeField] private int adsCount;

    public GameObject invulnerabilityPanel;
    private Text invulnerabilityCountText;

    public UIGamePlay GamePlay
    {
        get { return gameplay; }
    }

    public UILoading Loader
    {
        get { return loader; }
    }

    public RateUsManager RateUs
    {
        get { return rateUs; }
    }

    public UIDifficultySelection DifficultySelection
    {
        get { return difficultySelection; }
    }

    public int AdsCount
    {
        get { return adsCount; }
        set { adsCount = value; }
    }

    void Awake()
    {
        //Check if instance already exits
        if (instance != null)
        {
            //If instance already exits and it's not this that means there can only be one
            DestroyImmediate(gameObject);
        } else 
        {
            Locator.Add<UIGamePlay>(gameplay);
            Locator.Add<UIManager>(this);
            instance = this;
            DontDestroyOnLoad(this);
            if (gameplay && gameplay.joystick)
            {
                gameplay.joystick.CreateVirtualAxes();
            }
        }

        if (PlayerPrefs.GetInt("FirstTime") != 1)
        {
            //This is to set default setting to move faster and default camera movement
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("Movement", 10);
            PlayerPrefs.SetInt("Camera", 10);
            m_CameraSlider.value = 10;
            m_MovementSlider.value = 10;
        }

        if (invulnerabilityPanel != null)
        {
            invulnerabilityCountText = invulnerabilityPanel.GetComponentInChildren<Text>();
            invulnerabilityPanel.SetActive(false);
        }
    }

    public void RestoreDefaults()
    {
        //This is to set default setting to move faster and default camera movement
        m_CameraSlider.value = 10;
        m_MovementSlider.value = 10;
    }

    void InitSensitivity()
    {
        m_MovementSlider.value = PlayerPrefs.GetInt("Movement");
        m_CameraSlider.value = PlayerPrefs.GetInt("Camera");
    }

    void OnLevelWasLoaded(int level)
    {
        if (!launchController)
        {
            launchController = Locator.Get<LaunchController>();
        }

        //-------- START Activate and deactivate canvas manager and touch control as needed
        for (int i = 0; launchController != null && i < launchController.levelCount; ++i)
        {
            if (SceneManagement.Name == "Level" + (i + 1))
            {
                m_PowerUpCanvas.SetActive(false);
                m_GamePlayCanvas.SetActive(true);
                gameplay.joystick.enabled = true;

                if (gameplay.tapIcon.gameObject.activeSelf)
                {
                    gameplay.tapLabel.gameObject.SetActive(false);
                    gameplay.tapIcon.gameObject.SetActive(false);
                    gameplay.crosshairs.gameObject.SetActive(true);
                }

                invulnerabilityPanel.SetActive(false);
            }
        }

        if (SceneManagement.Name == "LevelSelect")
        {
            m_MenuCanvas.SetActive(false);
            m_GamePlayCanvas.SetActive(false);

            if (loader.gameObject.activeSelf)
            {
                loader.AddOnClose(OpenPowerUpScreen);
                return;
            }

            OpenPowerUpScreen();
        }

        if (SceneManagement.Name == "Menu")
        {
            m_MenuCanvas.SetActive(true);
            m_GamePlayCanvas.SetActive(false);
            m_PowerUpCanvas.SetActive(false);
        }
    }

    void OpenPowerUpScreen()
    {
        m_PowerUpCanvas.SetActive(true);
        m_PowerUpCanvas.transform.GetChild(0).gameObject.SetActive(true);
    }

    //All information for the canvas in gameplay to update info
    void CameraChange()
    {
        PlayerPrefs.SetInt("Camera", (int)m_CameraSlider.value);
    }

    void MovementChange()
    {
        PlayerPrefs.SetInt("Movement", (int)m_MovementSlider.value);
    }

    public void SetStamina(float current, float max)
    {
        m_StaminaBar.value = current / max;
    }

    public void SetAmmo(float current, float clipMax)
    {
        m_AmmoBar.value = current / clipMax;
    }

    //Getting Health percentage on the Primary light gun
    public void SetHealth(float current, float healthMax)
    {
        if (current > healthMax)
        {
            m_HealthBar.value = 1;
        } else {
            m_HealthBar.value = current / healthMax;
        }
    }

    public void SetInvulnerabilityPanelStatus(bool invulnerabilityShield)
    {
        if (invulnerabilityShield)
        {
            invulnerabilityPanel.SetActive(false);
            invulnerabilityPanel.SetActive(true);
        } else {
            invulnerabilityPanel.GetComponent<Animator>().SetTrigger("CloseShieldTrigger");
        }
    }

    public void UpdateInvulnerabilityShieldText(string text)
    {
        invulnerabilityCountText.text = text;
    }

    public void DisableInvulnerabilityPanelEvent()
    {
        invulnerabilityPanel.SetActive(false);
    }

    //Used to perform the SetMovement() method on Player
    public float GetMovementSensitivity()
    {
        return m_MovementSlider.value * .1f;
    }

    //Used to perform the SetCameraSensitivity() method on Player
    public float GetCameraSensitivity()
    {
        return m_CameraSlider.value * .1f;
    }

    public static void LoadScene(string name)
    {
        if (instance && instance.loader)
        {
            instance.loader.LoadAsync(name);
            return;
        }

        SceneManagement.LoadAsync(name);
    }

    public static void LoadScene(string name, UnityAction call)
    {
        if (instance && instance.loader)
        {
            instance.loader.LoadAsync(name, call);
            return;
        }

        SceneManagement.LoadAsync(name);
    }

    private IEnumerator OpenPowerupOnLevelLoaded()
    {
        while (loader.gameObject.activeSelf)
        {
            yield return null;
        }
    }
}
