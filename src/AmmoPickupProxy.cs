/*
 * Copies an AmmoPickup's weapon number and ammo amount to and from the proxy, and compares proxies
 * on those two values.
 */
using System;
using UnityEngine;

public class AmmoPickupProxy : ComponentProxy
{
    public int weaponNumber;
    public int ammoToAdd = 1;
    /// <summary>
    /// Any component that is not an AmmoPickup makes the cast throw; on success the same component
    /// is returned after reading.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var ammoPickup = (AmmoPickup)c;
        weaponNumber = ammoPickup.weaponNumber;
        ammoToAdd = ammoPickup.ammoToAdd;
        return ammoPickup;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var ammoPickup = (AmmoPickup)c;
        ammoPickup.weaponNumber = weaponNumber;
        ammoPickup.ammoToAdd = ammoToAdd;
        return ammoPickup;
    }

    public bool Equals(AmmoPickupProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return weaponNumber.Equals(other.weaponNumber) && ammoToAdd.Equals(other.ammoToAdd);
    }

    public override bool Equals(object obj) { return Equals(obj as AmmoPickupProxy); }
}
