/*
 * Stores weapon data as an asset, finds a weapon by array index or by id, and Sort reorders the
 * array so each weapon sits at its id's integer value.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewPlayerWeaponSettings", menuName = "Custom/Player Weapon Settings")]
public class PlayerWeaponSettings : ScriptableObject
{
    [SerializeField, HideInInspector] WeaponID[] unlockables;
    [SerializeField, HideInInspector] Weapon[] weapons;

    public WeaponID[] Unlockables { get { return unlockables; } }

    public Weapon[] Weapons { get { return weapons; } }

    public Weapon this[int index] { get { return weapons[index]; } }

    public Weapon this[WeaponID id]
    {
        get
        {
            for (int i = 0; i < weapons.Length; i++)
                if (weapons[i].id == id)
                    return weapons[i];
            // Returns null when no weapon has the id.
            return null;
        }
    }

    [ContextMenu("Sort")]
    public void Sort()
    {
        Weapon[] result = new Weapon[weapons.Length];
        // Any id with no weapon leaves a null slot, and only the first weapon with a repeated id
        // is kept; ids 2,0,1 become 0,1,2.
        for (WeaponID i = WeaponID.Unarmed; (int) i < result.Length; i++)
        {
            for (int y = 0; y < weapons.Length; y++)
            {
                if (weapons[y].id == i)
                {
                    result[(int) i] = weapons[y];
                    break;
                }
            }
        }
        weapons = result;
    }
}
