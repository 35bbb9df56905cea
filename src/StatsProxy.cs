/*
 * Reads health and maxHealth from a Stats component by field name through the base helpers, and
 * writes them back the same way.
 */
using System;
using UnityEngine;

public class StatsProxy : ComponentProxy
{
    public float health;
    public float maxHealth;

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var stats = (Stats) c;
        // The boxed value is unboxed as float, so the field must be exactly a float; a double or
        // int field would throw here.
        health = (float) GetFieldValue(stats,"health");
        maxHealth = (float) GetFieldValue(stats, "maxHealth");
        return stats;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var stats = (Stats) c;
        // The field names are plain strings and must match the Stats fields exactly.
        SetFieldValue(stats,"health", health);
        SetFieldValue(stats,"maxHealth", maxHealth);
        return stats;
    }

    public bool Equals(StatsProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return health.Equals(other.health) && maxHealth.Equals(other.maxHealth);
    }

    public override bool Equals(object obj) { return Equals(obj as StatsProxy); }
}
