/*
 * A scene-wide registry of Unity objects, looked up by exact runtime type and held by one static
 * instance that Awake assigns. The static helpers all go through Item, which dereferences that
 * instance, so using them before any Finder has woken throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class Finder : MonoBehaviour {
    static Finder instance;
    [SerializeField]
    List<Object> item = new List<Object>();

    public static bool Exists { get { return null != instance; } }
    public static Finder Instance { get { return instance; } }
    public static List<Object> Item { get { return instance.item; } }

    void Awake () {
        if (Exists) {
            // Destroys the older Finder component so that the newest one owns the registry.
            Destroy(instance);
        }
        instance = this;
    }

    public static void Add<T>(T value) where T : Object {
        for (int i = 0; i < Item.Count; i++) {
            // Unity's overloaded equality treats destroyed objects as null, so this prunes entries
            // whose objects are gone.
            if (null == Item[i]) {
                Remove<Object>(Item[i]);
            }
        }

        // Contains checks only the type, so a second object of an already registered type is
        // silently ignored.
        if (Contains<T>(value)) { return; }
        Item.Add(value);
    }

    public static void Remove<T>(T value) where T : Object {
        Item.Remove(value);
    }

    public static T Get<T>() where T : Object {
        for (int i = 0; i < Item.Count; i++) {
            // The exact type must match, so looking up a base class does not find registered
            // subclasses.
            if(Item[i].GetType() == typeof(T)) {
                return (T)Item[i];
            }
        }

        return null;
    }

    public static void Clear() {
        Item.Clear();
    }

    public static bool Contains<T>(T value) where T : Object {
        for (int i = 0; i < Item.Count; i++) {
            if (Item[i].GetType() == typeof(T)) {
                return true;
            }
        }

        return false;
    }
}
