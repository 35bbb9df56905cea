using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DeltaDNA;
using UnityEngine.Events;

public class ABTest_LoadBalanceSettings : MonoBehaviour {

    // Reference to the Load Balance Settings, I had to find it later on because They were not working fo rman unknow reason
    [SerializeField]
    GameObject loadBalanceSettings;

    GameObject loadBalanceSettingsParent;
    // Use this for initialization

    // References for the link with the server
    [SerializeField]
    private string ENVIRONMENT_KEY = String.Empty;
    [SerializeField]
    private string COLLECT_URL = String.Empty;
    [SerializeField]
    private string ENGAGE_URL = String.Empty;

    void Awake()
    {
        DDNA.Instance.ClientVersion = "1.0.0";
        DDNA.Instance.StartSDK(ENVIRONMENT_KEY, COLLECT_URL, ENGAGE_URL);
    }
    void Start () {
        if(loadBalanceSettings == null)
        {
            loadBalanceSettingsParent = GameObject.Find("LoadBalanceSettingsParent");
            Transform[] auxTransforms = loadBalanceSettingsParent.GetComponentsInChildren<Transform>(true);

            loadBalanceSettings = auxTransforms[1].gameObject;

            loadBalanceSettings.SetActive(false);
        }
        //Function that Trigger load balance engagement
        BalanceEngagement();
    }

    //Function that Communicate with DDNA / Server
    void BalanceEngagement()
    {
        //Record Engagement with decision point
        var engagement = new Engagement("logoScreenShowed");
        engagement.AddParam("decision_logoScreenNumber", 1);

        DDNA.Instance.RequestEngagement(engagement, (response) =>
        {
            string codedResponse = MiniJSON.Json.Serialize(response);

            //If we succesfully recieve an awnser from the server 

            if (response != null)
            {

                var results = MiniJSON.Json.Deserialize(codedResponse) as Dictionary<string, System.Object>;
                //Recieve a response, convert it into a string.
                string parameters = string.Empty;

                //Query the response, until You find the parameters of the engagement.
                foreach (KeyValuePair<string, System.Object> entry in results)
                {
                    if (entry.Key == "parameters")
                    {
                        parameters = MiniJSON.Json.Serialize(entry.Value);
                    }
                }

                //Send the response to the singleton to be read.
                BalanceCentral.instance.UseNewSettings(parameters);
            }
            //If we can't recieve a response, activate the local representation of the Balance Settings.
            else if (response == null)
            {
                loadBalanceSettings.SetActive(true);
            }
        });
    }

}
