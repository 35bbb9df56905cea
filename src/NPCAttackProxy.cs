/*
 * Mirrors eleven firing settings of an NPCAttack component: range, inaccuracy, fire rate, burst
 * and random shot counts, force, damage, clip size, ammo, reload time and flash time. Copy reads
 * them into the proxy and paste writes them back in the same order.
 */
using System;
using UnityEngine;

public class NPCAttackProxy : ComponentProxy
{
    public float range = 100f;
    public float inaccuracy = 0.5f;
    public float fireRate = 0.097f;
    public int burstShots;
    public int randomShots;
    public float force = 20f;
    public float damage = 10f;
    public int bulletsPerClip = 50;
    public int ammo = 150;
    public float reloadTime = 1.75f;
    public float flashTime = 0.02f;
    /// <summary>
    /// Throws InvalidCastException if c is not an NPCAttack; otherwise returns the same component
    /// after reading.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var attack = (NPCAttack)c;
        range = attack.range; 
        inaccuracy = attack.inaccuracy; 
        fireRate = attack.fireRate; 
        burstShots = attack.burstShots; 
        randomShots = attack.randomShots; 
        force = attack.force; 
        damage = attack.damage; 
        bulletsPerClip = attack.bulletsPerClip; 
        ammo = attack.ammo; 
        reloadTime = attack.reloadTime; 
        flashTime = attack.flashTime; 
        return attack;
    }

    /// <summary>
    /// No range checks are made, so zero or negative values such as ammo 0 pass straight to the
    /// component.
    /// </summary>
    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var attack = (NPCAttack)c;
        attack.range = range;
        attack.inaccuracy = inaccuracy;
        attack.fireRate = fireRate;
        attack.burstShots = burstShots;
        attack.randomShots = randomShots;
        attack.force = force;
        attack.damage = damage;
        attack.bulletsPerClip = bulletsPerClip;
        attack.ammo = ammo;
        attack.reloadTime = reloadTime;
        attack.flashTime = flashTime;
        return attack;
    }


    /// <summary>
    /// The ints compare by value and the floats exactly, so proxies that differ only by rounding in
    /// reloadTime or fireRate are unequal.
    /// </summary>
    public bool Equals(NPCAttackProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return range.Equals(other.range) && inaccuracy.Equals(other.inaccuracy) && fireRate.Equals(other.fireRate) &&
               burstShots.Equals(other.burstShots) && randomShots.Equals(other.randomShots) &&
               force.Equals(other.force) && damage.Equals(other.damage) &&
               bulletsPerClip.Equals(other.bulletsPerClip) && ammo.Equals(other.ammo) &&
               reloadTime.Equals(other.reloadTime) && flashTime.Equals(other.flashTime);
    }

    /// <summary>
    /// Null or another type yields false through the as cast.
    /// </summary>
    public override bool Equals(object obj) { return Equals(obj as NPCAttackProxy); }
}
