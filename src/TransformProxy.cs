/*
 * Records a Transform's world position, world rotation and local scale for JSON, and pastes them
 * back onto a Transform in the same spaces. Equality and hashing let tests compare a live proxy
 * with one parsed from text.
 */
using UnityEngine;

public class TransformProxy : ComponentProxy {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;

	public TransformProxy (Vector3 position, Quaternion rotation, Vector3 scale){
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
	}
		
	public TransformProxy (Transform transform) : this(transform.position,
															  transform.rotation,
															  transform.localScale){
	}

	/// <summary>
	/// The defaults are the identity transform: origin, no rotation, unit scale.
	/// </summary>
	public TransformProxy() : this(Vector3.zero, Quaternion.identity, Vector3.one){
		// a parameterless constructor is required for object deserialization
	}

	public override Component CopyComponentValuesIntoProxy (Component c)
	{
		Transform transform = (Transform)c;
		this.position = transform.position;
		this.rotation = transform.rotation;
		this.scale = transform.localScale;
		return transform;
	}

	public override Component PasteProxyValuesIntoComponent (Component c)
	{
		Transform transform = (Transform)c;
		transform.position = this.position;
		transform.rotation = this.rotation;
		transform.localScale = this.scale;
		return transform;
	}

	public override string ToString ()
	{
		return string.Format ("[TransformProxy] Pos: {0}, Rot: {1}, Scale: {2}",
			this.position, this.rotation, this.scale);
	}

	// test helper method 
	public bool Equals(TransformProxy tp) {
		if (tp == null) return false;
		// Unity's == on Vector3 and Quaternion allows a tiny tolerance, so values that shift
		// slightly through JSON still compare equal.
		return this.position == tp.position && this.rotation == tp.rotation && this.scale == tp.scale;
	}

	public override bool Equals (object obj)
	{
		// A null argument or an object of another type returns false.
		return this.Equals (obj as TransformProxy);
	}

	public override int GetHashCode ()
	{
		return this.rotation.GetHashCode () ^ this.position.GetHashCode () ^ this.scale.GetHashCode ();
	}
		
}
