using UnityEngine;
using System.Collections;
using CnControls;

public class UIRemoveAdsGameplay : MonoBehaviour ,IPopup
{
    private int closeSeconds;
    private int deaths;
    private UIManager UI;
    private TouchController touchController;
    private bool m_SafeGuard;
    private LaunchController launchController;

    [SerializeField] private GameObject freeLife;
    [SerializeField] private GameObject freeLifeAmmo;
    [SerializeField] private GameObject freeAll;
    [SerializeField] private UIButton watchVideo;
    [SerializeField] private GameObject noInternetGameObject;
    [SerializeField] private SaveLifeScript saveLife;

    //This is a special UI for the menus to get IAPs offers
    //it is activated when the button is pressed
    [SerializeField] private bool isMenuPanel;

    public bool IsMenuPanel
    {
        get { return isMenuPanel; }
    }

    private void Awake()
    {
        launchController = Locator.Get<LaunchController>();
        UI = Locator.Get<UIManager>();
    }

    private void OnEnable()
    {
        InitializeButtons();
        m_SafeGuard = false;
        StartCoroutine(SafeGuard());
        InternetAvailable();
        Open();

        //close all Gameplay UI and Buttons using Timescale
        if (!isMenuPanel)
        {
            Time.timeScale = 0f;
        }
    }
    
    private void OnDisable()
    {
        UnsetButtons();

        if(touchController)
        {
            touchController.gameObject.SetActive(true);
        }
        UI.AdsCount = 0;
    }

    void Start(){
        //Finds TouchController
        touchController = FindObjectOfType<TouchController>();
    }

    void Update(){

        if(Input.GetKeyUp(KeyCode.Escape))
        {
            gameObject.SetActive(false);
        }
    }

    public void RemovePopup()
    {
        ClosePopup();
    }

    private void InitializeButtons()
    {
        if (!isMenuPanel)
        {
            watchVideo.down += WatchVideo;
        }
    }

    private void UnsetButtons()
    {
        if (!isMenuPanel)
        {
            watchVideo.down -= WatchVideo;
        }
    }

    //Close the gameplay panel for live
    public void ClosePopup(){
        if(!isMenuPanel)
        {
            saveLife.DontSave();
        }

        gameObject.SetActive(false);
    }

    //Check to see if there is an internet connection
    //If there was internet connection it will remove panels that would be useless for user
    public void InternetAvailable(){
        bool webOn = InternetPing.Instance.m_InternetAvailable;

        if(webOn){
            if(!launchController.IAPLife){
                freeLife.SetActive(true);
            } else {
                freeLife.SetActive(false);
            }
    
            if(!launchController.IAPAmmo){
                freeLifeAmmo.SetActive(true);
            } else {
                freeLifeAmmo.SetActive(false);
            }
    
            if(!launchController.IAPWeapons){
                freeAll.SetActive(true);
            } else {
                freeAll.SetActive(false);
            }
            noInternetGameObject.SetActive(false);
        } else {
            freeLife.SetActive(false);
            freeLifeAmmo.SetActive(false);
            freeAll.SetActive(false);
            //Internet connection not working need other options
            noInternetGameObject.SetActive(true);
        }
    }
	//Game Panel Popup opened
	public void Open()
    {
        //stop buttons from working
        if(touchController)
        {
            touchController.gameObject.SetActive(false);
        }

        deaths = PlayerPrefs.GetInt("Deaths");
        deaths += 1; //increase deaths and comment on total attempts
        DynamicDifficultyManager.Instance.IncrementDeath();
        PlayerPrefs.SetInt("Deaths", deaths);
        PlayerPrefs.Save();
    }
    
    //Giving players 1 second in the game to move before announce we've been pause!
    private IEnumerator SafeGuard()
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + 1)
        {
            yield return null;
        }
    }
    
    //WatchVideo
    //Start ad for Live recovery 
    public void WatchVideo()
    {
        saveLife.SaveLife();
        gameObject.SetActive(false);
    }
}
