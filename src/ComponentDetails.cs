/*
 * Wraps one component slot of a game object: its type name, whether it is skipped, and the proxy
 * holding its captured values. It can be built from an existing proxy, where the name comes from
 * the proxy class. It can also be built from a live component, where the type name plus "Proxy" is
 * resolved by reflection to pick the proxy class.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ComponentDetails
{
    public string name = "None";
    public bool ignored = true;
    public ComponentProxy proxy = null;

    public ComponentDetails() { }

    public ComponentDetails(ComponentProxy proxy)
    {
        this.proxy = proxy;
        string displayName = proxy.GetType().ToString();
        // For example, a proxy type named BoxColliderProxy gives the name BoxCollider.
        // Type.ToString includes any namespace, so a namespaced proxy keeps that prefix.
        this.name = displayName.Substring(0, displayName.Length - 5); // cut off 'Proxy' at the end
        this.ignored = false;
    }

    public ComponentDetails(Component inGameComponent, string[] componentsToIgnore)
    {
        name = inGameComponent.TypeName();

        // If this component is to be ignored...
        int indexInArray = Array.IndexOf(componentsToIgnore, name);
        // Listed types keep their name but get no proxy, so pasting later skips them while their
        // slot still takes part in order checks.
        if (indexInArray != -1)
        {
            ignored = true;
            proxy = null;
            return;
        }

        Type proxyType = Type.GetType(name + "Proxy");
        // An unresolved name is logged and treated like an ignored component, so an unsupported
        // type does not stop the whole capture.
        if (proxyType == null)
        {
            Debug.LogWarningFormat("There is no proxy class for \"{0}\"", name);
            ignored = true;
            proxy = null;
            return;
        }

        proxy = (ComponentProxy)Activator.CreateInstance(proxyType);
        proxy.CopyComponentValuesIntoProxy(inGameComponent); // Copies the right values for this component
        ignored = false;
    }

    public bool Equals(ComponentDetails other)
    {
        if (other == null || !this.name.Equals(other.name)) return false;
        bool proxiesAreEqual;
        // Two null proxies count as equal. A null on only one side fails, because each proxy's own
        // Equals returns false for null.
        if (proxy == null) { proxiesAreEqual = other.proxy == null; }
        else { proxiesAreEqual = proxy.Equals(other.proxy); }
        return this.name.Equals(other.name) && this.ignored.Equals(other.ignored) && proxiesAreEqual;
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as ComponentDetails);
    }

    public override string ToString()
    {
        if (ignored) return string.Format("ignored {0}", name);
        return name;
    }
}
