/*
 * On Start, a coroutine posts the log text to postDataURL as the form field "action", then logs
 * the server's reply or error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SendLog : MonoBehaviour
{
    /// <summary>
    /// The post data URL.
    /// </summary>
    public string postDataURL = "http://www.game-logs.example/TopGame/PlayerAI/WriteLog.php";

    /// <summary>
    /// The log.
    /// </summary>
    public string log = "No log added";
   
    private string URL = string.Empty;
 
    void Start()
    {
        SendPlayerAILog();
    }
 
    /// <summary>
    /// Can be called again later to resend whatever log holds at that moment.
    /// </summary>
    public void SendPlayerAILog()
    {
        StartCoroutine(PostData(log));
    }
 
    IEnumerator PostData(string action)
    {
        // The random query value gives each request a different URL.
        URL = string.Format("{0}?var={1}", postDataURL , UnityEngine.Random.value.ToString());
        Debug.Log("URL: "+URL);
        WWWForm form = new WWWForm();
        form.AddField("action", action);
        WWW dataPost = new WWW(URL, form);
        Debug.Log("SendingData");
        // Suspends the coroutine until the request finishes, so error and text are only read
        // afterwards.
        yield return dataPost;
        Debug.Log("receiving feedback");
        if (dataPost.error != null)
        {
            Debug.Log("There was an error saving data: " + dataPost.error);
        }
        else
        {
            Debug.Log(dataPost.text);
        }
    }
}
