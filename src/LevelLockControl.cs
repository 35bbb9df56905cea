/*
 * Hides the lock objects of unlocked levels. Start sets "locksChanged" so that the first Update
 * scans them. Lock i checks "levelUnlocked" plus i + MenuIndex + 2, and lock 0 is always hidden.
 */
using UnityEngine;

public class LevelLockControl : MonoBehaviour {

	public GameObject[] locks;
	private LaunchController launchController;
	void Start () {
		launchController = Locator.Get<LaunchController>();
		PlayerPrefs.SetInt ("locksChanged", 1);
	}
		void Update () {
	    if (!launchController) {
		    return;
	    }
		
			if (PlayerPrefs.GetInt ("locksChanged") == 1) {
				for (int i = 0; i < locks.Length; ++i) {
					if (PlayerPrefs.GetInt ("levelUnlocked" + (i + (2 + (SceneManagement.MenuIndex)))) == 1 || i == 0) {
						locks [i].SetActive (false);
					} 
				}
				PlayerPrefs.SetInt ("locksChanged", 0);
			}
	}
}
