/*
 * Extensions that paste a GameObjectProxy onto a GameObject, and that compare two GameObjects by
 * building a proxy of each and testing equality, passing the detailed flag through.
 */
using UnityEngine;

public static class GameObjectExtension
{
    public static void Set(this GameObject gameObject,
                           GameObjectProxy proxy)
    {
        proxy.PasteProxyObjectsIntoComponents(gameObject);
    }

    public static bool Matches(this GameObject subject,
                               GameObject target,
                               bool detailed = false)
    {
        if (target == null)
        {
            return false;
        }
        GameObjectProxy a = new GameObjectProxy(subject);
        GameObjectProxy b = new GameObjectProxy(target);
        return a.Equals(b, detailed);
    }
}
