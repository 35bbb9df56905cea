/*
 * Kills the player on their first entry by dealing one more than maximum hit points and plays a
 * squish sound; later entries do nothing.
 */
using UnityEngine;

public class ElevatorCrushCollider : MonoBehaviour {
	public AudioClip squishSnd;
	private bool fxPlayed;
    void OnTriggerEnter (Collider col)
    {
	    if (col.gameObject.tag=="Player") {
		    FPSPlayer Player=col.GetComponent<FPSPlayer>();
		    if ( Player && !fxPlayed ){
			    Player.ApplyDamage ((int)(Player.maximumHitPoints+1));
				AudioSource.PlayClipAtPoint (squishSnd,Player.transform.position,0.75f);
				fxPlayed=true;
			}
	    }
    }
    /// <summary>
    /// Adds a trigger BoxCollider if the object has none.
    /// </summary>
    void Reset ()
    {
		if ( gameObject.GetComponent<Collider>()==null ){
			gameObject.AddComponent<BoxCollider>();
			gameObject.GetComponent<Collider>().isTrigger=true;
		}
    }
}
