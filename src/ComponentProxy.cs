/*
 * Base class for per-component value snapshots. Each subclass overrides the copy and paste methods
 * for one Unity component type, and the base versions throw, so a missing override shows up at its
 * first call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ComponentProxy
{
	public ComponentProxy()
	{

	}

    /// <summary>
    /// In subclass, copies the desired values of the component into this proxy, 
    /// and returns the component.
    /// </summary>
    public virtual Component CopyComponentValuesIntoProxy(Component c)
    {
        throw new SubclassResponsibilityException();
    }

    public virtual Component PasteProxyValuesIntoComponent(Component c)
    {
        throw new SubclassResponsibilityException();
    }

    /// <summary>
    /// The default is an empty array, so proxies with no asset fields add nothing to
    /// GameObjectProxy.GetAllAssetReferences.
    /// </summary>
    public virtual AssetReference[] GetAllAssetReferences()
    {
        return new AssetReference[] { };
    }

    public object GetFieldValue(object input, string fieldName)
    {
        System.Reflection.FieldInfo field = GetField(input, fieldName);
        return field.GetValue(input);
    }

    public void SetFieldValue(object output, string fieldName, object value)
    {
        System.Reflection.FieldInfo field = GetField(output, fieldName);
        field.SetValue(output, value);
    }

    /// <summary>
    /// Only non-public instance fields match these flags; for a public or nonexistent field,
    /// GetField returns null.
    /// </summary>
    public System.Reflection.FieldInfo GetField(object obj, string fieldName)
    {
        var bindFlags = System.Reflection.BindingFlags.NonPublic |
               System.Reflection.BindingFlags.Instance;
        return obj.GetType().GetField(fieldName, bindFlags);
    }
}
