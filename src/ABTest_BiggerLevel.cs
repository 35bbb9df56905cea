using UnityEngine;
using System.Collections.Generic;
#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

// Disable the unused variable warning
#pragma warning disable 0414

public class ABTest_BiggerLevel : MonoBehaviour
{
    public static ABTest_BiggerLevel instance;
    //we use SerializedFields so it can be changed "on production" from UNITY Editor
    [SerializeField] int numberOfEnemies;
    [SerializeField] int secondsToBeat;
    [SerializeField] int minutesToBeat;
    bool isBiggerLevel1;

    //depending on variation from server we pass to bool to true or to false
    public bool IsBiggerLevel1 { get { return isBiggerLevel1; } }
    public int NumberOfEnemies { get { return numberOfEnemies; } }
    public int SecondsToBeat { get { return secondsToBeat; } }
    public int MinutesToBeat { get { return minutesToBeat; } }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        LoadTest();
    }
    ///
    /// This method sends a custom event to Delta DNA, in this case we're just sending
    /// the another custom parameter to the event
    ///
    private void LoadTest()
    {
        //We need to wait for DeltaDNASDK.instance to be ready
        if (DeltaDNA.Singleton<DeltaDNA.DDNA>.Instance.HasStarted)
        {
            DeltaDNA.Singleton<DeltaDNA.DDNA>.Instance.RequestEngagement(new DeltaDNA.Engagement("logoScreenShowed").AddParam("decision_logoScreenNumber", 2), response => {

                string fullResponseOk = MiniJSON.Json.Serialize(response);

                Debug.Log("GAMEPLAY: " + fullResponseOk);

                if (response != null)
                {
                    Dictionary<string, object> parsedResponse = MiniJSON.Json.Deserialize(fullResponseOk) as Dictionary<string, object>;

                    string jsonTxt = "{}";
                    foreach (KeyValuePair<string, object> kvp in parsedResponse)
                    {
                        if (kvp.Key == "parameters") { jsonTxt = MiniJSON.Json.Serialize(kvp.Value); Debug.Log(jsonTxt); }
                    }
                    GetTestValue(jsonTxt);
                }
                else
                {
                    isBiggerLevel1 = false;
                }
            });
        }

    }

    void GetTestValue(string jsonTxt)
    {
        Dictionary<string, object> parsedResponse = MiniJSON.Json.Deserialize(jsonTxt) as Dictionary<string, object>;

        foreach (KeyValuePair<string, object> kvp in parsedResponse)
        {
            switch (kvp.Key.ToUpper())
            {

                case "GEOMETRY_ISBIGGERLEVEL1":
                    isBiggerLevel1 = (bool)kvp.Value;
                    break;
            }
        }
    }
}
