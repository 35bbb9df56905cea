using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HelicopterBullet : MonoBehaviour {

    [SerializeField]
    private int damage; //Integer for applying the damage to the player

    [SerializeField]
    private float secondsForDestroy; //Time for destroying the bullets after instantiation

    [SerializeField]
    private float speed; //Force speed for instantiate and move the projectile

    [SerializeField]
    private GameObject explosionPrefab;

    [SerializeField]
    private float radiusForAreaDamage; //If the bullet is instantiate inside of the radius (if there's a collision), it will apply area damage to the player
    [SerializeField]
    private float areaDamage; //The area damage to the player (it should be higher than the normal bullet)

    [SerializeField]
    private bool isBomb; //Determines whether or not this bullet is a bomb or if it is a nomral bullet

    private bool startMoving;

    private BulletPooling bulletPooling;
    //Gameobjects
    private GameObject playerObject;
    private GameObject helicopterObject;

    //SoundManager
    private HelicopterSoundManager helicopterSoundManager;

    private void OnDrawGizmos() {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(transform.position, radiusForAreaDamage);
    }

    private void Awake() {
        helicopterObject = GameObject.Find("NPC-Helicopter");
        bulletPooling = helicopterObject.GetComponent<BulletPooling>();
    }

    private void Start() {
        playerObject = GameObject.Find("FPS Player");
        helicopterSoundManager = helicopterObject.GetComponent<HelicopterSoundManager>();
        StartCoroutine("DestroyBullet");
    }

    private void OnEnable() {
        StartCoroutine("DestroyBullet");
        startMoving = true;
        GetComponent<BoxCollider>().enabled = true;
        
        //Apply force
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
    }

    /// <summary>
    /// Determines if there are player in the area for damaging (helicopter bomb)
    /// </summary>
    private void CheckForAreaDamage() {

        float squaredRange = Vector3.SqrMagnitude(playerObject.transform.position - transform.position);

        if(squaredRange <= radiusForAreaDamage * radiusForAreaDamage) {
            FPSPlayer player = playerObject.GetComponent<FPSPlayer>();
            if (player) {
                player.ApplyDamage((int)areaDamage);
            }
        }
    }

    /// <summary>
    /// Collision verification for hitting the player
    /// </summary>
    /// <param name="coll"></param>
    private void OnCollisionEnter(Collision coll) {

        //If the player is hit
        if(coll.gameObject.CompareTag("Player")) {
            FPSPlayer player = coll.gameObject.GetComponent<FPSPlayer>();
            if (player) {
                player.ApplyDamage(damage);
            }
        }
        else {
            CheckForAreaDamage();
            HitExplosion();
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets explosion and deals total damage to an enemy
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other) {
        
        if(other.gameObject.tag =="Enemy"){
           Stats enemyhealth = other.gameObject.GetComponent<Stats>();
           CharacterDamage enemydamage = other.gameObject.GetComponent<CharacterDamage>();


           if(enemyhealth){
               // Damage statement for total damage to the NPC
               enemyhealth.Damage(enemyhealth.MaxHealth, Vector3.zero, Vector3.zero);
           }
           if(enemydamage){
               // Damage statement for total damage to the NPC
                enemydamage.ApplyDamage(enemydamage.hitPoints, Vector3.zero, Vector3.zero);
           }
           HitExplosion();
           GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Instantiates an explosion object after hitting
    /// </summary>
    private void HitExplosion() {
        //Play sound beforehand to avoid calling sound manager for an inactive gameobject
        if(isBomb) {
            helicopterSoundManager.PlayHelicopterExplosionSound();
        }
        else {
            helicopterSoundManager.PlaybulletExplosionSound();
        }

        GameObject explosion = bulletPooling.GetExplosion();
        if (explosion != null) {
            explosion.SetActive(true);
            explosion.transform.position = transform.position;
            explosion.transform.rotation = transform.rotation;
        }
    }

    /// <summary>
    /// Deactivates the bullet after a certain amount of time
    /// </summary>
    /// <returns></returns>
    IEnumerator DestroyBullet() {
        yield return new WaitForSeconds(secondsForDestroy);
        gameObject.SetActive(false);
    }
}
