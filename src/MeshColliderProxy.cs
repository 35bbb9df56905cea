/*
 * Snapshots a MeshCollider's convex and trigger flags for restoring onto a matching collider and
 * for comparison; the collider's mesh itself is not captured.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MeshColliderProxy : ComponentProxy
{
    public bool convex;
    public bool isTrigger;

    public MeshColliderProxy()
    {

    }

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        MeshCollider a = (MeshCollider)c;
        convex = a.convex;
        isTrigger = a.isTrigger;
        return a;
    }

    /// <summary>
    /// convex is written before isTrigger, so the trigger flag lands on a collider that already has
    /// its saved convex setting.
    /// </summary>
    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        MeshCollider a = (MeshCollider)c;
        a.convex = convex;
        a.isTrigger = isTrigger;
        return a;
    }

    public bool Equals(MeshColliderProxy other)
    {
        if (other == null) return false;
        return convex.Equals(other.convex) && isTrigger.Equals(other.isTrigger);
    }
    public override bool Equals(object obj)
    {
        return this.Equals(obj as MeshColliderProxy);
    }
}
