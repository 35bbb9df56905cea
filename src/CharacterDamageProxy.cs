/*
 * Moves a CharacterDamage component's hit points, counter, body-removal settings and
 * dead-replacement prefab between the component and this proxy. The prefab travels as an
 * AssetReference and is resolved back on paste.
 */
using System;
using UnityEngine;

public class CharacterDamageProxy : ComponentProxy
{
    public float hitPoints = 100f;
    /// <summary>
    /// Kept as an AssetReference instead of a Transform, so the proxy holds a reference that paste
    /// resolves back with As&lt;Transform&gt;().
    /// </summary>
    public AssetReference deadReplacement;
    public int EnemyCounters;
    public bool notParent;
    public bool removeBody;
    public float bodyStayTime = 15f;

    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var characterDamage = (CharacterDamage)c; 
        hitPoints = characterDamage.hitPoints;
        EnemyCounters = characterDamage.EnemyCounters;
        notParent = characterDamage.notParent;
        removeBody = characterDamage.removeBody;
        bodyStayTime = characterDamage.bodyStayTime;
        // The scalar fields do not depend on one another, so the order of these assignments has no
        // effect on the result.
        deadReplacement = new AssetReference(characterDamage.deadReplacement);
        return characterDamage;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var characterDamage = (CharacterDamage)c;
        characterDamage.hitPoints = hitPoints;
        characterDamage.EnemyCounters = EnemyCounters;
        characterDamage.notParent = notParent;
        characterDamage.removeBody = removeBody;
        characterDamage.bodyStayTime = bodyStayTime;
        // Resolved as a Transform to match the component's field type.
        characterDamage.deadReplacement = deadReplacement.As<Transform>();
        return characterDamage;
    }

    public bool Equals(CharacterDamageProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        // deadReplacement is compared through AssetReference.Equals, and the floats are compared
        // exactly, so hitPoints of 100f and 100.001f differ.
        return hitPoints.Equals(other.hitPoints) && EnemyCounters.Equals(other.EnemyCounters) &&
               notParent.Equals(other.notParent) && removeBody.Equals(other.removeBody) &&
               bodyStayTime.Equals(other.bodyStayTime) && deadReplacement.Equals(other.deadReplacement);
    }

    public override bool Equals(object obj) { return Equals(obj as CharacterDamageProxy); }
}
