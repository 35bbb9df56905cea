/*
 * Holds a SphereCollider's trigger flag, center and radius for JSON, copying them out of one
 * collider and pasting them onto another. Each method casts its argument and throws for any other
 * component type.
 */
using System;
using UnityEngine;

public class SphereColliderProxy : ComponentProxy {
    public bool isTrigger;
    public Vector3 center;
    public float radius;

    /// <summary>
    /// The fields keep their type defaults here: not a trigger, center at the origin, radius 0.
    /// </summary>
    public SphereColliderProxy() {
        // a parameterless constructor is required for object deserialization
    }

    public override Component CopyComponentValuesIntoProxy(Component c) {
        SphereCollider sphereCollider = (SphereCollider)c;
        this.isTrigger = sphereCollider.isTrigger;
        this.center = sphereCollider.center;
        this.radius = sphereCollider.radius;
        return sphereCollider;
    }

    public override Component PasteProxyValuesIntoComponent(Component c) {
        SphereCollider sphereCollider = (SphereCollider)c;
        sphereCollider.isTrigger = this.isTrigger;
        sphereCollider.center = this.center;
        sphereCollider.radius = this.radius;
        return sphereCollider;
    }

    public bool Equals (SphereColliderProxy other)
	{
        if (other == null) return false;
        // Vector3.Equals compares the components exactly, without the tolerance that == allows.
        return this.isTrigger.Equals(other.isTrigger) && center.Equals(other.center) && radius.Equals(other.radius);
    }
        
    public override bool Equals (object obj)
	{
        return this.Equals(obj as SphereColliderProxy);
    }
}
