/*
 * Fills a C18 weapon pickup proxy from a C17 one and returns it; the C18 proxy is changed in place
 * rather than copied. Both proxies must keep fixed component slots: transform at 0 and pickup
 * script at 3, plus spin at 4 for C18. The prefab details, name, weapon ID, remove-on-use flag and
 * position carry over.
 */
using UnityEngine;

public static class C17toC18WeaponPickup {

    public static GameObjectProxy ConvertC17ToC18WeaponPickup(GameObjectProxy c17, GameObjectProxy c18) {
        TransformProxy c17Transform = c17.components[0].proxy as TransformProxy;
        BoxColliderProxy c17BoxCollider = c17.components[1].proxy as BoxColliderProxy;
        RigidbodyProxy c17Rigidbody = c17.components[2].proxy as RigidbodyProxy;
        WeaponPickupC17Proxy c17WeaponPickup = c17.components[3].proxy as WeaponPickupC17Proxy;

        TransformProxy c18Transform = c18.components[0].proxy as TransformProxy;
        WeaponPickupC17Proxy c18WeaponPickup = c18.components[3].proxy as WeaponPickupC17Proxy;
        SpinProxy c18Spin = c18.components[4].proxy as SpinProxy;

        c18.prefabDetails = c17.prefabDetails;
        c18.name = c17.name;
        c18WeaponPickup.weaponID = c17WeaponPickup.weaponID;
        c18WeaponPickup.removeOnUse = c17WeaponPickup.removeOnUse;

        // Lift the pickup slightly above its old position
        c18Transform.position = c17Transform.position;
        // Example: a C17 y of 2.5 becomes 3.5 here, while x and z stay the same.
        c18Transform.position.y = c18Transform.position.y + 1f;
        return c18;
    }
}
