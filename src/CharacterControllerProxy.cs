/*
 * Snapshots a CharacterController's slope limit, capsule shape and step offset, pastes them back
 * onto a controller, and compares snapshots field by field.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterControllerProxy : ComponentProxy
{
    public float slopeLimit;
    public Vector3 center;
    public float radius;
    public float height;

    public float stepOffset;

    public CharacterControllerProxy()
    {

    }

    /// <summary>
    /// Only these five properties are read. Other controller settings stay out of the snapshot, and
    /// PasteProxyValuesIntoComponent leaves them untouched on the target.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        CharacterController a = (CharacterController)c;
        slopeLimit = a.slopeLimit;
        center = a.center;
        radius = a.radius;
        height = a.height;

        stepOffset = a.stepOffset;

        return a;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        CharacterController a = (CharacterController)c;
        a.slopeLimit = slopeLimit;
        a.center = center;
        a.radius = radius;
        a.height = height;

        a.stepOffset = stepOffset;

        return a;
    }

    public bool Equals(CharacterControllerProxy other)
    {
        if (other == null) return false;
        // Floats are compared exactly, so a slopeLimit of 45 against 45.0001 makes the snapshots
        // differ.
        return 
            slopeLimit.Equals(other.slopeLimit) && 
            center.Equals(other.center) && radius.Equals(other.radius) && height.Equals(other.height) &&
            stepOffset.Equals(other.stepOffset);
    }
    public override bool Equals(object obj)
    {
        return this.Equals(obj as CharacterControllerProxy);
    }
}
