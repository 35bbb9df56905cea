/*
 * Applies a TransformProxy's world pose and local scale, and compares Transforms by their local values.
 */
using UnityEngine;

public static class TransformExtension
{
	public static void Set(this Transform transform,
		TransformProxy proxy,
	    Transform parent = null){
		transform.position = proxy.position;
		transform.rotation = proxy.rotation;
		transform.localScale = proxy.scale;
		// Reparenting comes after the world writes. The one-argument SetParent keeps the world
		// pose, and the default null parent makes the object a root.
		transform.SetParent (parent);
	}

	public static bool Matches(this Transform subject, Transform target){
		if(target == null){ return false; }
		return subject.localPosition == target.localPosition 
			&& subject.localRotation == target.localRotation
			&& subject.localScale == target.localScale;
	}
}
