/*
 * Copies every public field of ComponentWithComplexProperties into the proxy and back;
 * shouldBeIgnored is not carried.
 */
using UnityEngine;

public class ComponentWithComplexPropertiesProxy : ComponentProxy {
	public int age;
	public string[] phoneNumbers;
	public Country country;
	public AdditionalData vectors;
	public double time;
	public System.DateTime stamp = new System.DateTime();

	public override Component CopyComponentValuesIntoProxy (Component c)
	{
		ComponentWithComplexProperties component = (ComponentWithComplexProperties)c;
		this.age = component.age;
		// The array and the AdditionalData object are reference types, so after a copy the proxy
		// and the component share the same instances, and an edit through either shows in both.
		this.phoneNumbers = component.phoneNumbers;
		this.country = component.country;
		this.vectors = component.vectors;
		this.time = component.time;
		this.stamp = component.stamp;
		return component;
	}

	public override Component PasteProxyValuesIntoComponent (Component c)
	{
		ComponentWithComplexProperties component = (ComponentWithComplexProperties)c;
		component.age = this.age;
		component.phoneNumbers = this.phoneNumbers;
		component.country = this.country;
		component.vectors = this.vectors;
		component.time = this.time;
		component.stamp = this.stamp;
		return component;
	}
}
