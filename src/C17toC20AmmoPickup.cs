/*
 * Moves an ammo pickup's data from a C17 proxy into a C20 proxy and returns the C20 proxy, changed
 * in place. It first logs the component lists of both proxies to help check slot layouts. It then
 * reads fixed slots from each, carries over prefab details, name, transform, weapon ID and ammo
 * amount, and leaves the C20 collider and rigidbody as they are.
 */
using UnityEngine;

public static class C17toC20AmmoPickup {

    public static GameObjectProxy ConvertC17ToC20AmmoPickup(GameObjectProxy c17, GameObjectProxy c20) {
        // Each entry is followed by ", ", so the logged list always ends with a trailing
        // separator.
        string c17ComponentList = string.Empty;
        for (int i = 0; i < c17.components.Length; i++) {
            c17ComponentList = c17ComponentList + c17.components[i] + ", ";
        }
        Debug.LogFormat("C17Components: {0},{1}", c17.components.Length, c17ComponentList);

        TransformProxy c17Transform = c17.components[0].proxy as TransformProxy;
        BoxColliderProxy c17BoxCollider = c17.components[1].proxy as BoxColliderProxy;
        // Slot 3 must hold an AmmoPickupC17Proxy; otherwise the cast yields null and the weapon ID
        // copy below throws.
        AmmoPickupC17Proxy c17AmmoPickup = c17.components[3].proxy as AmmoPickupC17Proxy;
        RigidbodyProxy c17Rigidbody = c17.components[2].proxy as RigidbodyProxy;
        MeshFilterProxy c17MeshFilter = c17.components[4].proxy as MeshFilterProxy;
        MeshRendererProxy c17MeshRenderer = c17.components[5].proxy as MeshRendererProxy;

        string c20ComponentList = string.Empty;
        for (int i = 0; i < c20.components.Length; i++) {
            c20ComponentList = c20ComponentList + c20.components[i] + ", ";
        }
        Debug.LogFormat("C20Components: {0},{1}", c20.components.Length, c20ComponentList);

        TransformProxy c20Transform = c20.components[0].proxy as TransformProxy;
        BoxColliderProxy c20BoxCollider = c20.components[1].proxy as BoxColliderProxy;
        RigidbodyProxy c20Rigidbody = c20.components[2].proxy as RigidbodyProxy;
        AmmoPickupC17Proxy c20AmmoPickup = c20.components[3].proxy as AmmoPickupC17Proxy;

        c20.prefabDetails = c17.prefabDetails;
        c20.name = c17.name;
        // Reference assignment: afterwards both proxies share one TransformProxy instance, so
        // editing either proxy's transform changes both.
        c20.components[0].proxy = c17Transform;
        c20AmmoPickup.weaponID = c17AmmoPickup.weaponID;
        c20AmmoPickup.ammoToAdd = c17AmmoPickup.ammoToAdd;
        return c20;
    }
}
