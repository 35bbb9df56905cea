/*
 * Snapshots a BoxCollider's trigger flag, center and size, so the values can be restored onto a
 * matching collider and compared with another snapshot.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BoxColliderProxy : ComponentProxy
{
    public bool isTrigger;
    public Vector3 center;
    public Vector3 size;
    
    public BoxColliderProxy()
    {

    }

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        BoxCollider a = (BoxCollider)c;
        isTrigger = a.isTrigger;
        center = a.center;
        size = a.size;

        return a;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        BoxCollider a = (BoxCollider)c;
        a.isTrigger = isTrigger;
        a.center = center;
        a.size = size;
        
        return a;
    }

    public bool Equals(BoxColliderProxy other)
    {
        if (other == null) return false;
        // Vector3.Equals compares components exactly, so centers of (0, 0.5, 0) and (0, 0.5000001,
        // 0) are not equal.
        return isTrigger.Equals(other.isTrigger) && center.Equals(other.center) && size.Equals(other.size);
    }
    public override bool Equals(object obj)
    {
        return this.Equals(obj as BoxColliderProxy);
    }
}
