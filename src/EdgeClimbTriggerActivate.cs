/*
 * Re-enables the climb trigger whenever any collider enters here.
 */
using UnityEngine;

public class EdgeClimbTriggerActivate : MonoBehaviour 
{
	public BoxCollider triggerToActivate;
	
	void OnTriggerEnter (Collider other)
	{
		triggerToActivate.enabled = true;
	}
}
