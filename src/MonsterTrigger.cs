/*
 * Hides the listed NPCs at start and reveals them when an object tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class MonsterTrigger : MonoBehaviour 
{
	public GameObject[] npcsToTrigger;


	void Start(){
		// ignore all in list
		for (int i = 0; i < npcsToTrigger.Length; i++) {
			if(npcsToTrigger[i])
			{
				npcsToTrigger[i].SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "Player") {
			for (int i = 0; i < npcsToTrigger.Length; i++) {
				if(npcsToTrigger[i])
				{
					npcsToTrigger[i].SetActive(true);
				}
			}
			// Destroying the trigger makes the reveal happen only once.
			Destroy(this.transform.gameObject);
		}
	}
}
