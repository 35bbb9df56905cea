/*
 * The tuning of an old-style NPC's patrol, chase and shooting, kept for its proxy.
 */
using UnityEngine;

/// <summary>
/// Only fields: nothing in this class reads or changes them, so each keeps its inspector value,
/// with these initializers as defaults for a new component.
/// </summary>
public class AI : MonoBehaviour
{
	public float randomSpawnChance = 1f;
	public float runSpeed = 6f;
	public float walkSpeed = 1f;
	public float walkAnimSpeed = 1f;
	public float runAnimSpeed = 1f;
	public float pushPower = 5f;
	public float rotationSpeed = 5f;
	public bool targetPlayer = true;
	public float shootRange = 15f;
	public float attackRange = 30f;
	public float listenRange = 30f;
	/// <summary>
	/// shotDuration has no initializer, so it starts at 0.
	/// </summary>
	public float shotDuration;
	public float shootAnimSpeed = 1f;
	public float attackRangeAmt = 30f;
	public float sneakRangeMod = 0.4f;
	public float dontComeCloserRange = 5f;
	public float delayShootTime = 0.35f;
	public float eyeHeight = 2f;
	public bool doPatrol = true;
	public bool patrolOnce;
	public bool walkOnPatrol = true;
	public bool Mine;
}
