/*
 * Clicking this object's collider sets its Animator's GiftOpen flag to true.
 */
using UnityEngine;

public class BoxOpen : MonoBehaviour {

	public void OnMouseDown () {
		GetComponent<Animator> ().SetBool ("GiftOpen", true);
	}
}
