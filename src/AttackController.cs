using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using Random = UnityEngine.Random;

public class AttackController : MonoBehaviour
{
    [Header("Canon Settings.")]
    [Tooltip("Time between shots.")]    [SerializeField]    float fireRate; // tiempo espera entrel los disparos
    [Tooltip("Angular speed of the canon head..")]      [SerializeField]                 float aiming; // velocidad con que el tanque gira
                                        
    [Tooltip("Damage dealt per shot.")] [SerializeField]                 int damage;    // daño por cada disparo
    [Tooltip("Max distance to shoot.")] [SerializeField]             float fireRange; // distancia maxima a la que dispara
    [Tooltip("Max distance to notice the player.")] [SerializeField]             float attackRange;

    private bool shoot; // bool auxiliar si es que se puede disparar, utilizado en el wait and shoot
		    
    [Header("Object References.")]
    public GameObject head;     // la cabeza del tanque
    [SerializeField]           GameObject proyectile;    // proyectil que lanza el tanque
    [SerializeField]                   Transform spawnPoint;    // lugar de origen del proyectil y tambien la direccion en que miden los 'raycast'
    private              Coroutine fireControl;   // corrutina para llamar a shoot
    private            Animator barrelAnim;     // animacion de la 'escopeta' del tanque
    private              Animator tankAnim;        // animacion del tanque
    [SerializeField]             GameObject fireParticle;        // particula fuego
    [SerializeField]            GameObject dustParticle;        // particula polvo
    private           AudioSource turretSound; // audio de selecion de objetivo
    private           AudioSource shootSound;  // audio del disparo   
    private                   bool Aiming;        // bool auxiliar en el IsAiming

    [Header("Developer debug eyes only.")]
    public             Transform GhostObject;   // objeto para marcar la direccion del objetivo(debuggin)
    public             Transform GhostObject2;  // objeto para marcar la direccion de la ultima posicion(debuggin)

    public           Vector3 lastPlayerPos;   // ultima posicion del jugador
    public              bool isPlayerLost;       // bool que indica si el jugador no esta en rango del tanque
    private          Coroutine isLostTimer;   // contador de perdida de jugador

    [SerializeField]       Transform barrel;// cañon del tanque
    [Tooltip("Projectile speed.")]  [SerializeField]    float bulletSpeed = 100; // velocidad de la bala
    [Tooltip("Inaccuracy in degrees.")]                [SerializeField] float inaccuracyXYDegree = 5.0f; // cantidad de inaccuracy de la bala {XY}
    [SerializeField]             float inaccuracyZDegree = 2.0f; // cantidad de inaccuracy en el eje z
        
    [Header("Searching properties")]
    [Tooltip("Time before the tank looses the player and start serching")] [SerializeField]  float isLostTime = 10.0f; // tiempo hasta que esta busca al jugador
    public            float timeSpeed = 1.0f; // escala de tiempo
    [SerializeField]              float playerHeightOffset = 73.3f;       // offset para la posicion de enemigo

    void Awake()
    {
        shoot              = true;
        barrelAnim         = head.GetComponent<Transform>().GetChild(0).GetChild(0).GetComponent<Animator>();
        tankAnim           =  head.GetComponent<Transform>().parent.GetComponent<Animator>();

        fireParticle.SetActive(false);
        dustParticle.SetActive(false);

        turretSound        = head.GetComponent<AudioSource>();
        shootSound         = spawnPoint.GetComponent<AudioSource>();


        // seteo de audios
        turretSound.clip = GetComponent<TankAIController>().audioFX[2];
        turretSound.loop = true;

        shootSound.clip = GetComponent<TankAIController>().audioFX[1];
        shootSound.loop = false;


    }

    void Update()
    {
    }

    public void IsAiming(GameObject player) // sequimiento del target(jugador)
    {
        Debug.DrawRay(spawnPoint.transform.position, spawnPoint.transform.right * 2f, Color.black);
        Debug.DrawRay(spawnPoint.transform.position, spawnPoint.transform.right * -2f, Color.black);

        RaycastHit hit;
        if (Physics.Raycast(spawnPoint.transform.position, spawnPoint.transform.right * -1f, out hit, 2f) || Physics.Raycast(spawnPoint.transform.position, spawnPoint.transform.right, out hit, 2f))
        {
            if (GetComponent<TankStateController>().myAIState == TankStateController.AIStates._Firing)
            {
                if (hit.collider.tag != "Enemy")
                {
                    GetComponent<TankIdle>().IsNotAiming();
                    return;
                }
            }
        }

        Aiming = true;
        Vector3 targetDirection = player.transform.position - barrel.position;

        targetDirection.y = 0;

        Vector3 newDir = Vector3.RotateTowards(head.transform.forward, targetDirection, aiming * Time.deltaTime, 0.5f);

        head.transform.rotation = Quaternion.LookRotation(newDir);

        Debug.DrawRay(spawnPoint.transform.position, newDir * fireRange, Color.red);

        if (!turretSound.isPlaying)
            turretSound.Play();
    }

    public void StopTurretSound()
    {
        turretSound.Stop();
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, fireRange);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, attackRange);
    }

    public void FireProjectile(GameObject player)  // determinacion de disparo del tanque
    {
        Vector3 targetDirection = player.transform.position - spawnPoint.transform.position;

        float dist = Vector3.Distance(player.transform.position, transform.position);

        float inaccurAngle = inaccuracyXYDegree * Mathf.PI / 180;

        float targetRange = dist * Mathf.Tan(inaccurAngle);

        Vector3 targetPosition = player.transform.position;

        Vector3 targetOffset = new Vector3(targetRange * Random.Range(-1,2), targetRange * Random.Range(-1, 2), 0);

        targetPosition += targetOffset;

        GhostObject.position = targetPosition;
        GhostObject.LookAt(transform);
        Vector3 newPos = GhostObject.localPosition;

        spawnPoint.LookAt(GhostObject);
        float angle = Mathf.Asin(Mathf.Clamp((player.transform.position.y - playerHeightOffset) / dist, -1f, 1f));
            //asin = high/hipo

        float degrees = 180 * angle / Mathf.PI;

        degrees = Mathf.Clamp(degrees, -5f, 60);

        degrees += Random.Range(inaccuracyZDegree * -1, inaccuracyZDegree);

        barrel.localEulerAngles = new Vector3(degrees * -1 , barrel.localEulerAngles.y, barrel.localEulerAngles.z);

        Vector3 targetDirection2 = targetPosition - spawnPoint.transform.position;

        Debug.DrawRay(spawnPoint.transform.position, targetDirection2 * fireRange, Color.magenta);

        Debug.DrawRay(spawnPoint.transform.position, spawnPoint.transform.forward * fireRange, Color.blue);

        Debug.DrawRay(spawnPoint.transform.position, barrel.forward * fireRange * 2f, Color.cyan);


        RaycastHit hits;

        if (Physics.Raycast(spawnPoint.transform.position, barrel.forward, out hits, fireRange * 2))
        {            
            lastPlayerPos = player.transform.position;

            if (hits.collider.tag == "Player")
            {
                Debug.Log("Target looked...");
                StopTurretSound();
                if (shoot)
                {
                    shoot = false;
                    fireControl = StartCoroutine(WaitAndShoot(fireRate, targetDirection2));
                }
                SetLostFalse();                
            }
            else
            {   
                if (!isPlayerLost)
                {
                    isPlayerLost = true;
                    isLostTimer = StartCoroutine("IsLostCount");
                }
            }
        }
    }

    public void SetLostFalse()
    {
        isPlayerLost = false;
        StopCoroutine("IsLostCount");
    }

    IEnumerator ReturnToIdle()
    {
        yield return new WaitForSeconds(3.0f);

        GetComponent<TankStateController>().isSearching = false;
        GetComponent<TankStateController>().myAIState = TankStateController.AIStates._Idle;
    }

    IEnumerator IsLostCount()
    {
        yield return new WaitForSeconds(isLostTime);
        GetComponent<TankStateController>().isSearching = true;
        GhostObject2.position = lastPlayerPos;
        GetComponent<TankStateController>().myAIState = TankStateController.AIStates._Searching;
    }

    IEnumerator WaitAndShoot(float waitTime, Vector3 dir) // espera para poder disparar otra vez
    {
        shootSound.Play();
        Debug.Log("FiredBullet");
        GameObject bullet = Instantiate(proyectile, spawnPoint.position, spawnPoint.rotation);
        bullet.GetComponent<Rigidbody>().velocity = spawnPoint.transform.forward * bulletSpeed;
        bullet.GetComponent<proyectileController>().damage = damage;
        barrelAnim.SetTrigger("Fire");
        tankAnim.SetTrigger("Fire");
        fireParticle.SetActive(true);
        dustParticle.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        shoot = true;       
    }

    public float GetFireRange()
    {
        return fireRange;
    }

    public float GetAttackRange()
    {
        return attackRange;
    }
}
