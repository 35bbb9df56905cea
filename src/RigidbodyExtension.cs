/*
 * Extension methods that write a RigidbodyProxy onto a Rigidbody and compare two Rigidbodies
 * setting by setting.
 */
using UnityEngine;

public static class RigidbodyExtension
{
	public static void Set (this Rigidbody rigidbody, RigidbodyProxy proxy){
		rigidbody.mass = proxy.mass;
		rigidbody.drag = proxy.drag;
		rigidbody.angularDrag = proxy.angularDrag;
		rigidbody.useGravity = proxy.gravity;
		rigidbody.isKinematic = proxy.isKinematic;
	}

	public static bool Matches(this Rigidbody subject, Rigidbody target){
		if(target == null){ return false; }
		// All five settings must be identical, and the floats are compared exactly.
		return subject.mass == target.mass 
			&& subject.drag == target.drag 
			&& subject.angularDrag == target.angularDrag 
			&& subject.useGravity == target.useGravity 
			&& subject.isKinematic == target.isKinematic; 
		
	}
}
