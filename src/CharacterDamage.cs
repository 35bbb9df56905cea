/*
 * Health of an old-style NPC. ApplyDamage takes hit points away; at zero the character is
 * replaced by its dead replacement, which is removed after bodyStayTime when removeBody is set.
 */
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
	public float hitPoints = 100f;
	public Transform deadReplacement;
	public int EnemyCounters;
	public bool notParent;
	public bool removeBody;
	public float bodyStayTime = 15f;

	public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackPos)
	{
		if (hitPoints <= 0f)
			return;

		hitPoints -= damage;
		if (hitPoints <= 0f)
			Die();
	}

	void Die()
	{
		if (deadReplacement)
		{
			Transform dead = Instantiate(deadReplacement, transform.position, transform.rotation);
			if (removeBody)
				Destroy(dead.gameObject, bodyStayTime);
		}
		Destroy(gameObject);
	}
}
