/*
 * Holds a Spin component's speed so it can be copied out and pasted back; equality is an exact
 * float comparison.
 */
using System;
using UnityEngine;

public class SpinProxy : ComponentProxy
{
    public float speed;

    /// <summary>
    /// The cast throws for any other component type.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var spin = (Spin) c;
        speed = spin.speed;
        return spin;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var spin = (Spin)c;
        spin.speed = speed;
        return spin;
    }

    public bool Equals(SpinProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return speed.Equals(other.speed);
    }

    public override bool Equals(object obj) { return Equals(obj as SpinProxy); }
}
