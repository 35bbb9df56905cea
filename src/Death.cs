/*
 * A trigger volume that kills enemies entering it and, when the player falls in, opens the save-me
 * popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Death : MonoBehaviour {

    private UIManager UI;
    public string methodName = "Damage";
    public float damage;
    private CharacterDamage NPCDamage;
    private int numberOfDeaths = 0;

    FPSPlayer player;
    // Use this for initialization
    void Start () {
        UI = Locator.Get<UIManager>();
        player = Locator.Get<FPSPlayer>();
    }

	public void OnTriggerEnter(Collider o) {
		if(o.CompareTag("Enemy")) {
			  // Sent as a message, so an enemy with no Die receiver is left untouched and no error
			  // is raised.
			  o.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
		}

        // The player is looked up once at Start; if it was missing then, a falling player gets no
        // popup.
        if (o.CompareTag("Player") && player)
        {
            if (UI)
            {
                UI.m_SaveLifeButton.FallingDown();
                UI.saveMe.gameObject.SetActive(true);
                Debug.LogFormat(o, "<color=blue> Save popup actived it due to falling </color>");
                
            }
        }
    }
}
