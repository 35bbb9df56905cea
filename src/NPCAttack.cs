/*
 * The weapon settings of an old-style NPC, kept for its proxy and for arrows fired from it.
 */
using UnityEngine;

public class NPCAttack : MonoBehaviour
{
	public float range = 100f;
	public float inaccuracy = 0.5f;
	public float fireRate = 0.097f;
	public int burstShots;
	public int randomShots;
	public float force = 20f;
	public float damage = 10f;
	public int bulletsPerClip = 50;
	public int ammo = 150;
	public float reloadTime = 1.75f;
	public float flashTime = 0.02f;
}
