/*
 * Asset holding a weapon's id, cost, Weapon reference and upgrades. It combines the values of
 * upgrades whose attachments are enabled into a given set of weapon values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewWeaponStas", menuName = "Custom/Weapon Stats")]
public class WeaponStats : ScriptableObject
{
    [SerializeField] private WeaponID     _id;
    [SerializeField] private int          cost;
    [SerializeField] private Weapon       _weapon;
    [SerializeField, HideInInspector] private WeaponUpgrade[] upgrade;

    public int           WeaponCost { get { return cost; } }
    public WeaponID            id { get { return _id; } }
    public Weapon          weapon { get { return _weapon; } }
    public WeaponUpgrade[] Upgrade { get { return upgrade; } }

    public WeaponUpgrade GetUpgrade(WeaponUpgrade.ID id)
    {
        // Linear search by id; returns null when no upgrade matches.
        for (int i = 0; i < upgrade.Length; i++)
        {
            if (upgrade[i].id == id)
                return upgrade[i];
        }

        return null;
    }

    public     Weapon.Values GetValues(Weapon.Values values, WeaponAttachmentManager attachManager)
    {
        WeaponAttachment att = null;

        for (int i = 0; i < upgrade.Length; i++)
        {
            att = attachManager.GetFirstEnable(upgrade[i].id);
            if (null == att)
                continue;
            
            // Each enabled upgrade is added with the Weapon.Values + operator. For a Scope
            // attachment, the accumulated fov is then replaced by that upgrade's own fov, so a
            // later scope upgrade overwrites an earlier one's fov.
            values += upgrade[i].values;

            values.fov = att.type == WeaponAttachType.Scope ? upgrade[i].values.fov : values.fov;
        }

		return values;
    }
}
