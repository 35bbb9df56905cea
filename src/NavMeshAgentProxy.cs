/*
 * Mirrors thirteen NavMeshAgent settings covering shape, movement, avoidance, path handling and
 * the area mask. Copy and paste walk the same fields in the same order, and Equals compares all of
 * them exactly.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class NavMeshAgentProxy : ComponentProxy
{
    public float radius;
    public float height;
    public float baseOffset;
    public float speed;
    public float angularSpeed;
    public float acceleration;
    public float stoppingDistance;
    public bool autoBraking;
    public UnityEngine.AI.ObstacleAvoidanceType obstacleAvoidanceType;
    public int avoidancePriority;
    public bool autoTraverseOffMeshLink;
    public bool autoRepath;
    /// <summary>
    /// A bit field over navigation areas; for example, 1 | 4 = 5 lets the agent use areas 0 and 2.
    /// </summary>
    public int areaMask;


    public NavMeshAgentProxy()
    {

    }

    /// <summary>
    /// Only configuration is captured; runtime state such as destination, velocity and the current
    /// path is not.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        UnityEngine.AI.NavMeshAgent a = (UnityEngine.AI.NavMeshAgent)c;
        radius = a.radius;
        height = a.height;
        baseOffset = a.baseOffset;
        speed = a.speed;
        angularSpeed = a.angularSpeed;
        acceleration = a.acceleration;
        stoppingDistance = a.stoppingDistance;
        autoBraking = a.autoBraking;
        obstacleAvoidanceType = a.obstacleAvoidanceType;
        avoidancePriority = a.avoidancePriority;
        autoTraverseOffMeshLink = a.autoTraverseOffMeshLink;
        autoRepath = a.autoRepath;
        areaMask = a.areaMask;

        return a;
    }

    /// <summary>
    /// The cast throws for anything but a NavMeshAgent, and values are written without validation,
    /// so they reach the agent exactly as captured.
    /// </summary>
    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        UnityEngine.AI.NavMeshAgent a = (UnityEngine.AI.NavMeshAgent)c;
        a.radius = radius;
        a.height = height;
        a.baseOffset = baseOffset;
        a.speed = speed;
        a.angularSpeed = angularSpeed;
        a.acceleration = acceleration;
        a.stoppingDistance = stoppingDistance;
        a.autoBraking = autoBraking;
        a.obstacleAvoidanceType = obstacleAvoidanceType;
        a.avoidancePriority = avoidancePriority;
        a.autoTraverseOffMeshLink = autoTraverseOffMeshLink;
        a.autoRepath = autoRepath;
        a.areaMask = areaMask;

        return a;
    }

    /// <summary>
    /// avoidancePriority and areaMask compare as ints, and the float fields compare exactly, so any
    /// rounding drift between snapshots makes them differ.
    /// </summary>
    public bool Equals(NavMeshAgentProxy other)
    {
        if (other == null) return false;
        return radius.Equals(other.radius) && height.Equals(other.height) && baseOffset.Equals(other.baseOffset) && 
            speed.Equals(other.speed) && angularSpeed.Equals(other.angularSpeed) && acceleration.Equals(other.acceleration) && 
            stoppingDistance.Equals(other.stoppingDistance) && autoBraking.Equals(other.autoBraking) && 
            obstacleAvoidanceType.Equals(other.obstacleAvoidanceType) && avoidancePriority.Equals(other.avoidancePriority) && 
            autoTraverseOffMeshLink.Equals(other.autoTraverseOffMeshLink) && autoRepath.Equals(other.autoRepath) && 
            areaMask.Equals(other.areaMask);
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as NavMeshAgentProxy);
    }
}
