/*
 * An explosive barrel or a spider bot's charge. Any damage sets it off; the explosion hurts the
 * player and every enemy within radius by explosionDamage, then the object is gone.
 */
using UnityEngine;

public class ExplosiveObject : MonoBehaviour
{
	public float explosionDamage = 200f;
	public float damageDelay = 0.2f;
	public float blastForce = 15f;
	public float explosionHeight = 0.40f;
	public float shockwaveHeight = 0.45f;
	public float radius = 7f;

	public void Damage(float damage)
	{
		Explode();
	}

	public void Explode()
	{
		Vector3 center = transform.position;

		FPSPlayer player = Locator.Get<FPSPlayer>();
		if (player && InRange(player.transform))
			player.ApplyDamage((int)explosionDamage);

		foreach (Stats stats in FindObjectsOfType<Stats>())
		{
			if (InRange(stats.transform))
				stats.Damage(explosionDamage, stats.transform.position - center, center);
		}

		foreach (CharacterDamage character in FindObjectsOfType<CharacterDamage>())
		{
			if (InRange(character.transform))
				character.ApplyDamage(explosionDamage, character.transform.position - center, center);
		}

		Destroy(gameObject);
	}

	bool InRange(Transform other)
	{
		return (other.position - transform.position).sqrMagnitude <= radius * radius;
	}
}
