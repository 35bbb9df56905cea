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
		    FPSRigidBodyWalker walker=playerObj.GetComponent<FPSRigidBodyWalker>();
		    walker.climbing=true;
		    if (!playClimbingAudio) {
			    walker.noClimbingSfx =true;
		    }
		    if (Mathf.Abs(walker.inputY)<0.1f && InputComponent.crouchHold) {
			    walker.crouchState=false;
		    }
	    }
    }
    void OnTriggerExit (Collider other)
    {
	    if (other.gameObject.tag=="Player") {
		    FPSRigidBodyWalker walker=playerObj.GetComponent<FPSRigidBodyWalker>();
		    walker.climbing=false;
		    walker.landStartTime=Time.time+0.25f;
		    walker.jumpBtn=false;
		    walker.noClimbingSfx =false;
	    }
    }
}
