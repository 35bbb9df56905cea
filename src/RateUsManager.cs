/*
 * A rating popup for the game's own rating flow. Each time it is enabled it registers with
 * BackButton, hides gameplay controls and reads the saved "DontAsk" flag. If that flag is set and
 * the popup was not opened from settings, it closes at once; otherwise it paints the stars from
 * PlayerPrefs. SetStars saves the rating, swaps panelA for panleB with a face and message, and
 * starts a 7-second real-time countdown. After the countdown, or straight away through
 * ConfirmEmail, ratings with index below 3 open a feedback mail and higher ones open the store
 * page, then Close loads "LevelSelect".
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsManager : MonoBehaviour, IPopup
{
    private LaunchController launchController;
    private int m_StarIndex = 0;
    /// <summary>
    /// Re-read from PlayerPrefs on every OnEnable.
    /// </summary>
    private bool dontAsk = false;
    private UIGamePlay gameplayUI;

    /// <summary>
    /// When true, the popup stays open even if "DontAsk" is saved; Prompted sets it, so it must be
    /// called before the object is enabled.
    /// </summary>
    [SerializeField]
    private bool fromSettings = false;

    [SerializeField]
    private GameObject panelA;

    /// <summary>
    /// Result panel shown after a star is picked; OnEnable switches back to panelA so a reopened
    /// popup starts at star picking.
    /// </summary>
    [SerializeField]
    private GameObject panleB;

    [SerializeField]
    private GameObject settingsGameObject;

    [SerializeField]
    private Text message;

    [SerializeField]
    private Image m_Face;

    [SerializeField]
    private Sprite m_GreyStar;

    [SerializeField]
    private Sprite m_GoldStar;

    [SerializeField]
    private Sprite[] m_Faces;

    [SerializeField]
    private GameObject[] m_Stars;

    /// <summary>
    /// Indexed 0 to 3 by rating, and the last element is appended for the top two ratings, so at
    /// least four entries are needed.
    /// </summary>
    [SerializeField, TextArea(3, 4)]
    private string[] messageText;

    /// <summary>
    /// One-shot listener lists, created on first Add and cleared each time they are invoked.
    /// </summary>
    private UnityEngine.Events.UnityEvent onEnable;
    private UnityEngine.Events.UnityEvent onDisable;

    private void Awake()
    {
        gameplayUI = Locator.Get<UIGamePlay>();
    }

    private void OnEnable()
    {
        BackButton.AddPopup(this);
        // The Locator lookup happens once and the result is cached for later enables.
        if (!launchController)
        {
            launchController = Locator.Get<LaunchController>();
        }

        if (panleB.activeSelf)
        {
            panleB.SetActive(false);
            panelA.SetActive(true);
        }

        InvokeOnEnable();
        ActiveGamePlayUIElements(false);
        // A missing key reads as 0, so on first run dontAsk is false.
        dontAsk = (PlayerPrefs.GetInt("DontAsk")==1)? true : false;
        if (dontAsk && !fromSettings)
        {
            // Closing here also loads the "LevelSelect" scene.
            Close();
        }
        else
        {
            LoadStars();
        }
    }

    private void OnDisable()
    {
        BackButton.RemovePopup(this);
        InvokeOnDisable();
    }

    public void RemovePopup()
    {
        Close();
    }

    public void AddOnEnable(UnityEngine.Events.UnityAction call)
    {
        if (onEnable == null)
        {
            onEnable = new UnityEngine.Events.UnityEvent();
        }

        onEnable.AddListener(call);
    }

    /// <summary>
    /// Runs the listeners and then removes all of them, so each AddOnEnable call fires at most
    /// once, on the next enable.
    /// </summary>
    public void InvokeOnEnable()
    {
        if (onEnable == null)
        {
            return;
        }

        onEnable.Invoke();
        onEnable.RemoveAllListeners();
    }

    public void AddOnDisable(UnityEngine.Events.UnityAction call)
    {
        if (onDisable == null)
        {
            onDisable = new UnityEngine.Events.UnityEvent();
        }

        onDisable.AddListener(call);
    }

    public void InvokeOnDisable()
    {
        if (onDisable == null)
        {
            return;
        }

        onDisable.Invoke();
        onDisable.RemoveAllListeners();
    }

    public void DontAskAgain()
    {
        PlayerPrefs.SetInt("DontAsk", 1);
        Close();

    }


    public void Close()
    {
        gameObject.SetActive(false);
        UIManager.LoadScene("LevelSelect");
    }

    /// <summary>
    /// starIndex is 0-based. For example, 2 sets Star0 to Star2 to 1 and Star3 and Star4 to 0,
    /// which LoadStars shows as three gold stars. m_Stars needs at least five entries.
    /// </summary>
    public void SetStars(int starIndex)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i <= starIndex)
            {
                PlayerPrefs.SetInt("Star" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("Star" + i, 0);
            }
        }
        // Any rating sets "DontAsk", so later openings not made from settings close immediately.
        PlayerPrefs.SetInt("DontAsk", 1);
        LoadStars();
        m_StarIndex = starIndex;

        // Index 0 uses face 2, indices 1 and 2 use face 0, and 3 and 4 use face 1. Any other value
        // leaves the face and message unchanged.
        switch (m_StarIndex)
        {
            case 0:
                m_Face.sprite = m_Faces[2];
                message.text = messageText[0];
                break;

            case 1:
                m_Face.sprite = m_Faces[0];
                message.text = messageText[1];
                break;
            case 2:
                m_Face.sprite = m_Faces[0];
                message.text = messageText[1];
                break;
            case 3:
                message.text = messageText[2]+"\n\n";
                message.text += messageText[messageText.Length - 1];
                m_Face.sprite = m_Faces[1];
                break;
            case 4:
                message.text = messageText[3] + "\n\n";
                message.text += messageText[messageText.Length - 1];
                m_Face.sprite = m_Faces[1];
                break;
        }
        panelA.SetActive(false);
        panleB.SetActive(true);
        // Close deactivates the object, which stops this coroutine, so ConfirmEmail within the 7
        // seconds prevents a second open.
        StartCoroutine("StartEmailAutomation");
    }

    public void ConfirmEmail()
    {
        if (m_StarIndex < 3)
        {
            SendBadEmail();
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
        Close();
    }

    System.Collections.IEnumerator StartEmailAutomation()
    {
        yield return StartCoroutine(WaitForRealSeconds(7));

        if (m_StarIndex < 3)
        {
            SendBadEmail();
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
        Close();

    }


    /// <summary>
    /// Uses realtimeSinceStartup, so the wait still advances when Time.timeScale is 0.
    /// </summary>
    System.Collections.IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }

    void SendBadEmail()
    {
        string email = StudioSettings.Instance.Email;
        string subject = MyEscapeURL("Customer Feedback");
        // The body carries the app identifier, version and ReadLoadBVC.BVC for the feedback mail.
        string body = MyEscapeURL("Tell us what you think about our game, send suggestions and ideas! And feel free to report bugs!" + "\n" +
            "BundleID " + Application.identifier + " " + Application.version + ", " + "BVC " + ReadLoadBVC.BVC);
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }




    void LoadStars()
    {
        for (int i = 0; i < 5; i++)
        {
            if (PlayerPrefs.GetInt("Star" + i) == 1)
            {
                m_Stars[i].GetComponent<Image>().sprite = m_GoldStar;
            }
            else
            {
                m_Stars[i].GetComponent<Image>().sprite = m_GreyStar;
            }
        }
    }

    public void Prompted()
    {
        fromSettings = true;
    }

    public void OverrideDontAsk()
    {
        dontAsk = false;
    }

    private void ActiveGamePlayUIElements(bool value)
    {
        // If no UIGamePlay was found in Awake, nothing is toggled. Crosshairs and tap icon are
        // null-checked; the joystick is used directly.
        if (!gameplayUI) { return; }
        if (gameplayUI.crosshairs)
        {
            gameplayUI.crosshairs.enabled = value;
        }
        if (gameplayUI.tapIcon)
        {
            gameplayUI.tapIcon.enabled = value;
        }
        gameplayUI.joystick.enabled = value;
        gameplayUI.ActiveAllPopups(value);

    }
}
