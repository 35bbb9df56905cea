/*
 * Deactivates its GameObject one second after every enable, so each activation shows the effect
 * briefly.
 */
using UnityEngine;
using System.Collections;

public class fireParticleFX : MonoBehaviour {
	Coroutine	disableObject;

	void OnEnable(){
		disableObject = StartCoroutine ("disableFX");
	}

	IEnumerator disableFX(){
		yield return new WaitForSeconds (1.0f);
		gameObject.SetActive (false);
	}
}
