/*
 * Holds no values: copy and paste return the component untouched, and any two instances of this
 * exact type compare equal.
 */
using UnityEngine;

public class EnemyStateMachineProxy : ComponentProxy
{
    public override Component CopyComponentValuesIntoProxy(Component c) { return c; }

    public override Component PasteProxyValuesIntoComponent(Component c) { return c; }

    /// <summary>
    /// This is an exact runtime-type match, so a subclass instance is not equal.
    /// </summary>
    public override bool Equals(object obj) { return obj != null && obj.GetType() == typeof(EnemyStateMachineProxy); }
}
