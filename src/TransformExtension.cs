/*
 * Applies a TransformProxy's world pose and local scale, and compares Transforms by their local values.
 */
using UnityEngine;

public static class TransformExtension
{
	public static void Set(this Transform transform,
		TransformProxy proxy,
	    Transform parent = null){
		// Reparenting comes first, so the world pose and local scale written after it stay as the
		// proxy gives them; the default null parent makes the object a root.
		transform.SetParent (parent);
		transform.position = proxy.position;
		transform.rotation = proxy.rotation;
		transform.localScale = proxy.scale;
	}

	public static bool Matches(this Transform subject, Transform target){
		if(target == null){ return false; }
		return subject.localPosition == target.localPosition 
			&& subject.localRotation == target.localRotation
			&& subject.localScale == target.localScale;
	}
}
