/*
 * Captures a Rigidbody's mass, drag, angular drag, gravity flag and kinematic flag in public
 * fields so JSON can carry them, then writes them back onto another Rigidbody. A proxy is filled
 * either by a constructor or by CopyComponentValuesIntoProxy, and PasteProxyValuesIntoComponent
 * applies it. Both methods cast their argument and throw if it is not a Rigidbody.
 */
using UnityEngine;

public class RigidbodyProxy : ComponentProxy {
	public float mass;
	public float drag;
	public float angularDrag;
	public bool gravity;
	public bool isKinematic;

	public RigidbodyProxy (float mass, float drag, float angularDrag, bool gravity, bool isKinematic){
		this.mass = mass;
		this.drag = drag;
		this.angularDrag = angularDrag;
		this.gravity = gravity;
		this.isKinematic = isKinematic;
	}

	public RigidbodyProxy (Rigidbody rigidbody) : this(rigidbody.mass,
		                                          rigidbody.drag,
		                                          rigidbody.angularDrag,
		                                          rigidbody.useGravity,
		                                          rigidbody.isKinematic){
	}

	/// <summary>
	/// These defaults match a freshly added Rigidbody: mass 1, no drag, angular drag 0.05, gravity
	/// on, not kinematic.
	/// </summary>
	public RigidbodyProxy() : this(1.0f, 0, 0.05F, true, false){
		// a parameterless constructor is required for object deserialization
	}

	public override Component CopyComponentValuesIntoProxy (Component c)
	{
		Rigidbody rigidbody = (Rigidbody)c;
		this.mass = rigidbody.mass;
		this.drag = rigidbody.drag;
		this.angularDrag = rigidbody.angularDrag;
		this.gravity = rigidbody.useGravity;
		this.isKinematic = rigidbody.isKinematic;
		return rigidbody;
	}

	public override Component PasteProxyValuesIntoComponent (Component c)
	{
		Rigidbody rigidbody = (Rigidbody)c;
		rigidbody.mass = this.mass;
		rigidbody.drag = this.drag;
		rigidbody.angularDrag = this.angularDrag;
		rigidbody.useGravity = this.gravity;
		rigidbody.isKinematic = this.isKinematic;
		return rigidbody;
	}

	public override string ToString ()
	{
		return string.Format ("[RigidbodyProxy] Mass: {0}, Drag: {1}, angularDrag: {2}, gravity: {3}, isKinematic: {4}",
			this.mass, this.drag, this.angularDrag, this.gravity, this.isKinematic);
	}

	// test helper method 
	public bool Equals(RigidbodyProxy rbp) {
		if (rbp == null) return false;
		// Floats are compared exactly, so values that differ only by rounding make the proxies
		// unequal.
		return this.mass == rbp.mass && 
			this.drag == rbp.drag && 
			this.angularDrag == rbp.angularDrag && 
			this.gravity == rbp.gravity && 
			this.isKinematic == rbp.isKinematic;
	}

	public override bool Equals (object obj)
	{
		// A null argument or an object of any other type returns false.
		return this.Equals (obj as RigidbodyProxy);
	}

	public override int GetHashCode ()
	{
		// Only the three floats feed the hash; proxies that are equal have equal floats, so they
		// still hash alike.
		return this.mass.GetHashCode () ^ this.drag.GetHashCode () ^ this.angularDrag.GetHashCode ();
	}
		
}
