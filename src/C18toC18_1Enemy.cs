/*
 * Converts a C18 enemy proxy into a C18_1 enemy proxy by handing over prefab details, name and the
 * component proxies in slots 0, 3, 4 and 7. All other slots of the C18_1 proxy keep their own
 * values, and the modified C18_1 proxy is returned.
 */
using UnityEngine;

public static class C18toC18_1Enemy {

    public static GameObjectProxy ConvertC18ToC18_1Enemy(GameObjectProxy c18, GameObjectProxy c18_1) {
        TransformProxy c18Transform = c18.components[0].proxy as TransformProxy;
        NavMeshAgentProxy c18NavMeshAgent = c18.components[1].proxy as NavMeshAgentProxy;
        BoxColliderProxy c18BoxCollider = c18.components[2].proxy as BoxColliderProxy;
        EnemyProxy c18Enemy = c18.components[3].proxy as EnemyProxy;
        EnemyStateMachineProxy c18StateMachine = c18.components[4].proxy as EnemyStateMachineProxy;
        EnemyWeaponProxy c18Weapon = c18.components[5].proxy as EnemyWeaponProxy;
        StatsProxy c18Stats = c18.components[6].proxy as StatsProxy;
        AudioSourceProxy c18AudioSource = c18.components[7].proxy as AudioSourceProxy;

        c18_1.prefabDetails = c18.prefabDetails;
        c18_1.name = c18.name;
        // These proxies are moved by reference, so the C18 and C18_1 objects share the same
        // transform, enemy, state machine and audio source instances afterwards.
        c18_1.components[0].proxy = c18Transform;
        c18_1.components[3].proxy = c18Enemy;
        c18_1.components[4].proxy = c18StateMachine;
        c18_1.components[7].proxy = c18AudioSource;
        return c18_1;
    }
}
