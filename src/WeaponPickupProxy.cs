/*
 * Moves a WeaponPickup's integer weapon number and removeOnUse flag between the component and the
 * proxy, and compares proxies on both.
 */
using System;
using UnityEngine;

public class WeaponPickupProxy : ComponentProxy
{
    public int weaponNumber;
    public bool removeOnUse;
    /// <summary>
    /// Identifies the weapon by number rather than by WeaponID enum; the cast throws for any other
    /// component type.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var weaponPickup = (WeaponPickup)c;
        weaponNumber = weaponPickup.weaponNumber;
        removeOnUse = weaponPickup.removeOnUse;
        return weaponPickup;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var weaponPickup = (WeaponPickup)c;
        weaponPickup.weaponNumber = weaponNumber;
        weaponPickup.removeOnUse = removeOnUse;
        return weaponPickup;
    }

    public bool Equals(WeaponPickupProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return weaponNumber.Equals(other.weaponNumber) && removeOnUse.Equals(other.removeOnUse);
    }

    /// <summary>
    /// Null or another type yields false through the as cast.
    /// </summary>
    public override bool Equals(object obj) { return Equals(obj as WeaponPickupProxy); }
}
