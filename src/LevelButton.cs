/*
 * A level-select cube that loads its scene on click once the level is unlocked. Start reads
 * "UnityPro" to choose between direct and async loading, and falls back to the object's name for
 * LevelToLoad.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

	private UIManager managerUI;
	private LaunchController launchController;
	// this buttons level
	public string LevelToLoad;
	public float offsetx;
	public float offsety;
	public GUIStyle LevelStyle;
	Vector3 offset;
	Vector3 pos;
	int UnityProInt;
	bool UnityPro;
	// Use this for initialization
	void Start () {
		launchController = Locator.Get<LaunchController>();
	    managerUI = Locator.Get<UIManager>();

		// A stored value other than 0 or 1 leaves UnityPro false.
		if (PlayerPrefs.GetInt ("UnityPro") == 1)	{
			UnityPro = true;
		}
		if (PlayerPrefs.GetInt ("UnityPro") == 0) {
			UnityPro = false;
		}

		offsetx = -0.7f;
		offsety = -0.4f;

		if (string.IsNullOrEmpty(LevelToLoad))
	    {
	        LevelToLoad = gameObject.transform.name;
	    }

		LevelStyle.fontSize = Screen.width / 10;
		LevelStyle.font = (Font)Resources.Load ("Minecrafter");
		LevelStyle.font = (Font)Resources.Load ("Minecrafter");
		LevelStyle.normal.textColor = Color.white;
	}

    // When you click on a cube's square
    private void OnMouseDown()
    {
	    if( !launchController ) {
		    return;
	    }
	    
		// The last character of the name, offset by MenuIndex + 1, forms the unlock key; "Level3"
		// with MenuIndex 1 checks "levelUnlocked5". Only a single-digit suffix is read.
		char indexChar = gameObject.transform.name[gameObject.transform.name.Length - 1];
		int index = int.Parse (indexChar.ToString());

		index = index + (SceneManagement.MenuIndex+1);

	    // The button whose name ends in '1' is always playable.
	    if (PlayerPrefs.GetInt("levelUnlocked" + index.ToString()) == 1 || indexChar == '1')
	    {
	    	//check if unity pro
	    	if (UnityPro == false) {
	    		SceneManagement.Load(LevelToLoad);
	    	}
	    	if (UnityPro == true) {
				managerUI.Loader.LoadAsync(LevelToLoad);
	    	}
			
	    }

    }


}
