/*
 * Holds a reference to a MeshFilter's mesh so it can be assigned to another filter and compared;
 * the mesh is kept by reference, not as data.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MeshFilterProxy : ComponentProxy
{
    public Mesh mesh;

    public MeshFilterProxy()
    {

    }

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        MeshFilter a = (MeshFilter)c;
        // Reading MeshFilter.mesh, rather than sharedMesh, gives the filter its own mesh instance.
        mesh = a.mesh;

        return a;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        MeshFilter a = (MeshFilter)c;
        a.mesh = mesh;
        return a;
    }

    public bool Equals(MeshFilterProxy other)
    {
        if (other == null) return false;
        return mesh.Equals(other.mesh);
    }
    public override bool Equals(object obj)
    {
        return this.Equals(obj as MeshFilterProxy);
    }
}
