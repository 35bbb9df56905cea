/*
 * Captures an EnemyWeapon's non-public properties by field name and adjusts them before storing.
 * Inaccuracy is reset for every weapon, and snipers get fixed stats.
 */
using System;
using UnityEngine;

public class EnemyWeaponProxy : ComponentProxy
{
    public BaseEnemyWeapon.Properties properties;

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var enemyWeapon = (EnemyWeapon) c;
        properties = (BaseEnemyWeapon.Properties) GetFieldValue(enemyWeapon, "properties");
        // Every weapon gets the span -0.9 to 0.9 whatever the component held, so the component's
        // own inaccuracy is never carried into the proxy.
        properties.inaccuracy = new FloatRange(-0.9f, 0.9f);
        // This is a substring match on the GameObject name, so a name such as BlockNPC-Sniper (1)
        // also matches; other weapons keep their copied values.
        if (c.gameObject.name.Contains("BlockNPC-Sniper"))
        {
            properties.damage = 10f;
            properties.fireRate = 3f;
            properties.burstShots = 0;
            properties.randomShots = 0;
            properties.range = 160f;
        }
        return enemyWeapon;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var enemyWeapon = (EnemyWeapon) c;
        SetFieldValue(enemyWeapon, "properties", properties);
        return enemyWeapon;
    }

    public bool Equals(EnemyWeaponProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return properties.Equals(other.properties);
    }

    public override bool Equals(object obj) { return Equals(obj as EnemyWeaponProxy); }
}
