/*
 * A test component with one public field and two non-public fields that Unity serializes through
 * SerializeField.
 */
using UnityEngine;

public class ComponentWithPrivateProperties : MonoBehaviour {
	public int publicVar; // has accessor methods will be serialized
	[SerializeField] 
	protected float protectedVar; // has accessor methods but will not be serialized
	[SerializeField] 
	private string privateVar; // does not have accessor methods but will be serialized
}
