/*
 * Handles the buttons on the completed-level popup. Try Again reloads the current scene, Next
 * Level hides the popup or, after the last level, opens level select, and the trailer button
 * requests an ad. Both scene actions first set the time scale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CompletedLevelScript : MonoBehaviour {
    private LaunchController launchController;
    private UIManager managerUI;
    public GameObject m_LevelSelectCanvas;

    private void Start() {
        launchController = Locator.Get<LaunchController>();
        managerUI = Locator.Get<UIManager>();
    }

    public void TryAgain() {
        Time.timeScale = 1;
        // Reloads the scene by its build index.
        SceneManagement.Load(SceneManagement.Index);
    }


    //NextLevel() <- Complete level btn
    public void NextLevel() {
        Time.timeScale = 1;
        if (!managerUI) { managerUI = Locator.Get<UIManager>(); }
        if (!managerUI) { return; }

        int levelIndex = SceneManagement.LevelIndex + 1;

        // For example, with levelCount 10: LevelIndex 9 gives 10 < 11 and just hides the popup,
        // while LevelIndex 10 gives 11 and loads LevelSelect.
        if (levelIndex < launchController.levelCount + 1) {
            gameObject.SetActive(false);
        } else {
            SceneManagement.Load("LevelSelect");
        }
    }

    //Game Trailer
    public void GameTrailer()
    {
        AdCentral.ShowAd("Ad4Trailers");
    }
}
