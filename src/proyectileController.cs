/*
 * Applies damage when a projectile collides with or triggers another object, plays a hit sound on
 * player hits and spawns an explosion. Player hits pass the damage field to FPSPlayer. Objects
 * tagged Enemy are given damage equal to their own MaxHealth or hitPoints. After a hit the
 * collider is turned off and the projectile is destroyed half a second later.
 */
using UnityEngine;

public class proyectileController : MonoBehaviour
{
    public int damage = 15;
    AudioSource hitSound;
    [SerializeField]
    AudioClip sound;
    [SerializeField]
    GameObject explosionPrefab;

    // Start is called before the first frame update
    void Start()
    {
        hitSound = GetComponent<AudioSource>();
        // The collider is enabled here and disabled after the first hit, so each projectile reacts
        // to one contact.
        GetComponent<BoxCollider>().enabled = true;
        hitSound.clip = sound;
        hitSound.loop = false;
    }

    //Collision of the projectile with anything lets ogananize the tags
    private void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.gameObject.tag);
        if (col.gameObject.tag == "Player")
        {
            FPSPlayer player = col.gameObject.GetComponent<FPSPlayer>();
            // The sound plays from the projectile itself, which is destroyed 0.5 seconds later, so
            // playback ends then.
            hitSound.Play();
            
            if (player)
            {
                player.ApplyDamage(damage);
            }
            Debug.Log("Player Hit!!");
        }

        if (col.gameObject.tag == "Enemy")
        {
            Debug.Log("NPC Hit!!");

            Stats _enemyRef = col.gameObject.GetComponent<Stats>();
            CharacterDamage _tankRef = col.gameObject.GetComponent<CharacterDamage>();

            if (_enemyRef)
            {
                _enemyRef.Damage(_enemyRef.MaxHealth, Vector3.zero, Vector3.zero);
            }
            if (_tankRef)
            {
                _tankRef.ApplyDamage(_tankRef.hitPoints, Vector3.zero, Vector3.zero);
            }
        }

		// Every collision reaches here with a tag, so the explosion spawns for all hits, not only
		// player or enemy ones.
		if (col.gameObject.tag != null) {
			HitExplosion ();
		}

        GetComponent<BoxCollider>().enabled = false;
    	Destroy(gameObject, 0.5f);
    }

    /// <summary>
    /// Only Enemy-tagged triggers are handled. Any other trigger is logged and the projectile
    /// carries on.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Projectile trigger with: " + other.gameObject.tag);
        if (other.gameObject.tag == "Enemy")
        {
            Debug.Log("NPC Hit!!");

            Stats _enemyRef = other.gameObject.GetComponent<Stats>();
            CharacterDamage _AIRef = other.gameObject.GetComponent<CharacterDamage>();

            if (_enemyRef)
            {
                _enemyRef.Damage(_enemyRef.MaxHealth, Vector3.zero, Vector3.zero);
            }
            if (_AIRef)
            {
                _AIRef.ApplyDamage(_AIRef.hitPoints, Vector3.zero, Vector3.zero);
            }

			HitExplosion ();
            GetComponent<BoxCollider>().enabled = false;
            Destroy(gameObject, 0.5f);
        }
    }

	/// <summary>
	/// The explosion is placed at the projectile's position and removed after 4 seconds.
	/// </summary>
	void HitExplosion(){
		GameObject explosion = Instantiate (explosionPrefab, transform.position, Quaternion.identity);
		Destroy(explosion, 4.0f);
	}
}
