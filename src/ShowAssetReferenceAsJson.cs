/*
 * Whenever the inspector validates, jsonText is set to a fixed text, whatever source holds.
 */
using UnityEngine;

public class ShowAssetReferenceAsJson : MonoBehaviour {
	public Object source;

	[ReadOnly] // a custom Attribute defined elsewhere in this project
	[TextArea(3, 20)]
	public string jsonText;

	void OnValidate(){
		jsonText = ":-(";
	}
}
