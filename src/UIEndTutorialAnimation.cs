/*
 * Tells the TutorialManager the tutorial is finished, then hides itself.
 */
using UnityEngine;

public class UIEndTutorialAnimation : MonoBehaviour
{
    public void Ended()
    {
        TutorialManager tutorialManager = Locator.Get<TutorialManager>();
        tutorialManager.FinishedTutorial();

        gameObject.SetActive(false);
    }
}
