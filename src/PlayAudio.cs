/*
 * Plays this object's AudioSource each time the component becomes enabled.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {

	public void OnEnable () {
		AudioSource audio = GetComponent<AudioSource> ();
		audio.Play ();
	}
}
