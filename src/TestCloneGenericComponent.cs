/*
 * Runs the same round-trip check, but the proxy class is chosen at run time from componentName, so
 * any component with a matching proxy class can be tested. The proxy is wrapped in a holder and
 * written with type hints so its concrete class survives JSON. The pasted component is then read
 * into a second fresh proxy, and the two JSON strings must be equal.
 */
using System;
using UnityEngine;
using LitJson;

public class TestCloneGenericComponent : MonoBehaviour {
	public GameObject sourceObject;
	public GameObject destinationObject;
	public string componentName; 
	public int componentIndex;

	// This is necessary so that serialization preserves the type of 
	// the object that we want to encapsulate
	public class ComponentProxyHolder 
	{
		public ComponentProxy proxy;
	}

	// NOTE This demonstration works only because all ComponentProxy objects
	// are constructed without any arguments
	void Start () {
		var holder = new ComponentProxyHolder();
		// Since we're polymorphic, we only know what the right
		// concrete class is once "componentName" has been provided
		holder.proxy = CreateProxyObjectFromComponentName ();
		Component copyFromHere = GetComponent (sourceObject, componentName, componentIndex);
		holder.proxy.CopyComponentValuesIntoProxy (copyFromHere);

		string jsonBeforeConversion = JsonMapper.ToJson(holder, new JsonWriter{ TypeHinting = true});

		var recoveredHolder
			= JsonMapper.ToObject<ComponentProxyHolder> (new JsonReader(jsonBeforeConversion){ TypeHinting = true});
		Component applyTo = GetComponent (destinationObject, componentName, componentIndex);

		Component applyReturnee = recoveredHolder.proxy.PasteProxyValuesIntoComponent (applyTo);

		// just use this to get the JSON - what a waste 
		ComponentProxyHolder testHolder = new ComponentProxyHolder();
		testHolder.proxy = CreateProxyObjectFromComponentName ();
		testHolder.proxy.CopyComponentValuesIntoProxy (applyReturnee);

		string jsonAfterConversion 
			= JsonMapper.ToJson(testHolder, new JsonWriter{ TypeHinting = true});

		IntegrationTestEx.PassIfEqual(jsonBeforeConversion, jsonAfterConversion);
	}

	private Component GetComponent(GameObject go, string name, int index=0){
		var components = go.GetComponents (Type.GetType (name));
		// Null comes back when the object has fewer than index + 1 matching components.
		if(components.Length > index){
			return components [index];
		} else {
			return null;
		}
	}

	private ComponentProxy CreateProxyObjectFromComponentName(){
		// Example: "ComponentWithProperties" resolves to "ComponentWithPropertiesProxy". If no
		// such type is found, Type.GetType returns null and CreateInstance throws
		// ArgumentNullException.
		var proxyType = Type.GetType (componentName + "Proxy");
		return (ComponentProxy) Activator.CreateInstance (proxyType);
	}

}
