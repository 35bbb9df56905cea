/*
 * A test component that mixes an array, a nested serializable class of vectors, a double and a
 * DateTime. shouldBeIgnored is private and is absent from its proxy.
 */
using System;
using UnityEngine;

[Serializable]
public class AdditionalData {
	public Vector2 v2;
	public Vector3 v3;
	public Vector4 v4;
}

public class ComponentWithComplexProperties : MonoBehaviour {
	public int age;
	public string[] phoneNumbers;
	public Country country;
	public AdditionalData vectors;
	float shouldBeIgnored;
	public double time;
	public DateTime stamp = new DateTime();
}
