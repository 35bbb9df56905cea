/*
 * A land mine: any damage sets off the ExplosiveObject beside it.
 */
using UnityEngine;

public class MineExplosion : MonoBehaviour
{
	public void ApplyDamage(float damage)
	{
		GetComponent<ExplosiveObject>().Explode();
	}
}
