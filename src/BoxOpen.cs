using UnityEngine;

public class BoxOpen : MonoBehaviour {

	public void OnMouseDown (Animator anim) {
		anim.SetBool ("GiftOpen", true);
	}
}
