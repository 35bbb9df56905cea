using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadBalanceSettings : MonoBehaviour
{
    // Use this for initialization
    private IEnumerator Start()
    {
        //Download what's in the JSON and store it into the controller
        WWW downloadedJson = new WWW(BalanceCentral.instance.DynamicBalanceURL);

        //Wait for the download to actually finish
        yield return downloadedJson;

        //We can't connect to the server and Json is empty
        //Use the last known Json file
        if (!string.IsNullOrEmpty(downloadedJson.error) || string.IsNullOrEmpty(downloadedJson.text))
        {
            BalanceCentral.instance.UseCurrentSettings();
        }
        else //We got the json, now update it
        {
            BalanceCentral.instance.UseNewSettings(downloadedJson.text);
        }
    }
}
