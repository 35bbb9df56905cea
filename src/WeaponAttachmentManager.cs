/*
 * Manages one weapon's attachments: it loads and saves their flags under the weapon id passed to
 * Set, and decides which GameObjects show. Within one attachment type, a lower upgrade is hidden
 * while a higher one that is on is showing. Initialize applies this rule after loading, and
 * SetAttachment applies it after changing and saving one upgrade's flags. The Get overloads build
 * new filtered arrays from the serialized list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class WeaponAttachmentManager
{
    /// <summary>
    /// Set must run before Save, Load or Initialize, because every attachment key includes this id.
    /// </summary>
    private WeaponID   id; 
    [SerializeField] private WeaponAttachment[] attachment;

    public WeaponAttachment[] Attachment { get { return attachment; } }

    public void Set(WeaponID id)
    {
        this.id = id;
    }

    public void Save()
    {
        for (int i = 0; i < attachment.Length; i++)
        {
            attachment[i].Save(id);
        }
    }

    public void Load()
    {
        for (int i = 0; i < attachment.Length; i++)
        {
            attachment[i].Load(id);
        }
    }

    /// <summary>Carga los datos guardados del WeaponAttachment y activa el GameObject</summary>
    public void Initialize()
    {
        Load();
        
        // Obtiene todos los attachments por tipo
        WeaponAttachment[] attArray = null;   // Colleccion de attachments por tipo
        WeaponAttachment   att = null;   // Referencia al attachment seleccionado
        
        Array types  = Enum.GetValues(typeof(WeaponAttachType));   // Enumerations de WeaponAttachType

        for (int i = 0; i < types.Length; i++)
        {
            // Groups are built per enum value, so a type with no entries yields an empty array and
            // its inner loop is skipped.
            attArray  = Get((WeaponAttachType)types.GetValue(i));

            for (int j = 0; j < attArray.Length; j++)
            {
                att = attArray[j];

                // Locked attachments are skipped and keep whatever active state their GameObject
                // already has.
                if (!att.unlocked)
                    continue;

                if (att.on)
                {
                    // Example: Upgrade1 and Upgrade2 scopes are both on and processed in that
                    // order. Upgrade1 shows because nothing higher is showing yet. Then Upgrade2
                    // shows, and the next call re-checks Upgrade1, which now hides.
                    att.SetActive(!GreaterActiveOfType(att.upgradeIDToInt, att.type));
                    ActivePreviousOfType(att.upgradeIDToInt, false, att.type);
                }
                else
                {
                    // A switched-off attachment hides, and lower attachments of its type that are
                    // on may reappear.
                    att.SetActive(false);
                    ActivePreviousOfType(att.upgradeIDToInt, true, att.type);
                }
            }
        }
    }

    public void SetAttachment(WeaponUpgrade.ID upgradeID, bool unlocked, bool on)
    {
        // Applies the new flags to every attachment sharing this upgrade id, across all types, and
        // saves each one before updating visibility.
        WeaponAttachment[] attach = Get(upgradeID);
        WeaponAttachment att = null;

        for (int i = 0; i < attach.Length; i++)
        {
            att = attach[i];
            att.Set(unlocked, on);
            att.Save(id);

            if (!att.unlocked)
                continue;

            if (att.on)
            {
                att.SetActive(!GreaterActiveOfType(att.upgradeIDToInt, att.type));
                ActivePreviousOfType(att.upgradeIDToInt, false, att.type);
            } else {
                att.SetActive(false);
                ActivePreviousOfType(att.upgradeIDToInt, true, att.type);
            }
        }
    }

    /// <summary>Verifica que no exista un attachment mas alto activo del mismo tipo</summary>
    public bool GreaterActiveOfType(int id, WeaponAttachType type)
    {
        WeaponAttachment[] attArray = Get(type);
        
        if (null == attArray || attArray.Length == 0)
            return false;

        WeaponAttachment att = null;
        for (int i = 0; i < attArray.Length; i++)
        {
            att = attArray[i];

            // Si el id del attachment es mayor a id, el attachment esta activo y el gamObject es activo...
            if (att.upgradeIDToInt > id && att.on && att.activeSelf)
                return true;                                                        // ...Retorna true
        }

        return false;                                                               // Retorna false
    }

    /// <summary>Ajusta todos los attachment menor al id dado</summary>
    private void ActivePreviousOfType(int id, bool active, WeaponAttachType type)
    {
        WeaponAttachment[] attArray = Get(type);
        
        if (null == attArray || attArray.Length == 0)
            return;

        WeaponAttachment att = null;
        for (int i = 0; i < attArray.Length; i++)
        {
            att = attArray[i];
            
            // Each lower attachment shows only if it is on and nothing higher of its type is
            // showing.
            if (att.upgradeIDToInt < id)
                att.SetActive(!GreaterActiveOfType(att.upgradeIDToInt, att.type) && att.on);
        }
    }

    /// <summary>
    /// No range check here; an index outside the array throws.
    /// </summary>
    public WeaponAttachment   Get(int index)  { return attachment[index]; }

    /// <summary>Obtiene el primer attachment con el id dado</summary>
    public WeaponAttachment GetFirst(WeaponUpgrade.ID upgradeID)
    {
        WeaponAttachment att = null;
        for (int i = 0; i < attachment.Length; i++)
        {
            att = attachment[i];

            if (att.upgradeID == upgradeID)
                return att;
        }

        return null;
    }

    /// <summary>
    /// Returns the first attachment with this upgrade id that is both unlocked and on, or null;
    /// WeaponStats uses this to decide which upgrade values apply.
    /// </summary>
    public WeaponAttachment GetFirstEnable(WeaponUpgrade.ID upgradeID)
    {
        WeaponAttachment att = null;
        for (int i = 0; i < attachment.Length; i++)
        {
            att = attachment[i];

            if (att.upgradeID == upgradeID && att.unlocked && att.on)
                return att;
        }

        return null;
    }

    /// <summary>
    /// Returns the first match in array order, or null when no attachment has this type.
    /// </summary>
    public WeaponAttachment GetFirst(WeaponAttachType attachType)
    {
        WeaponAttachment att = null;
        for (int i = 0; i < attachment.Length; i++)
        {
            att = attachment[i];

            if (att.type == attachType)
                return att;
        }

        return null;
    }

    public WeaponAttachment GetFirstEnable(WeaponAttachType attachType)
    {
        WeaponAttachment att = null;
        for (int i = 0; i < attachment.Length; i++)
        {
            att = attachment[i];
            
            if (att.type == attachType && att.unlocked && att.on)
                return att;
        }
        
        return null;
    }

    /// <summary>
    /// Keeps the serialized order and returns an empty array rather than null when nothing matches.
    /// </summary>
    public WeaponAttachment[] Get(WeaponUpgrade.ID upgradeID)
    {
        List<WeaponAttachment> newArray   = new List<WeaponAttachment>();
        WeaponAttachment att = null;

        for (int i = 0; i < attachment.Length; i++)
        {
            att = Get(i);
            
            if (att.upgradeID == upgradeID)
                newArray.Add(att);
        }

        return newArray.ToArray();
    }

    public WeaponAttachment[] Get(WeaponAttachType type)
    {
        List<WeaponAttachment> newArray = new List<WeaponAttachment>();
        WeaponAttachment att = null;

        for (int i = 0; i < attachment.Length; i++)
        {
            att = Get(i);
            
            if (att.type == type)
                newArray.Add(att);
        }

        return newArray.ToArray();
    }
}
