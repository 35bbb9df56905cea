/*
 * Hides every listed NPC at start, and ActivateObject shows them all again, skipping empty slots;
 * this script never destroys the trap, so activation can repeat.
 */
using UnityEngine;

public class MonsterItemTrap : MonoBehaviour {

    public GameObject[] npcsToTrigger;


    void Start() {
        // ignore all in list
        for (int i = 0; i < npcsToTrigger.Length; i++) {
            if (npcsToTrigger[i]) {
                npcsToTrigger[i].SetActive(false);
            }
        }
    }

    void ActivateObject() {
        for (int i = 0; i < npcsToTrigger.Length; i++) {
            if (npcsToTrigger[i]) {
                npcsToTrigger[i].SetActive(true);
            }
        }
    }
}
