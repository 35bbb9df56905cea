/*
 * Carries the public field of ComponentWithPrivateProperties directly, and its protected and
 * private fields by name through GetFieldValue and SetFieldValue. Equality compares all three
 * values.
 */
using System;
using UnityEngine;

public class ComponentWithPrivatePropertiesProxy : ComponentProxy {
	public int publicVar;
	public float protectedVar;
	public string privateVar;


	override public Component CopyComponentValuesIntoProxy(Component c){
		ComponentWithPrivateProperties component = (ComponentWithPrivateProperties)c;
		// Logs the same object twice, before and after the cast.
		Debug.Log (c);
		Debug.Log (component);

		this.publicVar = component.publicVar;
		// These names must match the component's field declarations. The returned objects are cast
		// to float and string, and unboxing to float throws if the value is not a float.
		this.protectedVar = (float)GetFieldValue (component, "protectedVar");
		this.privateVar = (string)GetFieldValue (component, "privateVar");
		return component;
	}

	override public Component PasteProxyValuesIntoComponent(Component c){
		ComponentWithPrivateProperties component = (ComponentWithPrivateProperties)c;
		component.publicVar = this.publicVar;
		this.SetFieldValue (component, "protectedVar", this.protectedVar);
		this.SetFieldValue (component, "privateVar", this.privateVar);
		return component;
	}

	public bool Equals (ComponentWithPrivatePropertiesProxy other)
	{
		if (other == null) return false;
		return this.publicVar.Equals (other.publicVar) && 
			this.protectedVar.Equals (other.protectedVar) && 
			this.privateVar.Equals (other.privateVar);
	}

	public override bool Equals (object obj)
	{
		return this.Equals (obj as ComponentWithPrivatePropertiesProxy);
	}
}
