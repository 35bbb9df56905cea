/*
 * Snapshots an Enemy component. Three non-public settings, _state, _behaviour and _distance, are
 * read and written by field name through the base class's GetFieldValue and SetFieldValue. walk
 * and run are copied directly, the ragdoll prefab is wrapped as an asset reference, and the
 * GameObject's primary material is kept as skinMaterial. Paste restores the values in the same
 * grouping and applies the material only when a reference exists.
 */
using System;
using UnityEngine;

public class EnemyProxy : ComponentProxy
{
    public Enemy.State _state;
    public BaseEnemy.Behaviour _behaviour;
    public BaseEnemy.Speed _speed;
    public float walk;
    public float run;
    public BaseEnemy.Distance _distance;
    public AssetReference ragdollPrefab;
    public AssetReference skinMaterial;

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var enemy = (Enemy) c;
        // The string must match the Enemy field name exactly. The value comes back as object and
        // is unboxed to the enum, so a field of another type would throw at this cast.
        _state = (Enemy.State) GetFieldValue(enemy,"_state");
        _behaviour = (BaseEnemy.Behaviour) GetFieldValue(enemy, "_behaviour");
        walk = enemy.walk;
        run = enemy.run;
        _distance = (BaseEnemy.Distance) GetFieldValue(enemy, "_distance");
        ragdollPrefab = new AssetReference(enemy.ragdollPrefab);
        // The material lives on the GameObject rather than on Enemy, hence the separate step after
        // the component fields.
        CopySpecialValuesIntoProxy(c);
        return enemy;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var enemy = (Enemy) c;
        SetFieldValue(enemy,"_state", _state);
        SetFieldValue(enemy, "_behaviour", _behaviour);
        enemy.walk = walk;
        enemy.run = run;
        SetFieldValue(enemy, "_distance", _distance);
        // Resolved as a GameObject, matching the component's field type.
        enemy.ragdollPrefab = ragdollPrefab.As<GameObject>();
        PasteSpecialValuesIntoComponent(c);
        return enemy;
    }

    public bool Equals(EnemyProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        return _state.Equals(other._state) && _behaviour.Equals(other._behaviour) && walk.Equals(other.walk) &&
               run.Equals(other.run) && _distance.Equals(other._distance) &&
               ragdollPrefab.Equals(other.ragdollPrefab) && skinMaterial.Equals(other.skinMaterial);
    }

    public override bool Equals(object obj) { return Equals(obj as EnemyProxy); }

    private void CopySpecialValuesIntoProxy(Component c)
    {
        var material = c.gameObject.FindPrimaryMaterial();
        skinMaterial = new AssetReference(material);
    }

    private void PasteSpecialValuesIntoComponent(Component c)
    {
        // Without a reference the current material stays as it is.
        if (!skinMaterial.IsNullAssetReference())
        {
            var relatedMaterial = skinMaterial.As<Material>();
            c.gameObject.SetPrimaryMaterial(relatedMaterial);
        }
    }

    /// <summary>
    /// Only skinMaterial is listed, in a one-element array.
    /// </summary>
    public override AssetReference[] GetAllAssetReferences() { return new[] { skinMaterial }; }
}
