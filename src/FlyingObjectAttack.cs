using UnityEngine;

public class FlyingObjectAttack : MonoBehaviour {

    [Header("Hearing trigger values")]
    [Tooltip("Maximum value in m for listening the player and start chasing him")]
    [SerializeField]
    private float listenerRange; //Maximum value in meters for listening the player while flying

    [Tooltip("Maximum value in m for start attacking the player")]
    [SerializeField]
    private float attackRange;

    [Tooltip("When the player walks towards the helicopter, this distance indicates when the helicopter should start searching him (so the player can't hide below without beign noticed)")]
    [SerializeField]
    private float rangeToSearch;

    [Header("Shooting elements")]
    [Tooltip("Transform from the turret gun game object")]
    [SerializeField]
    private Transform turrenGunTransform;

    [Tooltip("Transform from the empty game object that shows where to instantiate the bullets")]
    [SerializeField]
    private Transform bulletInstantiationTransform;

    [SerializeField]
    private float heightOffset; //Used for handling the height offset for a certain angle

    [Tooltip("Layer mask that indicates which layer should be taken into account for the raycasts")]
    [SerializeField]
    private LayerMask layerMask; 

    [Tooltip("The minimum rotation value (in degrees) that the turret can rotate while aiming the player")]
    [SerializeField]
    private float minmumTurretRotation;

    [Tooltip("The maximum rotation value (in degrees) that the turret can rotate while aiming the player")]
    [SerializeField]
    private float maximumTurretRotation;

    [Header("Normal attack")]
    [Tooltip("The number of bullets per each time the helicopter shoots towards the player")]
    [SerializeField]
    private float numberOfBulletsPerFire;

    [Tooltip("Time between shoots.")]
    [SerializeField]
    private float fireRate;

    [Tooltip("Time between bullets")]
    [SerializeField]
    private float bulletRate;

    [Tooltip("The inaccuracy degree value that the helicopter can get to fail while shooting directly the player")]
    [SerializeField]
    private float inaccuracyDegree;

    [Tooltip("The transform component from an empty game object that works as an auxiliar for the inaccuracy degrees")]
    [SerializeField]
    private Transform ghostObject;

    [Header("Eight movement attack")]
    [Tooltip("The number of bullets per each time the helicopter shoots towards the player (it should be higher than the normal attack)")]
    [SerializeField]
    private float numberOfBulletsPerFireForEight;

    [Tooltip("Time between shoots.")]
    [SerializeField]
    private float fireRateForEight;

    [Tooltip("Time between bullets (can be lower than normal attack)")]
    [SerializeField]
    private float bulletRateForEight;

    [Tooltip("The angle value (in degrees) to move the turret manually and aim to a certain direction")]
    [SerializeField]
    private float turretAngles;


    private RaycastHit hit;
    private FlyingObjectAnimations flyingObjectAnimations; //Reference component for getting the horizontal flight animation
    private float frontTiltDegrees; //Degree value on the horizontal axis of the fly

    private BulletPooling bulletPooling;

    [Header("For testing only")]
    private bool startAiming; //Testing only
    private bool startShooting; //Testing only

    private void Start() {
        flyingObjectAnimations = GetComponent<FlyingObjectAnimations>();
        bulletPooling = GetComponent<BulletPooling>();
    }

    private void OnDrawGizmos() {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, listenerRange);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);
    }

    #region GUN FUNCTIONS

    /// <summary>
    /// Indicates if the player is inside of the range for listening
    /// </summary>
    /// <param name="playerPosition"></param>
    /// <returns></returns>
    public bool IsInSight(Vector3 playerPosition) {
        Vector3 directionToFollow = playerPosition-turrenGunTransform.position;
       
        Vector3 raycastVector = Vector3.RotateTowards(turrenGunTransform.forward, directionToFollow, 10 * Time.deltaTime, .5f);

        turrenGunTransform.LookAt(playerPosition);
        Debug.DrawRay(turrenGunTransform.transform.position, raycastVector * listenerRange, Color.red);
        if (Physics.Raycast(turrenGunTransform.transform.position, raycastVector, out hit, listenerRange, layerMask)) {
            if (hit.collider.CompareTag("Player")) {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool AimToPlayer(Vector3 playerPosition) {

        //Get the angle necessary for the turret to rotate towards the player
        float opositeSide = transform.position.y - (playerPosition.y + heightOffset);
        float adyacentSide = Vector3.Distance(transform.position, playerPosition);

        float tangent = Mathf.Atan(opositeSide / adyacentSide);
        float degreesAngle = (180 * tangent) / Mathf.PI;

        //Since the helicopter is having a front tilt angle when flying normally, it has to take into account in the proper rotation for the turret
        frontTiltDegrees = flyingObjectAnimations.GetFrontTiltDegrees();
        float gunRotation = degreesAngle - frontTiltDegrees;

        //Clamp the value between a minimum and maximum
        gunRotation = Mathf.Clamp(gunRotation, minmumTurretRotation, maximumTurretRotation);
        turrenGunTransform.localEulerAngles = new Vector3(gunRotation,turrenGunTransform.localEulerAngles.y,turrenGunTransform.localEulerAngles.z);

        //Raycast part to determine if the player is in the line of sight for attacking
        Vector3 directionToFollow = playerPosition - turrenGunTransform.position;

        Debug.DrawRay(turrenGunTransform.position, directionToFollow * attackRange, Color.magenta);
        if (Physics.Raycast(turrenGunTransform.position, directionToFollow, out hit, attackRange, layerMask)) {
            Debug.Log("RAYCAST TAG: " + hit.collider.tag);
            if (hit.collider.CompareTag("Player")) {
                return true; //If so
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Function for shooting bullets to the player with an certain amount of inaccuracy
    /// </summary>
    /// <param name="playerPosition"></param>
    public void Shoot(Vector3 playerPosition) {

        Vector3 directionToFollow = playerPosition - bulletInstantiationTransform.position;

        float distance = Vector3.Distance(playerPosition, transform.position);
        float inaccuracyDegreeInRadians = (inaccuracyDegree * Mathf.PI) / 180; //Includes a little bit of inaccuracy for the aiming gun in order to not make the helicopter always shooting the player
        float maxRandomDistance = distance * (Mathf.Tan(inaccuracyDegreeInRadians));

        Vector3 auxPosition = playerPosition;
        Vector3 direction = new Vector3(maxRandomDistance * Random.Range(-1, 2), maxRandomDistance * Random.Range(-1, 2), 0.0f);
        auxPosition = auxPosition + direction;
        ghostObject.position = auxPosition;
        ghostObject.LookAt(transform);

        Vector3 directionGhost = ghostObject.localPosition;

        bulletInstantiationTransform.LookAt(ghostObject);
        Vector3 RaycastDirection = auxPosition - bulletInstantiationTransform.position;
        Debug.DrawRay(bulletInstantiationTransform.position, RaycastDirection * attackRange, Color.yellow);

        //Perform the bullet instantiation and shooting process
        RaycastHit hit;
        GameObject bullet = bulletPooling.GetBullet();
        if (bullet != null) {
            bullet.transform.position = bulletInstantiationTransform.position;
            bullet.transform.rotation = bulletInstantiationTransform.rotation;
            bullet.SetActive(true);
        }
    }

    /// <summary>
    /// Only for shooting directly forward with a defined direction with a manual gun angle
    /// </summary>
    public void ShootForward() {
        turrenGunTransform.localEulerAngles = new Vector3(turretAngles, turrenGunTransform.localEulerAngles.y, turrenGunTransform.localEulerAngles.z);

        Debug.DrawRay(bulletInstantiationTransform.position, bulletInstantiationTransform.forward * attackRange, Color.yellow);
        RaycastHit hit;
        GameObject bullet = bulletPooling.GetBullet();
        if (bullet != null) {
            bullet.transform.position = bulletInstantiationTransform.position;
            bullet.transform.rotation = bulletInstantiationTransform.rotation;
            bullet.SetActive(true);
        }
    }

    #endregion

    public float GetListenerRange() {
        return listenerRange;
    }

    public float GetAttackRange() {
        return attackRange;
    }

    public float GetNumberOfBulletsPerFire() {
        return numberOfBulletsPerFire;
    }

    public float GetRangeToSearch() {
        return rangeToSearch;
    }

    public float GetFireRate() {
        return fireRate;
    }

    public float GetBulletRate() {
        return bulletRate;
    }

    public float GetNumberOfBulletsPerFireEight() {
        return numberOfBulletsPerFireForEight;
    }

    public float GetFireRateForEight() {
        return fireRateForEight;
    }

    public float GetBulletRateForEight() {
        return bulletRateForEight;
    }
}
