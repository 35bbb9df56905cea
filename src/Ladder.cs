/*
 * Marks the player as climbing every physics step they stay in this trigger and clears it on exit,
 * optionally muting climb audio and dropping crouch when crouch is held with no vertical input.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {
	private GameObject playerObj;
	private InputControl InputComponent;
	public bool playClimbingAudio=true;
    void Start ()
    {
		// Needs a main camera carrying CameraKick at Start, since the player is found through it.
		playerObj=Camera.main.transform.GetComponent<CameraKick>().playerObj;
		InputComponent=playerObj.GetComponent<InputControl>();
    }
    void OnTriggerStay (Collider other)
    {
	    if (other.gameObject.tag=="Player") {
		    FPSRigidBodyWalker Player=playerObj.GetComponent<FPSRigidBodyWalker>();
		    Player.climbing=true;
		    if (!playClimbingAudio) {
			    Player.noClimbingSfx =true;
		    }
		    if (Mathf.Abs(Player.inputY)<0.1f && InputComponent.crouchHold) {
			    Player.crouchState=false;
		    }
	    }
    }
    void OnTriggerExit (Collider other)
    {
	    if (other.gameObject.tag=="Player") {
		    FPSRigidBodyWalker Player=playerObj.GetComponent<FPSRigidBodyWalker>();
		    Player.climbing=false;
		    Player.landStartTime=Time.time+0.25f;
		    Player.jumpBtn=false;
		    Player.noClimbingSfx =false;
	    }
    }
}
