using UnityEngine;

public static class C10toC16Enemy {

    // Only the Transform has a proxy on both sides; the host keeps its own name and prefab.
    public static GameObjectProxy ConvertC10ToC16Enemy(GameObjectProxy c10Enemy, GameObjectProxy c16Host) {
        TransformProxy c10Transform = c10Enemy.components[0].proxy as TransformProxy;

        c16Host.components[0].proxy = c10Transform;
        return c16Host;
    }
}
