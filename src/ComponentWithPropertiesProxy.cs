/*
 * Copies aBool and anInt from a ComponentWithProperties into the proxy and back; the casts throw
 * for any other component type.
 */
using UnityEngine;

public class ComponentWithPropertiesProxy : ComponentProxy {

	public bool aBool;

	public int anInt;

	public override Component CopyComponentValuesIntoProxy (Component c)
	{
		ComponentWithProperties component = (ComponentWithProperties)c; 
		this.aBool = component.aBool;
		this.anInt = component.anInt;
		return component;
	}

	public override Component PasteProxyValuesIntoComponent (Component c)
	{
		ComponentWithProperties component = (ComponentWithProperties)c; 
		component.aBool = this.aBool;
		component.anInt = this.anInt;
		return component;
	}
}
