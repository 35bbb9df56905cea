/*
 * Snapshots the tuning values of an AI component into public fields and writes them back, so an
 * AI's settings can be held apart from the component and restored onto another.
 * CopyComponentValuesIntoProxy reads each listed field and then records the GameObject's primary
 * material as skinMaterial. PasteProxyValuesIntoComponent reverses this, applying the material
 * only when a reference is held. Equals compares field by field, and GetAllAssetReferences exposes
 * the material reference.
 */
using System;
using UnityEngine;

public class AIProxy : ComponentProxy
{
    /// <summary>
    /// These defaults describe a fresh proxy only; a copy overwrites every one of them with the
    /// component's values.
    /// </summary>
    public float randomSpawnChance = 1f;
    public float runSpeed = 6f;
    public float walkSpeed = 1f;
    public float walkAnimSpeed = 1f;
    public float runAnimSpeed = 1f;
    public float pushPower = 5f;
    public float rotationSpeed = 5f;
    public bool targetPlayer = true;
    public float shootRange = 15f;
    public float attackRange = 30f;
    public float listenRange = 30f;
    public float shotDuration;
    public float shootAnimSpeed = 1f;
    public float attackRangeAmt = 30f;
    public float sneakRangeMod = 0.4f;
    public float dontComeCloserRange = 5f;
    public float delayShootTime = 0.35f;
    public float eyeHeight = 2f;
    public bool doPatrol = true;
    public bool patrolOnce;
    public bool walkOnPatrol = true;
    public bool Mine = false;
    public AssetReference skinMaterial;

    /// <summary>
    /// Casts without a type check, so any component other than an AI throws InvalidCastException. A
    /// field added to this proxy must also be added to the paste method and to Equals, or it will
    /// round-trip with its default.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var ai = (AI)c;
        randomSpawnChance = ai.randomSpawnChance;
        runSpeed = ai.runSpeed;
        walkSpeed = ai.walkSpeed;
        walkAnimSpeed = ai.walkAnimSpeed;
        runAnimSpeed = ai.runAnimSpeed;
        pushPower = ai.pushPower;
        rotationSpeed = ai.rotationSpeed;
        targetPlayer = ai.targetPlayer;
        shootRange = ai.shootRange;
        attackRange = ai.attackRange;
        listenRange = ai.listenRange;
        shotDuration = ai.shotDuration;
        shootAnimSpeed = ai.shootAnimSpeed;
        attackRangeAmt = ai.attackRangeAmt;
        sneakRangeMod = ai.sneakRangeMod;
        dontComeCloserRange = ai.dontComeCloserRange;
        delayShootTime = ai.delayShootTime;
        eyeHeight = ai.eyeHeight;
        doPatrol = ai.doPatrol;
        patrolOnce = ai.patrolOnce;
        walkOnPatrol = ai.walkOnPatrol;
        Mine = ai.Mine;
        // The material comes from the component's GameObject rather than from an AI field, which
        // is why it is captured in a separate step after the plain values.
        CopySpecialValuesIntoProxy(c);
        return ai;
    }

    private void CopySpecialValuesIntoProxy(Component c)
    {
        var material = c.gameObject.FindPrimaryMaterial();
        skinMaterial = new AssetReference(material);
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var ai = (AI)c;
        ai.randomSpawnChance = randomSpawnChance;
        ai.runSpeed = runSpeed;
        ai.walkSpeed = walkSpeed;
        ai.walkAnimSpeed = walkAnimSpeed;
        ai.runAnimSpeed = runAnimSpeed;
        ai.pushPower = pushPower;
        ai.rotationSpeed = rotationSpeed;
        ai.targetPlayer = targetPlayer;
        ai.shootRange = shootRange;
        ai.attackRange = attackRange;
        ai.listenRange = listenRange;
        ai.shotDuration = shotDuration;
        ai.shootAnimSpeed = shootAnimSpeed;
        ai.attackRangeAmt = attackRangeAmt;
        ai.sneakRangeMod = sneakRangeMod;
        ai.dontComeCloserRange = dontComeCloserRange;
        ai.delayShootTime = delayShootTime;
        ai.eyeHeight = eyeHeight;
        ai.doPatrol = doPatrol;
        ai.patrolOnce = patrolOnce;
        ai.walkOnPatrol = walkOnPatrol;
        ai.Mine = Mine;
        PasteSpecialValuesIntoComponent(c);
        return ai;
    }

    private void PasteSpecialValuesIntoComponent(Component c)
    {
        // With no reference held, the object's current material is left in place rather than
        // cleared.
        if (skinMaterial.IsNullAssetReference()) return;

        var relatedMaterial = skinMaterial.As<Material>();
        c.gameObject.SetPrimaryMaterial(relatedMaterial);
    }

    /// <summary>
    /// Only skinMaterial is reported, in a one-element array.
    /// </summary>
    public override AssetReference[] GetAllAssetReferences() { return new[] { skinMaterial }; }

    /// <summary>
    /// float.Equals compares exactly and treats NaN as equal to NaN, unlike ==. A proxy therefore
    /// equals a copy of itself even when it holds NaN, while 1f and 1.0000001f count as different.
    /// </summary>
    public bool Equals(AIProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return randomSpawnChance.Equals(other.randomSpawnChance) && runSpeed.Equals(other.runSpeed) &&
               walkSpeed.Equals(other.walkSpeed) && walkAnimSpeed.Equals(other.walkAnimSpeed) &&
               runAnimSpeed.Equals(other.runAnimSpeed) && pushPower.Equals(other.pushPower) &&
               rotationSpeed.Equals(other.rotationSpeed) && targetPlayer.Equals(other.targetPlayer) &&
               shootRange.Equals(other.shootRange) && attackRange.Equals(other.attackRange) &&
               listenRange.Equals(other.listenRange) && shotDuration.Equals(other.shotDuration) &&
               shootAnimSpeed.Equals(other.shootAnimSpeed) && attackRangeAmt.Equals(other.attackRangeAmt) &&
               sneakRangeMod.Equals(other.sneakRangeMod) && dontComeCloserRange.Equals(other.dontComeCloserRange) &&
               delayShootTime.Equals(other.delayShootTime) && eyeHeight.Equals(other.eyeHeight) &&
               doPatrol.Equals(other.doPatrol) && patrolOnce.Equals(other.patrolOnce) &&
               walkOnPatrol.Equals(other.walkOnPatrol) && Mine.Equals(other.Mine) &&
               skinMaterial.Equals(other.skinMaterial);
    }

    /// <summary>
    /// as yields null for null or for another type, and the typed overload turns that into false;
    /// subclass instances still pass the cast.
    /// </summary>
    public override bool Equals(object obj) { return Equals(obj as AIProxy); }
}
