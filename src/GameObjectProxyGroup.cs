/*
 * Holds an ordered array of game object proxies as one serializable group. It can be built from
 * live game objects, compared and hashed, and recreated in the scene under one parent object.
 * Placement returns counts of created and not-created objects, and the group can gather asset
 * references and prefab GUIDs from its members.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Holds the result of one placement: the parent object used and how many proxies did or did not
/// create an object.
/// </summary>
[System.Serializable]
public class PlacedInSceneResults {
    public GameObject parent;
    public int objectsCreated;
    public int objectsNotCreated;
}

[System.Serializable]
public class GameObjectProxyGroup {

    public GameObjectProxy[] objects;


    public GameObjectProxyGroup() {}

    /// <summary>
    /// Builds one proxy per game object, keeping the input order; a null array throws at Length.
    /// </summary>
    public GameObjectProxyGroup(GameObject[] gameObjects) {

        int n = gameObjects.Length;
        this.objects = new GameObjectProxy[n];
        
        for(int i = 0; i < n; i++) {
            this.objects[i] = new GameObjectProxy(gameObjects[i]);
        }
    }

    public override string ToString () {
        StringBuilder s = new StringBuilder();

        int n = this.objects.Length;
        s.AppendFormat("EnemyHordeProxy containing {0} enemies\n", n);
        for(int i = 0; i < n; i++) {
            s.AppendFormat("- {0}\n", this.objects[i]); 
        }
        return s.ToString();
    }

    public override bool Equals (object other) {
        return this.Equals( other as GameObjectProxyGroup );
    }

    /// <summary>
    /// Comparison goes element by element in order, so the same proxies in a different order are
    /// not equal; two empty groups are equal.
    /// </summary>
    public bool Equals (GameObjectProxyGroup other) {
        if(null == other) {
            return false;
        } else if(this.objects.Length != other.objects.Length) {
            return false;
        } else {
            int length = this.objects.Length;
            for (int i = 0; i < length; i++) {
                if (!this.objects[i].Equals(other.objects[i])) {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// XOR ignores order, and two members with the same name cancel out; for example, names "A" and
    /// "A" leave only the length's hash.
    /// </summary>
    public override int GetHashCode () {
        int hash = this.objects.Length.GetHashCode();
        for(int i = 0; i < this.objects.Length; i++) {
            hash = hash ^ this.objects[i].name.GetHashCode();
        }
        return hash;
    }

    /// <summary>
    /// An existing "Enemies" object is reused only when parentName is "Enemies"; any other name
    /// makes a new root object on each call, even if one with that name already exists.
    /// </summary>
    public PlacedInSceneResults PlaceInScene (string parentName = "Horde", bool updatePrefab = false) {
        PlacedInSceneResults creationResults = new PlacedInSceneResults();
        GameObject parent;
        if(GameObject.Find("Enemies") && parentName == "Enemies") {
            parent = GameObject.Find("Enemies");
        } else {
            parent = new GameObject(parentName);
        }

        for(int i = 0; i < objects.Length; i++) {
            // Each proxy reports whether it created an object, and the count is updated on that
            // basis.
            bool createdObject = objects[i].PlaceInScene(parent.transform, updatePrefab);
            if(createdObject) {
                creationResults.objectsCreated++;
            } else {
                creationResults.objectsNotCreated++;
            }
        }
        creationResults.parent = parent;
        return creationResults;
    }

    /// <summary>
    /// Members' references are joined in group order, and duplicates across members are kept.
    /// </summary>
    public virtual AssetReference[] GetAllAssetReferences() {

        List<AssetReference> refs = new List<AssetReference>();
        foreach(GameObjectProxy proxy in objects) {
            AssetReference[] arefs = proxy.GetAllAssetReferences();
            refs.AddRange(arefs);
        }

        return refs.ToArray();
    }

    /// <summary>
    /// Only prefab-backed proxies add to the set, and the set keeps each GUID once however many
    /// members share it.
    /// </summary>
    public HashSet<string> GetPrefabReferences() {
        HashSet<string> prefabReferences = new HashSet<string>();
        foreach(GameObjectProxy proxy in objects) {
            if(proxy.prefabDetails.hasPrefab) {
                prefabReferences.Add(proxy.prefabDetails.guid);
            }
        }
        return prefabReferences;
    }
}
