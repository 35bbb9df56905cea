/*
 * Holds the balance values for six levels plus an invulnerability duration, loads them from JSON,
 * and hands them out for the scene that is currently active. LoadBalanceSettings downloads from
 * DynamicBalanceURL and then calls UseNewSettings or UseCurrentSettings. Valid downloaded JSON is
 * saved to a file in persistent storage. When nothing usable was downloaded, the last saved file
 * or a bundled resource is used instead. Both paths end in ParseJson, which overwrites the
 * matching fields. The per-level getters select a field by scene name, and LevelBalanceManager
 * applies those values as percentages when its level starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BalanceCentral : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake, and later copies destroy their GameObject. LevelBalanceManager skips
    /// every adjustment while this is null.
    /// </summary>
    public static BalanceCentral instance;

    //Where the balance settings are downloaded from
    [SerializeField]
    private string dynamicBalanceURL;

    [Header("Others")]
    [SerializeField]
    private int others_invulnerabilityDuration;

    /// <summary>
    /// The level fields keep their inspector values until ParseJson overwrites them, and a key
    /// missing from the JSON leaves its field unchanged. LevelBalanceManager adds each value as a
    /// percentage of a base amount, so 0 means no change.
    /// </summary>
    [Header("Level 1")]
    [SerializeField]
    private float level1_numberOfClips;
    [SerializeField]
    private float level1_ammoDrops;
    [SerializeField]
    private float level1_aiDamage;
    [SerializeField]
    private float level1_aiHealthPoints;
    [SerializeField]
    private float level1_healthPacks;
    [SerializeField]
    private float level1_playerSpeed;

    [Header("Level 2")]
    [SerializeField]
    private float level2_numberOfClips;
    [SerializeField]
    private float level2_ammoDrops;
    [SerializeField]
    private float level2_aiDamage;
    [SerializeField]
    private float level2_aiHealthPoints;
    [SerializeField]
    private float level2_healthPacks;
    [SerializeField]
    private float level2_playerSpeed;

    [Header("Level 3")]
    [SerializeField]
    private float level3_numberOfClips;
    [SerializeField]
    private float level3_ammoDrops;
    [SerializeField]
    private float level3_aiDamage;
    [SerializeField]
    private float level3_aiHealthPoints;
    [SerializeField]
    private float level3_healthPacks;
    [SerializeField]
    private float level3_playerSpeed;

    [Header("Level 4")]
    [SerializeField]
    private float level4_numberOfClips;
    [SerializeField]
    private float level4_ammoDrops;
    [SerializeField]
    private float level4_aiDamage;
    [SerializeField]
    private float level4_aiHealthPoints;
    [SerializeField]
    private float level4_healthPacks;
    [SerializeField]
    private float level4_playerSpeed;

    [Header("Level 5")]
    [SerializeField]
    private float level5_numberOfClips;
    [SerializeField]
    private float level5_ammoDrops;
    [SerializeField]
    private float level5_aiDamage;
    [SerializeField]
    private float level5_aiHealthPoints;
    [SerializeField]
    private float level5_healthPacks;
    [SerializeField]
    private float level5_playerSpeed;

    [Header("Level 6")]
    [SerializeField]
    private float level6_numberOfClips;
    [SerializeField]
    private float level6_ammoDrops;
    [SerializeField]
    private float level6_aiDamage;
    [SerializeField]
    private float level6_aiHealthPoints;
    [SerializeField]
    private float level6_healthPacks;
    [SerializeField]
    private float level6_playerSpeed;

    //Name of the default settings file in the Resources folder
    private const string balanceSettingsFileName = "DynamicBalanceSettings";

    private string jsonToRead; //Json text that will be parsed
    private string dataPath;   //Where the last known settings are stored

    //Accessor for the download URL
    public string DynamicBalanceURL
    {
        get { return dynamicBalanceURL; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        //Time stamp used to avoid getting a cached file
        string timeStamp = DateTime.Now.ToString();
        // The stamp's text follows the current culture's format. Stripping separators and "PM"
        // leaves a compact value that changes every second, so each launch requests a different
        // query string.
        string cacheBreaker = timeStamp.Replace("/", string.Empty).Replace(":", string.Empty).Replace(" ", string.Empty).Replace("PM", string.Empty);
        // The bundle id fills the path segment and the cache breaker fills the q parameter.
        // LoadBalanceSettings downloads from the resulting address.
        dynamicBalanceURL = string.Format("https://balance.example/DynamicVariables/{0}/balance-settings.json?q={1}", AdCentral.bundleId, cacheBreaker);
    }

    private void Start()
    {
        // Keeps this object alive across scene loads, so the parsed values are still present when
        // each level's LevelBalanceManager reads them.
        DontDestroyOnLoad(gameObject);
        // dataPath is assigned only here, so UseNewSettings and UseCurrentSettings must not run
        // before this Start. Both of them read or write this file.
        dataPath = Application.persistentDataPath + "/DynamicBalanceSettings.json";
    }

    //Stores the downloaded settings and applies them
    public void UseNewSettings(string jsonText)
    {
        // Text that does not deserialize to a JSON object, such as malformed text, an array or a
        // bare value, falls back to the stored or bundled settings. This way a bad download never
        // replaces the last good file.
        if (!(MiniJSON.Json.Deserialize(jsonText) is Dictionary<string, object>))
        {
            UseCurrentSettings();
            return;
        }

        jsonToRead = jsonText;
        // Saving before parsing lets a later launch without a connection reuse this download
        // through UseCurrentSettings.
        File.WriteAllText(dataPath, jsonText);
        ParseJson();
    }

    //Uses the last known settings, or the default ones if none were saved
    public void UseCurrentSettings()
    {
        // A previously saved download takes priority over the bundled default resource named by
        // balanceSettingsFileName.
        if (File.Exists(dataPath))
        {
            jsonToRead = File.ReadAllText(dataPath);
        }
        else
        {
            TextAsset defaultSettings = Resources.Load<TextAsset>(balanceSettingsFileName);
            jsonToRead = defaultSettings.text;
        }

        ParseJson();
    }

    //Reads every value of the json into the matching field
    private void ParseJson()
    {
        Dictionary<string, object> settings = MiniJSON.Json.Deserialize(jsonToRead) as Dictionary<string, object>;

        // Text that is not a JSON object leaves every field as it was.
        if (settings == null)
        {
            return;
        }

        foreach (KeyValuePair<string, object> entry in settings)
        {
            if (entry.Key == null || entry.Value == null)
            {
                continue;
            }

            // Converting through ToString lets JSON numbers and numeric strings be handled alike.
            // Any value whose text is not a float, such as true or a nested object, is skipped
            // before its key is examined.
            string value = entry.Value.ToString();

            float number;
            // TryParse uses the current culture, and so does float.Parse in the cases below. A
            // value that passed here therefore cannot make those Parse calls throw.
            if (!float.TryParse(value, out number))
            {
                continue;
            }

            // Upper-casing makes key matching case-insensitive, so "level2_AiDamage" and
            // "LEVEL2_AIDAMAGE" set the same field. Keys that match no case are ignored.
            switch (entry.Key.ToUpper())
            {
                case "OTHERS_INVULNERABILITYDURATION":
                    int duration;
                    // The duration must also parse as an int. "3" sets 3, while "2.5" passes the
                    // float check above but is ignored here.
                    if (int.TryParse(value, out duration))
                    {
                        others_invulnerabilityDuration = duration;
                    }
                    break;

                case "LEVEL1_NUMBEROFCLIPS":
                    level1_numberOfClips = float.Parse(value);
                    break;
                case "LEVEL1_AMMODROPS":
                    level1_ammoDrops = float.Parse(value);
                    break;
                case "LEVEL1_AIDAMAGE":
                    level1_aiDamage = float.Parse(value);
                    break;
                case "LEVEL1_AIHEALTHPOINTS":
                    level1_aiHealthPoints = float.Parse(value);
                    break;
                case "LEVEL1_HEALTHPACKS":
                    level1_healthPacks = float.Parse(value);
                    break;
                case "LEVEL1_PLAYERSPEED":
                    level1_playerSpeed = float.Parse(value);
                    break;

                case "LEVEL2_NUMBEROFCLIPS":
                    level2_numberOfClips = float.Parse(value);
                    break;
                case "LEVEL2_AMMODROPS":
                    level2_ammoDrops = float.Parse(value);
                    break;
                case "LEVEL2_AIDAMAGE":
                    level2_aiDamage = float.Parse(value);
                    break;
                case "LEVEL2_AIHEALTHPOINTS":
                    level2_aiHealthPoints = float.Parse(value);
                    break;
                case "LEVEL2_HEALTHPACKS":
                    level2_healthPacks = float.Parse(value);
                    break;
                case "LEVEL2_PLAYERSPEED":
                    level2_playerSpeed = float.Parse(value);
                    break;

                case "LEVEL3_NUMBEROFCLIPS":
                    level3_numberOfClips = float.Parse(value);
                    break;
                case "LEVEL3_AMMODROPS":
                    level3_ammoDrops = float.Parse(value);
                    break;
                case "LEVEL3_AIDAMAGE":
                    level3_aiDamage = float.Parse(value);
                    break;
                case "LEVEL3_AIHEALTHPOINTS":
                    level3_aiHealthPoints = float.Parse(value);
                    break;
                case "LEVEL3_HEALTHPACKS":
                    level3_healthPacks = float.Parse(value);
                    break;
                case "LEVEL3_PLAYERSPEED":
                    level3_playerSpeed = float.Parse(value);
                    break;

                case "LEVEL4_NUMBEROFCLIPS":
                    level4_numberOfClips = float.Parse(value);
                    break;
                case "LEVEL4_AMMODROPS":
                    level4_ammoDrops = float.Parse(value);
                    break;
                case "LEVEL4_AIDAMAGE":
                    level4_aiDamage = float.Parse(value);
                    break;
                case "LEVEL4_AIHEALTHPOINTS":
                    level4_aiHealthPoints = float.Parse(value);
                    break;
                case "LEVEL4_HEALTHPACKS":
                    level4_healthPacks = float.Parse(value);
                    break;
                case "LEVEL4_PLAYERSPEED":
                    level4_playerSpeed = float.Parse(value);
                    break;

                case "LEVEL5_NUMBEROFCLIPS":
                    level5_numberOfClips = float.Parse(value);
                    break;
                case "LEVEL5_AMMODROPS":
                    level5_ammoDrops = float.Parse(value);
                    break;
                case "LEVEL5_AIDAMAGE":
                    level5_aiDamage = float.Parse(value);
                    break;
                case "LEVEL5_AIHEALTHPOINTS":
                    level5_aiHealthPoints = float.Parse(value);
                    break;
                case "LEVEL5_HEALTHPACKS":
                    level5_healthPacks = float.Parse(value);
                    break;
                case "LEVEL5_PLAYERSPEED":
                    level5_playerSpeed = float.Parse(value);
                    break;

                case "LEVEL6_NUMBEROFCLIPS":
                    level6_numberOfClips = float.Parse(value);
                    break;
                case "LEVEL6_AMMODROPS":
                    level6_ammoDrops = float.Parse(value);
                    break;
                case "LEVEL6_AIDAMAGE":
                    level6_aiDamage = float.Parse(value);
                    break;
                case "LEVEL6_AIHEALTHPOINTS":
                    level6_aiHealthPoints = float.Parse(value);
                    break;
                case "LEVEL6_HEALTHPACKS":
                    level6_healthPacks = float.Parse(value);
                    break;
                case "LEVEL6_PLAYERSPEED":
                    level6_playerSpeed = float.Parse(value);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the inspector value unless parsed JSON supplied the key. Unlike the level getters,
    /// it does not depend on the active scene.
    /// </summary>
    public int GetInvulnerabilityDuration()
    {
        return others_invulnerabilityDuration;
    }

    //Values for the level that is currently loaded
    public float GetNumberOfClips()
    {
        // The active scene's name picks the field, and only the exact names Level1 through Level6
        // match. Any other scene returns 0, which LevelBalanceManager's percentage math turns into
        // no change.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_numberOfClips;
            case "Level2": return level2_numberOfClips;
            case "Level3": return level3_numberOfClips;
            case "Level4": return level4_numberOfClips;
            case "Level5": return level5_numberOfClips;
            case "Level6": return level6_numberOfClips;
            default: return 0f;
        }
    }

    public float GetAmmoDrops()
    {
        // Uses the same scene-name lookup as GetNumberOfClips. LevelBalanceManager raises each
        // ammo pickup's amount by this percentage: in Level1 with 20 stored, a pickup of 50
        // becomes 50 + (int)(20 * 0.5) = 60.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_ammoDrops;
            case "Level2": return level2_ammoDrops;
            case "Level3": return level3_ammoDrops;
            case "Level4": return level4_ammoDrops;
            case "Level5": return level5_ammoDrops;
            case "Level6": return level6_ammoDrops;
            default: return 0f;
        }
    }

    public float GetAIDamage()
    {
        // LevelBalanceManager scales each enemy weapon's damage by this percentage. Negative
        // values lower it: -10 on a damage of 50 gives 50 + (int)(-10 * 0.5) = 45.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_aiDamage;
            case "Level2": return level2_aiDamage;
            case "Level3": return level3_aiDamage;
            case "Level4": return level4_aiDamage;
            case "Level5": return level5_aiDamage;
            case "Level6": return level6_aiDamage;
            default: return 0f;
        }
    }

    public float GetAIHealthPoints()
    {
        // LevelBalanceManager scales each enemy's MaxHealth by this percentage. The int cast
        // truncates small results: 5 on a health of 10 adds (int)0.5 = 0.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_aiHealthPoints;
            case "Level2": return level2_aiHealthPoints;
            case "Level3": return level3_aiHealthPoints;
            case "Level4": return level4_aiHealthPoints;
            case "Level5": return level5_aiHealthPoints;
            case "Level6": return level6_aiHealthPoints;
            default: return 0f;
        }
    }

    public float GetHealthPacks()
    {
        // LevelBalanceManager scales each health pickup's healthToAdd by this percentage, with the
        // same int truncation as the other pickup values.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_healthPacks;
            case "Level2": return level2_healthPacks;
            case "Level3": return level3_healthPacks;
            case "Level4": return level4_healthPacks;
            case "Level5": return level5_healthPacks;
            case "Level6": return level6_healthPacks;
            default: return 0f;
        }
    }

    public float GetPlayerSpeed()
    {
        // LevelBalanceManager applies this percentage to both walkSpeed and sprintSpeed without
        // integer truncation. For example, 10 on a walk speed of 4 gives 4 + 10 * 0.04 = 4.4.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1": return level1_playerSpeed;
            case "Level2": return level2_playerSpeed;
            case "Level3": return level3_playerSpeed;
            case "Level4": return level4_playerSpeed;
            case "Level5": return level5_playerSpeed;
            case "Level6": return level6_playerSpeed;
            default: return 0f;
        }
    }
}
