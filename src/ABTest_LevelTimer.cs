/*
 * Measures how long the player spends in the active scene and reports it through DeltaDNA. Start
 * resets the timer and records missionStarted, and Update adds each frame's time. LevelFinished
 * freezes the timer and records missionCompleted with the elapsed time, plus the ad count when an
 * ABTest_AdCounter instance exists.
 */
using UnityEngine;
using DeltaDNA;
using UnityEngine.SceneManagement;

public class ABTest_LevelTimer : MonoBehaviour {

    public static ABTest_LevelTimer instance;
    float timer;
    bool isCounting;
    string currentLevel;

    int minutes;
    int seconds;


    //Awake/Start
    void Start()
    {
        
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        timer = 0;
        isCounting = true;


        currentLevel = SceneManager.GetActiveScene().name;
        // The "Level1var1" scene is reported under the same mission name as "Level1".
        if (currentLevel == "Level1var1")
        {
            currentLevel = "Level1";
        }
        LevelStarted();
    }


    //Update
    void Update()
    {
        if (isCounting)
        {
            timer += Time.deltaTime;
        }
    }


    //Function that start a mission on DeltaDNA
    void LevelStarted()
    {
        if (DDNA.Instance.HasStarted)
        {
            var gameEvent = new GameEvent("missionStarted")
                .AddParam("isTutorial", false)
                .AddParam("missionName", currentLevel);
            DDNA.Instance.RecordEvent(gameEvent);
        }
    }


    //Function that finish a mission on delta DNA
    public void LevelFinished()
    {
        //Function that finish a level on delta DNA
        if (DDNA.Instance.HasStarted)
        {

            // The timer stops only when the SDK has started, so a call made earlier leaves it
            // running.
            isCounting = false;
            int totalTime = (int)timer;
            minutes = totalTime / 60;
            // Whole seconds are split into minutes and the remainder: 125.7 s truncates to 125,
            // giving 2 minutes and 5 seconds, sent as "2:5" with no zero padding.
            seconds = totalTime - (minutes * 60);

            string totalTimestamp = minutes + ":" + seconds;


            var gameEvent = new GameEvent("missionCompleted")
                .AddParam("isTutorial", false)
                .AddParam("missionName", currentLevel)
                .AddParam("missions_levelFinishedTimestamp", totalTimestamp);

            if(ABTest_AdCounter.instance != null)
            {
                gameEvent.AddParam("ads_numberOfAds", ABTest_AdCounter.instance.AdCount);
            }
            
                
            DDNA.Instance.RecordEvent(gameEvent);
        }     
    }

}
