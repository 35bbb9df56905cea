/*
 * Holds a target and a read-only text area for JSON, and is marked to run in edit mode.
 */
using UnityEngine;
using LitJson;

[ExecuteInEditMode]
public class ShowGameObjectAsJson : MonoBehaviour {
	public GameObject target;

	[ReadOnly] // a custom Attribute defined elsewhere in this project
	[TextArea(3, 25)]
	public string result;
}
