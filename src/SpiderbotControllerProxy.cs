/*
 * Stores the single minimalCalls flag of a SpiderbotController and writes it back; proxies are
 * equal when their flags match.
 */
using System;
using UnityEngine;

public class SpiderbotControllerProxy : ComponentProxy
{
    public bool minimalCalls;

    /// <summary>
    /// The cast throws for any component that is not a SpiderbotController.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var spider = (SpiderbotController)c;
        minimalCalls = spider.minimalCalls;
        return spider;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var spider = (SpiderbotController)c;
        spider.minimalCalls = minimalCalls;
        return spider;
    }

    public bool Equals(SpiderbotControllerProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return minimalCalls.Equals(other.minimalCalls);
    }

    /// <summary>
    /// Null or a non-proxy object gives false through the as cast.
    /// </summary>
    public override bool Equals(object obj) { return Equals(obj as SpiderbotControllerProxy); }
}
