/*
 * A proxy with no fields: copy and paste both return the given component unchanged.
 */
using UnityEngine;

public class HypotheticalComponentBProxy : ComponentProxy {
	public override Component CopyComponentValuesIntoProxy (Component c)
	{
		return c;
	}

	public override Component PasteProxyValuesIntoComponent (Component c)
	{
		return c;
	}
}
