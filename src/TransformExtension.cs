/*
 * Applies a TransformProxy as local values and compares Transforms by their local values.
 */
using UnityEngine;

public static class TransformExtension
{
	public static void Set(this Transform transform,
		TransformProxy proxy,
	    Transform parent = null){
		transform.localPosition = proxy.position;
		transform.localRotation = proxy.rotation;
		transform.localScale = proxy.scale;
		// Reparenting comes after the local writes. The one-argument SetParent keeps the world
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
