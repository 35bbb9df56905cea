/*
 * Holds one attachment's unlocked and on flags and persists them through Data. The key is built
 * from the weapon id, upgrade id and attachment type, and the class also toggles the attachment's
 * GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponAttachment
{
    [SerializeField] private WeaponUpgrade.ID  _upgradeID;
    [SerializeField] private WeaponAttachType  _type;

    public bool                unlocked;
    public bool                on;

    [SerializeField] private GameObject _gameObject;

    public WeaponUpgrade.ID upgradeID { get { return _upgradeID; } }
    public int             upgradeIDToInt { get { return (int)upgradeID; } }
    public WeaponAttachType     type { get { return _type; } }
    
    /// <summary>
    /// False when no GameObject is assigned, which GreaterActiveOfType in the manager treats as not
    /// showing.
    /// </summary>
    public bool       activeSelf { get { return null != gameObject && gameObject.activeSelf; } }
    public GameObject gameObject { get { return _gameObject; } }

    /// <summary>
    /// Changes only the flag; the GameObject's visibility is left to SetActive.
    /// </summary>
    public void Set(bool on)
    {
        this.on = on;
    }

    public void Set(bool unlocked, bool on)
    {
        this.unlocked = unlocked;
        this.on = on;
    }

    public void Save(WeaponID id)
    {
        // Attachments whose upgrade id is None are never saved or loaded and keep their serialized
        // flags.
        if (WeaponUpgrade.ID.None == upgradeID)
            return;
        
        string key = Data.AttachmentKey(id, upgradeID, type);
        Data.SaveAttachment(key, "unlocked", unlocked);
        Data.SaveAttachment(key, "on", on);
    }

    public void Load(WeaponID id)
    {
        if (WeaponUpgrade.ID.None == upgradeID)
            return;

        string key    = Data.AttachmentKey(id, upgradeID, type);
        unlocked = Data.LoadAttachment(key, "unlocked");
        on       = Data.LoadAttachment(key, "on");
    }

    /// <summary>Ajusta el estado de activacion del GameObject de Attachment</summary>
    public void SetActive(bool value)
    {
        if (null == gameObject)
            return;

        gameObject.SetActive(value);
    }
}
