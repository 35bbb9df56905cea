/*
 * Carries an old-style NPC (C10: Transform, CharacterController, AI, CharacterDamage, NPCAttack,
 * AudioSource) over to a C16 enemy host (Transform, NavMeshAgent, BoxCollider, Enemy,
 * EnemyStateMachine, EnemyWeapon, Stats, AudioSource, Rigidbody): its pose and sound, the AI's speeds
 * and skin, the hit points as health, and the NPCAttack's weapon settings. The host keeps its own
 * name and prefab.
 */
using UnityEngine;

public static class C10toC16Enemy {

    public static GameObjectProxy ConvertC10ToC16Enemy(GameObjectProxy c10Enemy, GameObjectProxy c16Host) {
        TransformProxy c10Transform = c10Enemy.components[0].proxy as TransformProxy;
        AIProxy c10AI = c10Enemy.components[2].proxy as AIProxy;
        CharacterDamageProxy c10Damage = c10Enemy.components[3].proxy as CharacterDamageProxy;
        NPCAttackProxy c10Attack = c10Enemy.components[4].proxy as NPCAttackProxy;
        AudioSourceProxy c10AudioSource = c10Enemy.components[5].proxy as AudioSourceProxy;

        EnemyProxy c16Enemy = c16Host.components[3].proxy as EnemyProxy;
        EnemyWeaponProxy c16Weapon = c16Host.components[5].proxy as EnemyWeaponProxy;
        StatsProxy c16Stats = c16Host.components[6].proxy as StatsProxy;

        c16Host.components[0].proxy = c10Transform;
        c16Host.components[7].proxy = c10AudioSource;

        c16Enemy.walk = c10AI.walkSpeed;
        c16Enemy.run = c10AI.runSpeed;
        c16Enemy.skinMaterial = c10AI.skinMaterial;

        c16Stats.health = c10Damage.hitPoints;
        c16Stats.maxHealth = c10Damage.hitPoints;

        BaseEnemyWeapon.Properties weapon = c16Weapon.properties;
        weapon.range = c10Attack.range;
        weapon.fireRate = c10Attack.fireRate;
        weapon.burstShots = c10Attack.burstShots;
        weapon.randomShots = c10Attack.randomShots;
        weapon.force = c10Attack.force;
        weapon.damage = c10Attack.damage;
        weapon.flashTime = c10Attack.flashTime;
        weapon.maxBullets = c10Attack.bulletsPerClip;
        return c16Host;
    }
}
