/*
 * A proxy for a component with nothing to copy: both methods return the component untouched.
 */
using UnityEngine;

public class ComponentWithNoPropertiesProxy : ComponentProxy {
	public override Component CopyComponentValuesIntoProxy (Component c)
	{
		return c;
	}

	public override Component PasteProxyValuesIntoComponent (Component c)
	{
		return c;
	}
}
