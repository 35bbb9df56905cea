/*
 * Persistent launch settings object. The first instance signs in to Google Play Games, registers
 * with Locator and survives scene loads, while later copies destroy themselves. It exposes
 * inspector-set flags for ads, purchases, level count and studio, and mirrors two of them into
 * PlayerPrefs on Start. It also drives BackButton every frame and picks a support address from the
 * studio.
 */
using GooglePlayGames;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LaunchController : MonoBehaviour
{
    private static LaunchController Instance;

    [SerializeField] private Studio _studio;

    [SerializeField] private bool desktop;

    [SerializeField] private bool _noAds;

    [SerializeField] private bool _iAPLife;

    [SerializeField] private bool _iAPAmmo;

    [SerializeField] private bool _iAPWeapons;

    [SerializeField] private int _levels;

    [SerializeField] private bool UnityPro = true;
    private int _autoWatchTime = 15;

    void Awake()
    {
        // The static Instance check keeps a single copy; DestroyImmediate removes duplicates
        // created when a scene holding this object loads again.
        if (!Instance)
        {
            GooglePlayLogIn();
            Instance = this;
            Locator.Add(this);
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Unity stores enum fields by their numbers, so renumbering these changes what existing
    /// inspector settings select.
    /// </summary>
    public enum Studio
    {
        TopGame = 0,
        FreeGame = 1,
        IxviNex = 2,
        SurvivalGame = 3
    }

    public int levelCount { get { return _levels; } }

    public int autoWatchTime { get { return _autoWatchTime; } }

    public bool NoAds
    {
        get { return _noAds; }
        set { _noAds = value; }
    }

    public Studio studio { get { return _studio; } }

    public bool IAPLife
    {
        get { return _iAPLife; }
        set { _iAPLife = value; }
    }

    public bool IAPAmmo
    {
        get { return _iAPAmmo; }
        set { _iAPAmmo = value; }
    }

    public bool IAPWeapons
    {
        get { return _iAPWeapons; }
        set { _iAPWeapons = value; }
    }
  
    public void Start()
    {
        // Stored as 1 or 0; MobileDevice is the inverse of the desktop flag.
        PlayerPrefs.SetInt("UnityPro", UnityPro ? 1 : 0);
        PlayerPrefs.SetInt("MobileDevice", desktop ? 0 : 1);
        PlayerPrefs.Save();
    }

    void Update()
    {
        // Pumped here because this object persists, so back-button handling keeps running across
        // scene changes.
        BackButton.Update();
    }

    /// <summary>
    /// Signs the player out of Google Play Games through the active social platform.
    /// </summary>
    public void GooglePlayLogout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    /// <summary>
    /// Initializes a PlayGamesPlatform instance as active in Social.Active and signs in the player.
    /// </summary>
    public void GooglePlayLogIn()
    {
        PlayGamesPlatform.Activate();

        // authenticate user:
        if (!Social.localUser.authenticated)
        {
            // Sign-in is requested only when the local user is not authenticated yet.
            Social.localUser.Authenticate(success =>
            {
            });
        }
    }

    public string Email
    {
        get
        {
            // Compares the enum's name as a string; any value not listed falls back to the first
            // address.
            if (studio.ToString() == "TopGame")
                return "support.a@mail.example";
            if (studio.ToString() == "FreeGame")
                return "support.b@mail.example";
            if (studio.ToString() == "IxviNex")
                return "support.c@mail.example";
            if (studio.ToString() == "SurvivalGame")
                return "support.e@mail.example";
            return "support.a@mail.example";
        }
    }
}
