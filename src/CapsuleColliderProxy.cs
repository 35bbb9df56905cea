/*
 * Snapshots a CapsuleCollider's trigger flag, center, radius, height and axis, so a saved level
 * can reapply them and tell whether two snapshots match.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CapsuleColliderProxy : ComponentProxy
{
    public bool isTrigger;
    public Vector3 center;
    public float radius;
    public float height;
    /// <summary>
    /// Stored as the raw integer axis index Unity uses for the capsule: 0 for X, 1 for Y, 2 for Z.
    /// </summary>
    public int direction;
    
    public CapsuleColliderProxy()
    {

    }

    /// <summary>
    /// Throws InvalidCastException if given anything but a CapsuleCollider, and returns the same
    /// component it read from.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        CapsuleCollider a = (CapsuleCollider)c;
        isTrigger = a.isTrigger;
        center = a.center;
        radius = a.radius;
        height = a.height;
        direction = a.direction;

        return a;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        CapsuleCollider a = (CapsuleCollider)c;
        a.isTrigger = isTrigger;
        a.center = center;
        a.radius = radius;
        a.height = height;
        a.direction = direction;
                   
        return a;
    }

    public bool Equals(CapsuleColliderProxy other)
    {
        if (other == null) return false;
        // Each field is compared exactly and the chain stops at the first mismatch; a direction of
        // 1 against 2 fails even when all sizes agree.
        return isTrigger.Equals(other.isTrigger) && center.Equals(other.center) && radius.Equals(other.radius) && height.Equals(other.height) && direction.Equals(other.direction);     
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as CapsuleColliderProxy);
    }
}
