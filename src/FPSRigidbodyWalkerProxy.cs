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
        var exploder = (FPSRigidBodyWalker)c;
        walkSpeed = exploder.walkSpeed;
        m_SlowWalkSpeed = exploder.m_SlowWalkSpeed;
        sprintSpeed = exploder.sprintSpeed;
        stairHeight = exploder.stairHeight;
        return exploder;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var exploder = (FPSRigidBodyWalker)c;
        exploder.walkSpeed = walkSpeed;
        exploder.m_SlowWalkSpeed = m_SlowWalkSpeed;
        exploder.sprintSpeed = sprintSpeed;
        exploder.stairHeight = stairHeight;
        return exploder;
    }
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

    public override bool Equals(object obj) { return Equals(obj as FPSRigidBodyWalkerProxy); }
}
