/*
 * Forwards triggerCounter0–4 calls to the ResultScreenController found through Locator in Start.
 * Counters 0–3 start the enemy-block, level, time and difficulty count-ups, and counter 4 shows
 * the final score. Each method does nothing if no controller was found.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCounterTrigger : MonoBehaviour {

    private ResultScreenController resultScreen;

    // Use this for initialization
    void Start ()
    {
        resultScreen = Locator.Get<ResultScreenController>();
    }

    public void triggerCounter0()
    {
        if (!resultScreen) return;
            resultScreen.StartCollectingEnemyBlocksAnimation();
    }
    public void triggerCounter1()
    {
        if (!resultScreen) return;
        resultScreen.StartLevelFinishBonusAnimation();
    }
    public void triggerCounter2()
    {
        if (!resultScreen) return;
        resultScreen.StartTimeCompletionBonusAnimation();
    }
    public void triggerCounter3()
    {
        if (!resultScreen) return;
        resultScreen.StartDifficultyBonusAnimation();
    }
    public void triggerCounter4()
    {
        if (!resultScreen) return;
        resultScreen.StartFinalScoreAnimation();
    }
}
