using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;



public static class EnemyExporterExtensionMethods {

    private const string unityEnginePrefix = "UnityEngine.";
    private static readonly int unityEnginePrefixLength = unityEnginePrefix.Length;

    public static string RemoveWhitespace(this string str) {
        return string.Join(string.Empty, str.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
    }

    public static bool EqualsAfterRemovingWhitespace(this string str, string compareTo) {
        string thisNoWhitespace = str.RemoveWhitespace();
        string otherNoWhitespace = compareTo.RemoveWhitespace();

        return thisNoWhitespace.Equals(otherNoWhitespace);
    }


    public static string KeyValueString(this Dictionary<string, object> d) {
        StringBuilder sb = new StringBuilder();
        foreach(KeyValuePair<string, object> entry in d) {
            sb.AppendFormat("{0} => {1}; ", entry.Key, entry.Value);
        }
        return sb.ToString();
    }


    /// <summary>
    /// Compare two dictionaries' contents.
    /// 
    /// Source: https://stackoverflow.com/questions/9610241/what-is-the-correct-way-to-test-for-dictionary-equality-in-net
    /// </summary>
    public static bool ContentEquals<TKey, TValue>(this Dictionary<TKey, TValue> d1, Dictionary<TKey, TValue> d2) {
        if (d1 == null || d2 == null)
            return false;

        if (d1.Count != d2.Count)
            return false;

        foreach (var kvp in d1)
    {
        TValue value2;
            if (!d2.TryGetValue(kvp.Key, out value2))
                return false;

            if (!kvp.Value.Equals(value2))
                return false;

    }

        return true;
    }


    /// <summary>
    /// Return trimmed Unity type name, assuming it starts with 'UnityEngine.'
    /// </summary>
    public static string TypeName(this Component c) {
        if (null != c) {
            string name = c.GetType().ToString();
            string result = name;
            if (name.StartsWith(unityEnginePrefix)) {
                result = name.Substring(unityEnginePrefixLength);
            }
            return result;
        }
        return string.Empty;
    }
    public static string[] GetComponentNames(this GameObject obj) {
        Component[] components = obj.GetComponents<Component>();
        int n = components.Length;
        string[] result = new string[n];
        for (int i = 0; i < n; i++) {
            result[i] = components[i].TypeName();
        }
        return result;
    }

    /// <summary>
    /// Returns the first found SkinnedMeshRenderer, if one exists, else the first found MeshRenderer, if one exists, 
    /// else the first found Renderer, if one exists. If no Renderer exists, null is returned.
    /// The order in which the renderer is "primary" is determined by the order in which FindPrimaryMaterial examines them,
    /// and the order in which Unity tends to render the resulting material.
    /// </summary>
    public static Renderer FindPrimaryRenderer(this GameObject obj)
    {
        // Prefer SkinnedMeshRenderers over mesh renderers because SkinnedMeshRenderers tend to
        // be rendered over the MeshRenderers, so its material is the most likely one to be recognized,
        // even if an equally likely MeshRenderer isn't recognized. This also makes sense implicitly 
        // since a SkinnedMeshRenderer is more specific than a MeshRenderer, and inherits from it.
        var skinnedMeshRenderer = obj.GetComponentInChildren<SkinnedMeshRenderer>();
        if (skinnedMeshRenderer != null) return skinnedMeshRenderer;
        var meshRenderer = obj.GetComponentInChildren<MeshRenderer>();
        if (meshRenderer != null) return meshRenderer;
        var genericRenderer = obj.GetComponentInChildren<Renderer>();
        if (genericRenderer != null) return genericRenderer;
        return null;
    }

    /// <summary>
    /// Returns the first found material on the most likely "primary" rendering component(s).
    /// Does not check if the material is non-null or is in assets. 
    /// See FindPrimaryRenderer comment for details on order.
    /// You'll want to use the material's name as its reference.
    /// </summary>
    public static Material FindPrimaryMaterial(this GameObject obj)
    {
        Renderer primaryRenderer = obj.FindPrimaryRenderer();
        if (primaryRenderer != null)
        {
            return primaryRenderer.sharedMaterial;
        }
        return null;
    }

    /// <summary>
    /// Assigns the specified material to this object's primary renderer,
    /// if it has a primary renderer and the material isn't null.
    /// See the FindPrimaryRenderer method comment for details on priority of renderers.
    /// </summary>
    public static void SetPrimaryMaterial(this GameObject obj, Material material)
    {
        Renderer primaryRenderer = obj.FindPrimaryRenderer();
        if (primaryRenderer != null && material != null)
        {
            primaryRenderer.sharedMaterial = material;
        }
    }



}
