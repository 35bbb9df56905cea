/*
 * Checks that a ComponentWithProperties survives a JSON round trip. Its values are copied into a
 * proxy, serialized, parsed and pasted onto the destination, then read back so the JSON before and
 * after can be compared as strings.
 */
using System;
using UnityEngine;
using LitJson;

public class TestCloneComponentWithPropertiesProxy : MonoBehaviour {
	public GameObject sourceObject;
	public GameObject destinationObject;
	public string componentName; 
	public int componentIndex;

	void Start () {
		Component copyFromHere = GetComponent (sourceObject, componentName, componentIndex);

		ComponentProxy proxyObject = new ComponentWithPropertiesProxy ();
		proxyObject.CopyComponentValuesIntoProxy (copyFromHere);

		string jsonBeforeConversion = JsonMapper.ToJson (proxyObject, JsonOptions.None);

		ComponentProxy recovered = JsonMapper.ToObject<ComponentWithPropertiesProxy> (jsonBeforeConversion, JsonOptions.None);

		Component applyTo = GetComponent (destinationObject, componentName, componentIndex);

		Component applyReturnee = recovered.PasteProxyValuesIntoComponent (applyTo);

		// just use this to get the JSON - what a waste 
		ComponentProxy test = new ComponentWithPropertiesProxy ();
		// Both JSON strings come from the same proxy type, so string equality shows that every
		// field matched.
		test.CopyComponentValuesIntoProxy (applyReturnee);

		string jsonAfterConversion = JsonMapper.ToJson (test, JsonOptions.None);

		IntegrationTestEx.PassIfEqual(jsonBeforeConversion, jsonAfterConversion);
	}

	private Component GetComponent(GameObject go, string name, int index=0){
		var components = go.GetComponents (Type.GetType (name));
		// Example: index 1 on an object with one such component gives Length 1, which is not
		// greater than 1, so the result is null; pasting onto null then throws.
		if(components.Length > index){
			return components [index];
		} else {
			return null;
		}
	}

}
