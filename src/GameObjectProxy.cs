/*
 * Captures a scene object as its name, an ordered list of per-component snapshots and the prefab
 * it came from, then rebuilds it later by instantiating that prefab and pasting the snapshots
 * back. Capture builds a ComponentDetails for each component and skips mesh and rigidbody types.
 * Placement first lets Converter substitute a replacement proxy, then requires the clone's
 * component names to match the proxy's, in order, before pasting. When a step fails, a named empty
 * object is left under the parent so the problem shows in the hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameObjectProxy
{
    public string name;
    public ComponentDetails[] components;
    public PrefabDetails prefabDetails = new PrefabDetails();

    /// <summary>
    /// Types captured as ignored: their slots keep a name for order checks but carry no values.
    /// </summary>
    private string[] componentsToIgnore = new string[] { "MeshFilter", "MeshRenderer", "Rigidbody" };

    // Create this proxy from an existing game object
    public GameObjectProxy(GameObject gameObject)
    {
        CopyComponentsIntoProxyObjects(gameObject);
    }

    // Create an empty GameObject proxy
    public GameObjectProxy()
    {
        name = "uninitialized";
    }

    //Create from proxies
    public GameObjectProxy(ComponentProxy[] desiredComponents)
    {
        // Here name and prefabDetails stay at their defaults (a null name and no prefab), so
        // PlaceInScene on such a proxy takes the missing-prefab path.
        components = new ComponentDetails[desiredComponents.Length];
        for (int i = 0; i < desiredComponents.Length; i++)
        {
            components[i] = new ComponentDetails(desiredComponents[i]);
        }
    }

    void CopyComponentsIntoProxyObjects(GameObject gameObject)
    {
        name = gameObject.name;

        // Components come back in the object's own order, and PasteProxyObjectsIntoComponents
        // later matches them to these slots by index.
        Component[] theseComponents = gameObject.GetComponents<Component>();
        int numComponents = theseComponents.Length;
        components = new ComponentDetails[numComponents];

        for (int i = 0; i < numComponents; i++)
        {
            components[i] = new ComponentDetails(theseComponents[i], componentsToIgnore);
        }

        // Records which prefab asset this object comes from; PlaceInScene later clones that asset.
        prefabDetails.SetDetailsForPrefabOfObject(gameObject);
    }

    public override string ToString()
    {
        return string.Format("GameObjectProxy named: {0} with {1}", name, string.Join(", ", GetComponentNames()));
    }

    /// <summary>
    /// Equality checks the component count, then the name, then each ComponentDetails in slot
    /// order; prefabDetails takes no part. With verbose set, a slot-by-slot table is logged first,
    /// followed by the reason for any failure.
    /// </summary>
    public bool Equals(GameObjectProxy other, bool verbose)
    {
        if (other == null)
        {
            if (verbose) Debug.LogWarning("Proxy GameObject A == B? B is null");
            return false;
        }

        if (verbose)
        {
            StringBuilder detailedComparisonSB = new StringBuilder();

            detailedComparisonSB.AppendFormat("Detailed comparison of GameObject A vs GameObject B\n");

            detailedComparisonSB.AppendFormat("name: {0} == {1}? {2}\n", name, other.name, name.Equals(other.name));
            detailedComparisonSB.AppendFormat("components: {0} == {1}? {2}\n", components.Length, other.components.Length,
                components.Length == other.components.Length);

            int aNumComponents = components.Length;
            int bNumComponents = other.components.Length;
            // For example, 3 against 5 components prints rows 0 to 4, compares rows 0 to 2, and
            // marks rows 3 and 4 with dashes and "Nope".
            int maxComponents = Mathf.Max(aNumComponents, bNumComponents);
            int minComponents = Mathf.Min(aNumComponents, bNumComponents);

            for (int i = 0; i < maxComponents; i++)
            {
                detailedComparisonSB.AppendFormat("{0}: ", i);
                if (i < aNumComponents) detailedComparisonSB.Append(components[i].ToString());
                else detailedComparisonSB.Append("----");
                detailedComparisonSB.Append(" == ");
                if (i < bNumComponents) detailedComparisonSB.Append(other.components[i].ToString());
                else detailedComparisonSB.Append("----");

                if (i < minComponents) detailedComparisonSB.AppendFormat("? {0}\n", components[i].Equals(other.components[i]));
                else detailedComparisonSB.Append("? Nope\n");

            }

            Debug.Log(detailedComparisonSB.ToString());
        }

        // The count is checked before indexing, so the loop below never reads past the shorter
        // array.
        if (components.Length != other.components.Length)
        {
            if (verbose) Debug.LogWarningFormat("Proxy GameObject A has {0} components, while B has {1}",
                components.Length, other.components.Length);
            return false;
        }

        if (!name.Equals(other.name))
        {
            if (verbose) Debug.LogWarningFormat("Proxy GameObject A is named {0}, but B is {1}", name, other.name);
            return false;
        }

        for (int i = 0; i < components.Length; i++)
        {
            if (!components[i].Equals(other.components[i])) return false;
        }



        return true;
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as GameObjectProxy, false);
    }

    /// <summary>
    /// Ignored slots have a null proxy and are skipped; references are gathered in component order.
    /// </summary>
    public virtual AssetReference[] GetAllAssetReferences()
    {
        List<AssetReference> references = new List<AssetReference>();
        foreach (var cDetail in components)
            if (cDetail.proxy != null)
            {
                AssetReference[] newRefs = cDetail.proxy.GetAllAssetReferences();
                references.AddRange(newRefs);
            }
        return references.ToArray();
    }

    public bool PlaceInScene(Transform parent, bool updatePrefab = false)
    {
        // FindPrefab returns null both when no prefab was recorded and when no asset loads from
        // the stored GUID.
        GameObject prefabToClone = prefabDetails.FindPrefab();

        if (prefabToClone == null)
        {
            string errorMessage = prefabDetails.ToHelpfulStringForMissingPrefab();
            Debug.LogError(errorMessage);
            CreateEmptyPlaceholderObject(errorMessage, parent);
            return false;
        }

        // A non-null result is a converted proxy, and placement restarts with it, so that proxy
        // may itself be converted again.
        GameObjectProxy thisUpdated = Converter.UpdateIfNeeded(this, prefabToClone);
        if (thisUpdated != null)
        {
            return thisUpdated.PlaceInScene(parent, updatePrefab);
        }

        if (CanPasteOntoGameObject(prefabToClone))
        {
            // The clone starts with the prefab's own values; pasting then overwrites the captured
            // ones before the clone is reparented.
            GameObject prefabClone = UnityEngine.Object.Instantiate(prefabToClone);

            PasteProxyObjectsIntoComponents(prefabClone);
            prefabClone.transform.SetParent(parent);
        }
        else
        {
            string errorMessage = string.Format("Could not paste settings from '{0}' into '{1}'", name, prefabToClone.name);
            CreateEmptyPlaceholderObject(errorMessage, parent);
            return false;
        }



        return true;
    }

    /// <summary>
    /// Does nothing if the name lists differ. Otherwise it renames the object and pastes each slot
    /// by index, so the proxy's component order and the object's must match.
    /// </summary>
    public void PasteProxyObjectsIntoComponents(GameObject gameObject)
    {
        if (!CanPasteOntoGameObject(gameObject))
        {
            return;
        }

        gameObject.name = name;
        Component[] realComponents = gameObject.GetComponents<Component>();
        for (int i = 0; i < components.Length; i++)
        {
            ComponentDetails detailsComponent = components[i];
            Component realComponent = realComponents[i];

            Debug.LogFormat("PPOIC {0} -> {1}", detailsComponent.name, realComponent.TypeName());

            // A per-slot name mismatch is only logged. Slots whose names match and are not ignored
            // get their values pasted.
            if (!detailsComponent.name.Equals(realComponent.TypeName()))
            {
                Debug.LogWarningFormat("On {0}, expected {1} in index {2}, but got a {3}",
                    gameObject, detailsComponent.name, i, realComponent.TypeName());
            }
            else if (!detailsComponent.ignored)
            {
                Debug.LogFormat("<color=blue><b>realCompoent {0}</b></color>", realComponent.name);
                detailsComponent.proxy.PasteProxyValuesIntoComponent(realComponent);
                
            }
        }
    }

    public string[] GetComponentNames()
    {
        string[] names = new string[components.Length];
        for (int i = 0; i < components.Length; i++)
        {
            names[i] = components[i].name;
        }
        return names;
    }
    
    /// <summary>
    /// Compares the joined name lists as strings, so both order and count matter: "Transform,
    /// BoxCollider" does not match "BoxCollider, Transform".
    /// </summary>
    public bool CanPasteOntoGameObject(GameObject targetGameObject)
    {
        string gameObjectContents = string.Join(", ", targetGameObject.GetComponentNames());
        string proxyContents = string.Join(", ", GetComponentNames());

        if (gameObjectContents.Equals(proxyContents))
        {
            return true;
        }

        Debug.LogWarningFormat(targetGameObject, "Cannot paste values from proxy into gameobjects. (Click for details).\nProxy: {0}\nGameObj: {1}",
            proxyContents, gameObjectContents);

        Debug.LogWarningFormat("GameObjectContents: {0}, proxyContents: {1}", gameObjectContents, proxyContents);

        return false;
    }

    /// <summary>
    /// The error message becomes the object's name so it is visible in the hierarchy under parent.
    /// </summary>
    void CreateEmptyPlaceholderObject(string name, Transform parent)
    {
        var empty = new GameObject();
        empty.name = name;
        empty.transform.SetParent(parent);
    }
}
