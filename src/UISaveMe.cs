/*
 * Drives the save-me popup shown after a death. Enabling it registers it with BackButton, shows
 * either the save button or a no-internet notice, records the death and sets Time.timeScale to
 * zero. Open then starts the Close coroutine, which counts down on the label and, when time runs
 * out, calls DontSave on the UIManager's save-life button. RemovePopup, reached through IPopup,
 * declines directly through the SaveLifeScript on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// This class only handles the logic of the view.
/// </summary>
public class UISaveMe : MonoBehaviour, IPopup
{
    int closeSeconds = 0;
    int deaths = 0;

    private UIManager UI;
    private TouchController touchController;
    private SaveLifeScript saveLife;


    [SerializeField]
    GameObject saveButtonGameObject;
    [SerializeField]
    GameObject noInternetGameObject;
    [SerializeField]
    Text selfDestructLabel;

    void Start() {
        saveLife = GetComponent<SaveLifeScript>();
        UI = Locator.Get<UIManager>();
        touchController = FindObjectOfType<TouchController>();
    }

    /// <summary>
    /// On the first enable Unity calls OnEnable before Start, so touchController is still unset
    /// here and Open's null check skips hiding it.
    /// </summary>
    void OnEnable()
    {
        BackButton.AddPopup(this);
        InternetAvailable();
        Open();
        Time.timeScale = 0.0f;
    }

    void OnDisable()
    {
        if(touchController)
            touchController.gameObject.SetActive(true);
        BackButton.RemovePopup(this);
    }

    public void RemovePopup()
    {
        saveLife.DontSave();
    }

    public void InternetAvailable(){
        bool connection = InternetPing.Instance.m_InternetAvailable;
        if(connection){
            saveButtonGameObject.SetActive(true);
            noInternetGameObject.SetActive(false);
        }else{
            saveButtonGameObject.SetActive(false);
            noInternetGameObject.SetActive(true);
        }
    }

    public void Open()
    {
        if(touchController)
            touchController.gameObject.SetActive(false);

        // GetInt returns 0 when the key is missing, so the first stored death is 1.
        deaths = PlayerPrefs.GetInt("Deaths");
        deaths += 1;
        DynamicDifficultyManager.Instance.IncrementDeath();

        PlayerPrefs.SetInt ("Deaths", deaths);
        PlayerPrefs.Save ();

        StartCoroutine (Close ());
    }

    /// <summary>
    /// This method handles the logic of closing itself. 
    /// </summary>
    public IEnumerator Close()
    {
        // Starting at -1 makes the loop run closeTime + 1 times. With closeTime 15 the label
        // counts 15, 14, ..., 0, with a one-second wait after each, before DontSave is called.
        closeSeconds = -1;
        int closeTime = 0;

        LaunchController launchController = Locator.Get<LaunchController>();

        if (launchController) 
        {
            closeTime = launchController.autoWatchTime;
        }
        else 
        {
            closeTime = 15;
        }

        while(closeSeconds < closeTime)
        {
            closeSeconds++;
			selfDestructLabel.text = "This message will self-destruct in " + (closeTime - closeSeconds) + " Seconds"; 
            yield return new WaitForRealSeconds(1);
        }

        if (UI) 
        {
            UI.m_SaveLifeButton.DontSave ();
        }        
    }
}
