/*
 * Keeps a count of ads shown in the current scene, which other scripts such as the level timer
 * read through the read-only AdCount. It also records an ad-shown event through the DeltaDNA SDK.
 * The first instance to run Start becomes the shared static instance.
 */
using UnityEngine;
using DeltaDNA;

public class ABTest_AdCounter : MonoBehaviour {

    public static ABTest_AdCounter instance;

    int adCount;

    public int AdCount { get { return adCount; } }


    //Awakw/Start
    void Start ()
    {
		if(instance == null)
        {
            instance = this;

        }
        else
        {
            Destroy(gameObject);
        }
        adCount = 0;
	}


    //Function that increases the AdCounter
    public void IncreaseAdCounter()
    {
        adCount++;
    }


    //Record Event Custom when the ad is shown
    public void AdShownEvent(string adProviderName, string adSection, string adSubSection)
    {
        // When the SDK has not started, the event is dropped and nothing is queued.
        if (DDNA.Instance.HasStarted)
        {
            GameEvent gameEvent = new GameEvent("ads_adShown")
                .AddParam("ads_adProviderName", "not available")
                .AddParam("ads_adSection", adSection)
                .AddParam("ads_adSubSection", adSubSection);

            DDNA.Instance.RecordEvent(gameEvent);
        }
    }
}
