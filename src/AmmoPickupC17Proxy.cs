/*
 * Carries the weapon ID, weapon number and ammo count of an AmmoPickupC17 component, and logs both
 * directions of the transfer to the Unity console.
 */
using System;
using UnityEngine;

public class AmmoPickupC17Proxy : ComponentProxy
{
    public WeaponID weaponID;
    public int weaponNumber;
    public int ammoToAdd = 1;

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var ammoPickup = (AmmoPickupC17)c;
        weaponID = ammoPickup.weaponID;
        // The number is taken from the enum's underlying integer, not from the component's
        // weaponNumber, so after a paste the two agree: an ID whose value is 4 yields weaponNumber
        // 4.
        weaponNumber = ((int) ammoPickup.weaponID);
        ammoToAdd = ammoPickup.ammoToAdd;
        // The log prints the component's values, so the number shown is the component's own
        // weaponNumber, not the derived one.
        Debug.LogFormat("Input: weaponID {0}, Number: {1}, ammo {2}", ammoPickup.weaponID, ammoPickup.weaponNumber, ammoPickup.ammoToAdd);
        return ammoPickup;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var ammoPickup = (AmmoPickupC17) c;
        ammoPickup.weaponID = weaponID;
        ammoPickup.weaponNumber = weaponNumber;
        ammoPickup.ammoToAdd = ammoToAdd;
        Debug.LogFormat("Output: weaponID {0}, Number: {1}, ammo {2}", ammoPickup.weaponID, ammoPickup.weaponNumber, ammoPickup.ammoToAdd);
        return ammoPickup;
    }

    public bool Equals(AmmoPickupC17Proxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return weaponID.Equals(other.weaponID) && weaponNumber.Equals(other.weaponNumber) &&
               ammoToAdd.Equals(other.ammoToAdd);
    }

    public override bool Equals(object obj) { return Equals(obj as AmmoPickupC17Proxy); }
}
