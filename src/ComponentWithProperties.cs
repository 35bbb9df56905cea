/*
 * A test component with two public fields, a bool and an int.
 */
using UnityEngine;

// This kind of component exposes targetable public properties
public class ComponentWithProperties : MonoBehaviour {
	public bool aBool;
	public int anInt;
}
