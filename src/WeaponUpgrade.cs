/*
 * One purchasable upgrade: its id, its cost and the Weapon.Values it contributes.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponUpgrade
{
    /// <summary>
    /// None marks attachments that are not persisted.
    /// </summary>
    public enum ID { None, Upgrade1, Upgrade2, Upgrade3, }
    
    public ID    id;
    [SerializeField] private int cost;
    public Weapon.Values  values;

    public int Cost { get { return cost; } }
}
