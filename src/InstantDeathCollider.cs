/*
 * Kills an entering player by dealing one more than maximum hit points, and destroys any other
 * object that enters.
 */
using UnityEngine;

public class InstantDeathCollider : MonoBehaviour {
    void OnTriggerEnter (Collider col)
    {
	    if (col.gameObject.tag=="Player") {
		    FPSPlayer Player=col.GetComponent<FPSPlayer>();
		    Player.ApplyDamage ((int)(Player.maximumHitPoints+1));
	    }else if ( col.GetComponent<Rigidbody>() ){
		    Destroy (col.GetComponent<Rigidbody>().gameObject);
	    }else{
		    Destroy (col.gameObject);
	    }
    }
    /// <summary>
    /// Adds a trigger BoxCollider if none exists.
    /// </summary>
    void Reset ()
    {
		if ( gameObject.GetComponent<Collider>()==null ){
			gameObject.AddComponent<BoxCollider>();
			gameObject.GetComponent<Collider>().isTrigger=true;
		}
    }
}
