/*
 * Heals the player by heal every delay seconds while they are inside; with a limit, healing stops
 * once hit points have grown by limit since first entry or reached the maximum.
 */
using UnityEngine;

public class HealZone : MonoBehaviour {
	public float heal=1.0f;
	public float delay=0.175f;
	public bool hasALimit=true;
	public float limit=50.0f;
	public bool removeAfterUse=true;
	private float healTime;
	private FPSPlayer player;
	private float hitPointsAtStart;
	private bool hasEntered;
	private bool limitReached;

	void  Start (){
		player=Locator.Get<FPSPlayer>();
	}

	void  OnTriggerStay ( Collider col  ){
		if ( col.gameObject.tag=="Player" ){
			if ( hasALimit && !hasEntered ){
				hitPointsAtStart=player.hitPoints;
				hasEntered=true;
			}
			if ( hasALimit ){
				if ( !limitReached && ( player.hitPoints>=hitPointsAtStart+limit || player.hitPoints==player.maximumHitPoints ) ){
					limitReached=true;
					
					// Snaps hit points to start plus limit, capped at the maximum: start 30, limit
					// 50, max 100 gives 80; start 80 gives 100.
					player.hitPoints=hitPointsAtStart+limit;
					if ( hitPointsAtStart+limit>player.maximumHitPoints ){
						player.hitPoints=player.maximumHitPoints;
					}
					if (removeAfterUse) {
						Destroy(gameObject);
					}
				}
			}
			if ( healTime<Time.time && !limitReached ){
				player.HealPlayer ( heal );
				healTime=Time.time+delay;
			}
		}
	}
}
