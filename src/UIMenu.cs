using UnityEngine;

#if UNITY_5_3
using UnityEngine.SceneManagement;
#endif

public class UIMenu : MonoBehaviour
{
    private UIManager UI;

    [SerializeField] private UIButton playButton;
    [SerializeField] private UIButton weaponButton;
    [SerializeField] private UIButton tutorialButton;
    [SerializeField] private GameObject trailerButton;
    [SerializeField] private GameObject trailerText;
    [SerializeField] private GameObject removeAdsButton;

    private void Awake()
    {
        Locator.Add<UIMenu>(this);
    }

    private void Start()
    {
        UI = Locator.Get<UIManager>();
    }

    private void OnEnable()
    {
        InitializeButtons();
    }

    private void OnDisable()
    {
        UnsetButtons();
    }

    private void InitializeButtons()
    {
        playButton.up += PlayButton;
        tutorialButton.up += LoadTutorial;
        weaponButton.up += LoadWeaponUpgrade;
    }

    private void UnsetButtons()
    {
        playButton.up -= PlayButton;
        tutorialButton.up -= LoadTutorial;
        weaponButton.up -= LoadWeaponUpgrade;
    }

    public void RestorePurchases()
    {
    }

    public void BuyNoAdsBtn()
    {
    }

    public void MoreGamesButton()
    {
        AdCentral.ShowAd("Ad3MoreGame");
        //AdTracker_ABTesting
        if (ABTest_AdCounter.instance != null)
        {
            ABTest_AdCounter.instance.IncreaseAdCounter();
            ABTest_AdCounter.instance.AdShownEvent("", "Main menu", "More games button");
        }
    }

    public void PlayButton()
    {
        PowerUp.WaitedForPlay();
        PlayerPrefs.SetInt("ComesFromMenu", 0);
        SceneManagement.Load("LevelSelect");
    }

    public void TrailerButton()
    {
        //Show game play Video to Users
        AdCentral.ShowAd("Ad4Trailers");
        //AdTracker_ABTesting
        if (ABTest_AdCounter.instance != null)
        {
            ABTest_AdCounter.instance.IncreaseAdCounter();
            ABTest_AdCounter.instance.AdShownEvent("", "Main menu", "Game Trailers button");
        }
    }

    public void CreditButton()
    {
        SceneManagement.Load("Credits");
    }

    public void LoadTutorial()
    {
        UIManager.LoadScene("Tutorial");
        gameObject.SetActive(false);
        UI.GamePlay.gameObject.SetActive(true);
    }

    public void LoadWeaponUpgrade()
    {
        UIManager.LoadScene("WeaponUpgrade", InternalLoadWeaponUpgrade);
    }

    void InternalLoadWeaponUpgrade()
    {
        gameObject.SetActive(false);
        UI.gameObject.SetActive(false);
    }

    void CreatePrefsForLevelSelect()
    {
        if(!PlayerPrefs.HasKey("ComesFromMenu"))
        {
            PlayerPrefs.SetInt("ComesFromMenu", 0);
        }

        if(PlayerPrefs.HasKey("LevelToZoom"))
        {
            PlayerPrefs.SetInt("LevelToZoom", 1);
        }
    }
}
