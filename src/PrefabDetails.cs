/*
 * Records which prefab asset a scene object was instantiated from, as an asset path and GUID, and
 * loads that prefab again later from the GUID. It relies on UnityEditor APIs, so it works only
 * inside the editor.
 */
using System;

using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class PrefabDetails
{
    public bool hasPrefab;
    public string guid;
    public string assetPath;

    public PrefabDetails()
    {
    }

    public void SetDetailsForPrefabOfObject(UnityEngine.Object obj)
    {
        // Fields are reset first, so an object without a prefab never keeps details from an
        // earlier call.
        hasPrefab = false;
        guid = string.Empty;
        assetPath = string.Empty;

        UnityEngine.Object prefab = PrefabUtility.GetPrefabParent(obj);
        if (prefab == null) return;

        hasPrefab = true;
        assetPath = AssetDatabase.GetAssetPath(prefab);
        guid = AssetDatabase.AssetPathToGUID(assetPath);
    }

    public GameObject FindPrefab()
    {
        if (!hasPrefab) return null;
        // The lookup goes through the GUID rather than the stored path, so a prefab that was moved
        // or renamed is still found; assetPath is kept for messages.
        return AssetDatabase.LoadAssetAtPath<GameObject>(AssetDatabase.GUIDToAssetPath(guid));
    }

    public bool Equals(PrefabDetails other)
    {
        if (other == null) return false;
        return hasPrefab == other.hasPrefab && guid == other.guid && assetPath == other.assetPath;
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as PrefabDetails);
    }

    public override string ToString()
    {
        return string.Format("[PrefabDetails] hasPrefab: {0}, assetPath: {1}, guid: {2}",
            hasPrefab, assetPath, guid);
    }

    public string ToHelpfulStringForMissingPrefab()
    {
        return string.Format("Could not find prefab at assetPath: {0}, guid: {1}", assetPath, guid);
    }
}
