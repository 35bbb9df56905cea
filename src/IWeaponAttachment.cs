/*
 * Implementers receive an upgrade's identifier and its unlocked and on flags.
 */
using UnityEngine;

public interface IWeaponAttachment {
    void SetAttachment(WeaponUpgrade.ID upgradeID, bool unlocked, bool on);
}
