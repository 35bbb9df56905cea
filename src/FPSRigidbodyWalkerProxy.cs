/*
 * Copies four movement values of an FPSRigidBodyWalker (walk, slow-walk and sprint speed, and
 * stair height) to and from the proxy. The proxy can be compared with another proxy or directly
 * with a live walker.
 */
using System;
using UnityEngine;

public class FPSRigidBodyWalkerProxy : ComponentProxy
{
    public float walkSpeed = 4f;
    public float m_SlowWalkSpeed = 2f;
    public float sprintSpeed = 9f;
    public float stairHeight = 1.0f;

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var walker = (FPSRigidBodyWalker)c;
        walkSpeed = walker.walkSpeed;
        m_SlowWalkSpeed = walker.m_SlowWalkSpeed;
        sprintSpeed = walker.sprintSpeed;
        stairHeight = walker.stairHeight;
        return walker;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var walker = (FPSRigidBodyWalker)c;
        walker.walkSpeed = walkSpeed;
        walker.m_SlowWalkSpeed = m_SlowWalkSpeed;
        walker.sprintSpeed = sprintSpeed;
        walker.stairHeight = stairHeight;
        return walker;
    }
    /// <summary>
    /// Compares the proxy with a component directly, so a walker's current values can be checked
    /// without copying first. Unity's overloaded == also treats a destroyed walker as null.
    /// </summary>
    public bool Equals(FPSRigidBodyWalker other)
    {
        if (other == null) return false;

        return walkSpeed.Equals(other.walkSpeed) && m_SlowWalkSpeed.Equals(other.m_SlowWalkSpeed) &&
               sprintSpeed.Equals(other.sprintSpeed) && stairHeight.Equals(other.stairHeight);
    }

    public bool Equals(FPSRigidBodyWalkerProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return walkSpeed.Equals(other.walkSpeed) && m_SlowWalkSpeed.Equals(other.m_SlowWalkSpeed) &&
               sprintSpeed.Equals(other.sprintSpeed) && stairHeight.Equals(other.stairHeight);
    }

    /// <summary>
    /// Only the proxy overload is reached: a walker passed as object fails the as cast and yields
    /// false.
    /// </summary>
    public override bool Equals(object obj) { return Equals(obj as FPSRigidBodyWalkerProxy); }
}
