/*
 * Forwards damage hitting this collider to the player, dropping any fractional part.
 */
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour
{
    FPSPlayer player;

    void Start()
    {
        player = Locator.Get<FPSPlayer>();
    }

    public void ApplyDamage(float damage)
    {
        player.ApplyDamage((int)damage);
    }
}
