/*
 * Damages the player, or a layer 13 collider with CharacterDamage, while it stays inside, at most
 * once per delay seconds.
 */
using UnityEngine;

public class DamageZone : MonoBehaviour {
	public float damage=1.0f;
	public float delay=1.75f;
	private float damageTime;
	private FPSPlayer player;
	private CharacterDamage enemy;

	void  Start (){
		player=Locator.Get<FPSPlayer>();
	}

	void  OnTriggerStay ( Collider o  ){
		if ( o.CompareTag("Player") && player && damageTime<Time.time ){
			player.ApplyDamage ((int)damage);
			damageTime=Time.time+delay;
		}
		// damageTime is shared, so all victims together get one hit per delay window.
		if ( o.gameObject.layer==13 ){
			enemy=o.GetComponent<CharacterDamage>();
			if ( damageTime<Time.time && enemy ){
				enemy.ApplyDamage ( damage ,Vector3.zero,transform.position );
				damageTime=Time.time+delay;
			}
		}
	}
}
