/*
 * Snapshots a MeshRenderer's shadow-receiving and light-probe flags, restores them onto a
 * renderer, and compares snapshots; materials and other renderer settings are left out.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MeshRendererProxy : ComponentProxy
{
    public bool receiveShadows;
    public bool useLightProbes;

    public MeshRendererProxy()
    {

    }

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        MeshRenderer a = (MeshRenderer)c;
        receiveShadows = a.receiveShadows;
        useLightProbes = a.useLightProbes;

        return a;
    }

    /// <summary>
    /// Only these two flags are written, so every other setting on the target renderer keeps
    /// whatever the prefab clone already had.
    /// </summary>
    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        MeshRenderer a = (MeshRenderer)c;
        a.receiveShadows = receiveShadows;
        a.useLightProbes = useLightProbes;

        return a;
    }

    public bool Equals(MeshRendererProxy other)
    {
        if (other == null) return false;
        return receiveShadows.Equals(other.receiveShadows) && useLightProbes.Equals(other.useLightProbes);
    }
    public override bool Equals(object obj)
    {
        return this.Equals(obj as MeshRendererProxy);
    }
}
