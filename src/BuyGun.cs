/*
 * Shows a gun's price, or "Owned", as a screen-space label above the object, and sells it on
 * click. Start reads the ownership flag, stored in PlayerPrefs under the GameObject's name, and
 * the "Currency" balance. OnMouseDown reads the balance again. If it covers the cost, it stores
 * the flag, deducts the cost, saves and plays a purchase sound. Otherwise it plays a fail sound.
 */
using UnityEngine;

public class BuyGun : MonoBehaviour {

	public int gunCost;
	private string gunName;
	public GUIStyle GunNameStyle;
	public GUIStyle GunBGStyle;
	public GameObject currentObject;
	public float offsetx;
	public float offsety;
	public AudioClip GunClicked;
	public AudioClip CashRegister;
	public AudioClip FailSound;
	Vector3 offset;
	float xpos;
	float ypos;
	float zpos;
	bool isPurchased;
	string gunInfo;
	int goldAmount;
	// Use this for initialization
	void Start () {

		currentObject = transform.gameObject;
		gunName = currentObject.name;
		// Any stored value above zero counts as owned; a missing key reads as 0, so the gun starts
		// unowned.
		isPurchased = PlayerPrefs.GetInt (gunName) > 0 ? true : false;
		goldAmount = PlayerPrefs.GetInt ("Currency");

	    GUI.depth = 2;

		GunNameStyle.fontSize = Screen.width / 45;
		GunBGStyle.fontSize = GunNameStyle.fontSize;
	}
	
	void OnGUI () {


		offset.x = offsetx;
		offset.y = offsety;

		GUI.backgroundColor = new Color(0f, 0f, 0f, 0f);
		Vector3 pos = Camera.main.WorldToScreenPoint(currentObject.transform.position + offset);
		// Two labels shifted two pixels left and right, in the background style, draw an outline
		// behind the main label; Screen.height - pos.y flips WorldToScreenPoint's bottom-up y into
		// GUI's top-down coordinates.
		GUI.Label(new Rect(pos.x + 2f , Screen.height - pos.y + 2f, 1f, 1f), gunInfo, GunBGStyle);
		GUI.Label(new Rect(pos.x - 2f, Screen.height - pos.y + 2f, 1f, 1f), gunInfo, GunBGStyle);
		GUI.Label(new Rect(pos.x, Screen.height - pos.y, 1f, 1f), gunInfo, GunNameStyle);



		if (!isPurchased) {
			gunInfo = gunCost.ToString();
		} else {
			gunInfo = "Owned";
		}
		GUI.Label(new Rect(pos.x , Screen.height - pos.y, 10f, 10f), gunInfo, GunNameStyle);

	}

	void OnMouseDown(){
		// Re-read at click time so gold spent or earned since Start is counted.
		goldAmount = PlayerPrefs.GetInt ("Currency");
		GetComponent<AudioSource>().clip = GunClicked;
		GetComponent<AudioSource>().Play();
		if (!isPurchased) {
			// buy gun
			if (goldAmount >= gunCost ) {
			PlayerPrefs.SetInt (gunName, 1);
			PlayerPrefs.SetInt ("Currency", goldAmount - gunCost);
			PlayerPrefs.Save();
			isPurchased = true;

				GetComponent<AudioSource>().clip = CashRegister;
				GetComponent<AudioSource>().Play();

			} else {
				GetComponent<AudioSource>().clip = FailSound;
				GetComponent<AudioSource>().Play();
			}
		}
	}

}
