/*
 * Converts a C18 spider bot proxy to C18_1 by giving the C18_1 proxy the source's prefab details,
 * name and transform, then returning it. Both proxies are read with the same nine-slot layout, in
 * order: transform, animator, rigidbody, box collider, nav mesh agent, controller, explosive,
 * stats, audio source. Every other component of the C18_1 proxy keeps the values it already had.
 */
using UnityEngine;

public static class C18toC18_1SpiderBot {

    public static GameObjectProxy ConvertC18toC18_1SpiderBot(GameObjectProxy c18, GameObjectProxy c18_1) {
        TransformProxy c18Transform = c18.components[0].proxy as TransformProxy;
        AnimatorProxy c18Animator = c18.components[1].proxy as AnimatorProxy;
        RigidbodyProxy c18Rigidbody = c18.components[2].proxy as RigidbodyProxy;
        BoxColliderProxy c18BoxCollider = c18.components[3].proxy as BoxColliderProxy;
        NavMeshAgentProxy c18NavMeshAgent = c18.components[4].proxy as NavMeshAgentProxy;
        SpiderbotControllerProxy c18Controller = c18.components[5].proxy as SpiderbotControllerProxy;
        ExplosiveObjectProxy c18Explosive = c18.components[6].proxy as ExplosiveObjectProxy;
        StatsProxy c18Stats = c18.components[7].proxy as StatsProxy;
        AudioSourceProxy c18AudioSource = c18.components[8].proxy as AudioSourceProxy;

        // The target's slots use the same order as the source's; any slot holding another type
        // gives null here without throwing.
        TransformProxy c18_1Transform = c18_1.components[0].proxy as TransformProxy;
        AnimatorProxy c18_1Animator = c18_1.components[1].proxy as AnimatorProxy;
        RigidbodyProxy c18_1Rigidbody = c18_1.components[2].proxy as RigidbodyProxy;
        BoxColliderProxy c18_1BoxCollider = c18_1.components[3].proxy as BoxColliderProxy;
        NavMeshAgentProxy c18_1NavMeshAgent = c18_1.components[4].proxy as NavMeshAgentProxy;
        SpiderbotControllerProxy c18_1Controller = c18_1.components[5].proxy as SpiderbotControllerProxy;
        ExplosiveObjectProxy c18_1Explosive = c18_1.components[6].proxy as ExplosiveObjectProxy;
        StatsProxy c18_1Stats = c18_1.components[7].proxy as StatsProxy;
        AudioSourceProxy c18_1AudioSource = c18_1.components[8].proxy as AudioSourceProxy;

        c18_1.prefabDetails = c18.prefabDetails;
        c18_1.name = c18.name;
        // Only slot 0 is replaced, by reference, so both proxies share one transform; for example,
        // the controller and stats of the C18_1 proxy stay as they were.
        c18_1.components[0].proxy = c18Transform;
        return c18_1;
    }
}
