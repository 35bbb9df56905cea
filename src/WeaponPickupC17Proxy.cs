/*
 * Moves a WeaponPickupC17's weapon ID and removeOnUse flag between the component and the proxy,
 * and compares proxies on both.
 */
using System;
using UnityEngine;

public class WeaponPickupC17Proxy : ComponentProxy
{
    public WeaponID weaponID;
    public bool removeOnUse;
    /// <summary>
    /// Unlike AmmoPickupC17Proxy, no weapon number is derived here; only the enum is kept.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var weaponPickup = (WeaponPickupC17)c;
        weaponID = weaponPickup.weaponID;
        removeOnUse = weaponPickup.removeOnUse;
        return weaponPickup;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var weaponPickup = (WeaponPickupC17)c;
        weaponPickup.weaponID = weaponID;
        weaponPickup.removeOnUse = removeOnUse;
        return weaponPickup;
    }

    public bool Equals(WeaponPickupC17Proxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        // Both values must match for two proxies to be equal.
        return weaponID.Equals(other.weaponID) && removeOnUse.Equals(other.removeOnUse);
    }

    public override bool Equals(object obj) { return Equals(obj as WeaponPickupC17Proxy); }
}
