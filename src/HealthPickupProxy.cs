/*
 * Carries a HealthPickup's healthToAdd between the component and the proxy; the value is 25 until
 * a copy runs.
 */
using System;
using UnityEngine;

public class HealthPickupProxy : ComponentProxy
{
    public float healthToAdd = 25f;
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var pickup = (HealthPickup)c;
        healthToAdd = pickup.healthToAdd;
        return pickup;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var pickup = (HealthPickup)c;
        pickup.healthToAdd = healthToAdd;
        return pickup;
    }

    public bool Equals(HealthPickupProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        // Exact float match, so 25f and 25.0001f are unequal.
        return healthToAdd.Equals(other.healthToAdd);
    }

    public override bool Equals(object obj) { return Equals(obj as HealthPickupProxy); }
}
