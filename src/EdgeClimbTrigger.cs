/*
 * While the player stays inside, it pushes them up on every physics step and puts the walker in a
 * climbing, grounded, forward-moving state. On exit it clears climbing and disables its own box
 * collider, which EdgeClimbTriggerActivate re-enables.
 */
using UnityEngine;

public class EdgeClimbTrigger : MonoBehaviour 
{
	private GameObject playerObj;
	public float upwardPullForce = 0.3f;

	void Start () 
	{
		playerObj = Camera.main.transform.GetComponent<CameraKick>().playerObj;
	}

	void OnTriggerStay (Collider other)
	{
		FPSRigidBodyWalker fpsRBWalkerRef = playerObj.GetComponent<FPSRigidBodyWalker>();

		if(other.gameObject.tag == "Player") 
		{    
			// VelocityChange adds upwardPullForce of upward speed on each call, whatever the mass.
			playerObj.GetComponent<Rigidbody>().AddForce(new Vector3(0.0f, upwardPullForce, 0.0f), ForceMode.VelocityChange);
			fpsRBWalkerRef.climbing = true;
			fpsRBWalkerRef.noClimbingSfx = true;
			fpsRBWalkerRef.inputY = 1.0f;
			fpsRBWalkerRef.grounded = true;		
			// Clearing jumpBtn on every step stops a jump from firing while the climb is under
			// way.
			fpsRBWalkerRef.jumpBtn = false;	
		}
	}

	void OnTriggerExit (Collider other)
	{
		FPSRigidBodyWalker fpsRBWalkerRef = playerObj.GetComponent<FPSRigidBodyWalker>();
		
		if(other.gameObject.tag == "Player") 
		{        
			fpsRBWalkerRef.climbing = false;
			fpsRBWalkerRef.noClimbingSfx = false;
			transform.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
