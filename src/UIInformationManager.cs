/*
 * Holds level and result HUD texts. The first instance becomes Instance. Every scene load hides
 * the skip-tutorial button. SkipTutorial forwards to the TutorialManager when one is registered.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIInformationManager : MonoBehaviour
{
    private static UIInformationManager instance;
    public static UIInformationManager Instance { get { return instance; } }
    public Text m_LevelText, m_TimerText, m_EnemyText, m_HealthText, m_AmmoText, m_LevelCompleteEnemyText, m_LevelCompleteTimerText, m_LevelCompletedInTimeText, m_LevelCompleteWeaponText;
	public GameObject SkipTutorialButton;
	public WeaponImageSwap m_CongratsWeaponImage;

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        // Subscribed in every instance's Awake, including instances not stored as Instance.
        SceneManager.sceneLoaded += OnSceneWasChanged;
    }
	/// <summary>
	/// Unity's per-level load callback; it hides the same button as OnSceneWasChanged.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		SkipTutorialButton.SetActive (false);
	}

    private void OnSceneWasChanged(Scene scene, LoadSceneMode mode) {
        if (SkipTutorialButton != null)
			SkipTutorialButton.SetActive (false);
	}

	public void SkipTutorial(){
		TutorialManager tutorialManager = Locator.Get<TutorialManager> ();
		// Does nothing when no TutorialManager is registered.
		if (!tutorialManager) { return;  } 
		tutorialManager.Skip ();
	}
}
