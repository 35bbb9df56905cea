using UnityEngine;
using DeltaDNA;
using UnityEngine.SceneManagement;

public class ABTest_Level1Measurements : MonoBehaviour {

    public static ABTest_Level1Measurements instance;

    bool isLevel1 = false;
    bool isLevel2 = false;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;

        }
        else
        {
            Destroy(gameObject);
        }

        if (SceneManager.GetActiveScene().name == "Level2")
        {
            isLevel2 = true;
            Level2Started();
            
        }
        else if (SceneManager.GetActiveScene().name == "Level1" || SceneManager.GetActiveScene().name == "Level1var1")
        {
            isLevel1 = true;
            Level1Started();
        }

    }

    //Function that Trigger Level 1 Started event on Delta DNA
    public void Level1Started()
    {
        if (DDNA.Instance.HasStarted)
        {
            GameEvent gameEvent = new GameEvent("missions_level1Started");

            //Record Event Custom with the level1 Started Timestamp
            DDNA.Instance.RecordEvent(gameEvent);
            Debug.Log("LEVEL 1 STARTED RECORDED");
        }
    }


    //Funcion that Trigger Level 1 finished event on Delta DNA
    public void Level1Finished()
    {
        if (DDNA.Instance.HasStarted && isLevel1 == true)
        {
            GameEvent gameEvent = new GameEvent("missions_level1Finished");

            //Record Event Custom with level1 finished event
            DDNA.Instance.RecordEvent(gameEvent);
            Debug.Log("LEVEL 1 FINISHED RECORDED");
        }
    }


    //Function that triggers Level1 ads count events
    public void Level1AdsCount(string adSubSection)
    {
        if (DDNA.Instance.HasStarted)
        {
            GameEvent gameEvent = new GameEvent("ads_level1AdsCounter")
            .AddParam("ads_adSubSection", adSubSection);

            //Record Event custom with the ads counter and the title of level1
            DDNA.Instance.RecordEvent(gameEvent);
        }
    }


    //Function that Trigger Level 2 Started event on Delta DNA
    public void Level2Started()
    {
        if (DDNA.Instance.HasStarted)
        {
            GameEvent gameEvent = new GameEvent("missions_level2Started");

            //Record Event Custom with the level2 Started Timestamp
            DDNA.Instance.RecordEvent(gameEvent);
            Debug.Log("LEVEL 2 STARTED RECORDED");
        }
    }

}
