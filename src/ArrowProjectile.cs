/*
 * An arrow is launched by one of two Fire overloads, which place it one unit above and ahead of
 * the shooter and push it toward the target. Update keeps it pointing along its velocity and
 * removes it once LifeSpan passes. Its first collision with anything outside the NPCs layer either
 * damages the player and removes the arrow at once, or freezes the arrow in place for StickTime.
 */
using System.Collections;
using UnityEngine;

public class ArrowProjectile : MonoBehaviour
{
	private FPSPlayer player;
	public Rigidbody Body;

	public float ShotForce = 1f;
	public float LifeSpan = 5f;
	public float StickTime = 0.75f;

	private float Age;
	private bool Hit;

	private int Damage = 1;

	void Update()
	{
		Age += Time.deltaTime;

		if (Age >= LifeSpan)
		{
			Destroy(gameObject);
		}

		if (Hit)
			return;

		if (Body.velocity.sqrMagnitude != 0)
		{
			transform.forward = Body.velocity.normalized;
		}
	}

	void OnCollisionEnter(Collision o)
	{
		if (o.gameObject.layer == LayerMask.NameToLayer("NPCs") || Hit)
			return;

		Hit = true;

		if (o.collider.CompareTag("Player"))
		{
			if (!player)
				player = o.gameObject.GetComponent<FPSPlayer>();
			if (player)
				player.ApplyDamage(Damage);

			Destroy(gameObject);
		}
		else
		{
			// A kinematic body no longer moves under physics, so the arrow stays stuck where it
			// hit, and Hit already stops Update from turning it.
			Body.isKinematic = true;
			
			StartCoroutine(Kill());
		}
	}
	IEnumerator Kill()
	{
		yield return new WaitForSeconds(StickTime);
		
		Destroy(gameObject);
	}

	public void Fire(NPCAttack Shooter, int damage, Vector3 Target)
	{
		Damage = damage;

		transform.position = Shooter.transform.position + (Shooter.transform.up * 1) + (Shooter.transform.forward * 1);

		Vector3 fireDir = (Target + (Shooter.transform.up * 1.5f) - (transform.position)) * ShotForce;

		Body.AddForce(fireDir, ForceMode.Impulse);

		transform.forward = fireDir.normalized;
	}
	public void Fire(EnemyWeapon Shooter, int damage, Vector3 target)
	{
		Damage = damage;

		transform.position = Shooter.transform.position + (Shooter.transform.up * 1) + (Shooter.transform.forward * 1);

		Vector3 fireDir = (target - (transform.position)) * ShotForce;

		Body.AddForce(fireDir, ForceMode.Impulse);

		transform.forward = fireDir.normalized;
	}
}
