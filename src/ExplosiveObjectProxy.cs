/*
 * Transfers six explosion settings between an ExplosiveObject component and this proxy, one field
 * at a time in each direction, and compares proxies on all six.
 */
using System;
using UnityEngine;

public class ExplosiveObjectProxy : ComponentProxy
{
    /// <summary>
    /// The defaults apply to a fresh proxy only and are replaced on copy.
    /// </summary>
    public float explosionDamage = 200f;
    public float damageDelay = 0.2f;
    public float blastForce = 15f;
    public float explosionHeight = 0.40f;
    public float shockwaveHeight = 0.45f;
    public float radius = 7f;
    /// <summary>
    /// The cast throws for any other component type; the method returns the same instance it was
    /// given.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var exploder = (ExplosiveObject) c;
        explosionDamage = exploder.explosionDamage;
        damageDelay = exploder.damageDelay;
        blastForce = exploder.blastForce;
        explosionHeight = exploder.explosionHeight;
        shockwaveHeight = exploder.shockwaveHeight;
        radius = exploder.radius;
        return exploder;
    }

    /// <summary>
    /// Values are written back unchecked, so a zero or negative radius or delay reaches the
    /// component unchanged.
    /// </summary>
    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var exploder = (ExplosiveObject) c;
        exploder.explosionDamage = explosionDamage;
        exploder.damageDelay = damageDelay;
        exploder.blastForce = blastForce;
        exploder.explosionHeight = explosionHeight;
        exploder.shockwaveHeight = shockwaveHeight;
        exploder.radius = radius;
        return exploder;
    }
    /// <summary>
    /// Floats are compared exactly, so radii of 7f and 7.0001f make the proxies unequal.
    /// </summary>
    public bool Equals(ExplosiveObjectProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return explosionDamage.Equals(other.explosionDamage) && damageDelay.Equals(other.damageDelay) &&
               blastForce.Equals(other.blastForce) && explosionHeight.Equals(other.explosionHeight) &&
               shockwaveHeight.Equals(other.shockwaveHeight) && radius.Equals(other.radius);
    }

    /// <summary>
    /// Null or another type fails the as cast and yields false.
    /// </summary>
    public override bool Equals(object obj) { return Equals(obj as ExplosiveObjectProxy); }
}
