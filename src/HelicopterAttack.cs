using System.Collections;
using UnityEngine;

public class HelicopterAttack : MonoBehaviour
{
    #region IMPORTANT THING TO KNOW

    //THE TOWER OFF THE HELICOPTER ONLY MOVES ON X AXIS
    //(PITCH IS THE PITCH!)

    #endregion IMPORTANT THING TO KNOW

    [SerializeField]
    private LayerMask layerMask;

    #region Turret Gun

    //To make the turret gun (and turretPoint) rotate
    [Header("Turret gun properties")]
    [SerializeField]
    private Transform turretPointTransform;

    //References to the transforms that make the rotating parts of the turret gun on the heli
    [SerializeField]
    private Transform turretGunTransform;

    //If the X axis rotation is lesser than this one then it will be clamped to this rotation
    [SerializeField]
    private float minimumTurretRotation;

    //If the X axis rotation is greater than this one then it will be clamped to this rotation
    [SerializeField]
    private float maximumTurretRotation;

    //Giving the turret point an offset on the Y axis so our player gets the bullets at his head level (and not on his legs level)
    [SerializeField]
    private float heightOffset;

    #endregion Turret Gun

    #region Normal attack properties

    [Header("Shooting normal attack")]
    //The position where the bullets instantiate
    [SerializeField]
    private Transform bulletInstantiationTransform;

    //This make the wrong shots
    [SerializeField]
    private Transform ghostObject;

    //Variable for the tangent to find the wrong shooting angle
    [SerializeField]
    private float inaccuracyDegree;

    //Time between this heli bullets shots
    [SerializeField]
    private float rateBetweenBullets;

    //Time between the heli shots
    [SerializeField]
    private float rateBetweenShots;

    //The number of bullets fired by the heli in each shot
    [SerializeField]
    private float numberOfBulletsPerShot;

    #endregion Normal attack properties

    #region Attack stop properties

    [Header("Stop attacking state")]
    [SerializeField]
    private float secondsToStartSearching;

    #endregion Attack stop properties

    private HelicopterStatesController helicopterStates;

    //Get when the state changes. We want to move the heli to the attack position when this state starts
    private HelicopterMovement helicopterMovement;

    //Get the transform of the player
    private HelicopterChase helicopterChase;
    private HelicopterAnimations helicopterAnimations;
    private HelicopterSoundManager helicopterSoundManager;

    //Bullet and missiles prefabs
    private BulletPooling bulletPooling;
    private Transform playerTransform;
    private RaycastHit hit;

    private float attackDistance;

    private bool checkForPlayerInSight;
    private bool waitStarted;
    private bool playerInSight;

    private void Start()
    {
        helicopterStates = GetComponent<HelicopterStatesController>();
        helicopterMovement = GetComponent<HelicopterMovement>();
        helicopterChase = GetComponent<HelicopterChase>();
        attackDistance = GetComponent<HelicopterStatesController>().GetChasingDistance();
        helicopterSoundManager = GetComponent<HelicopterSoundManager>();
        helicopterAnimations = GetComponent<HelicopterAnimations>();
        bulletPooling = GetComponent<BulletPooling>();
        playerTransform = helicopterChase.GetPlayerTransform();
    }

    private void Update()
    {
        if (checkForPlayerInSight)
        {
            //Get the player transform
            playerTransform = helicopterChase.GetPlayerTransform();

            //Rotate the helicopter towards the player position
            RotateTowardsPlayer();

            PlayerIsInSight();
        }
    }

    //This functions makes the heli do a rotation towards the player
    private void RotateTowardsPlayer()
    {
        //Direction of the player position  minus the helicopter position
        var incomingVec = playerTransform.position - transform.position;

        //The Y axis coordinate gets no value, since we the heli can only turn around on Y axis
        incomingVec.y = 0;

        //The rotation value
        Quaternion rotationAngleReference = Quaternion.LookRotation(incomingVec);

        //Do the actual rotation
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationAngleReference, Time.deltaTime * 10);
    }

    private void PlayerIsInSight()
    {
        //Get the position of the player and substitute with the position of the turret point
        var positionToPlayer = playerTransform.position - turretPointTransform.position;

        // Turn the vector into a new direction (this result is used to avoid a weird error when trying to calculate the raycast)
        var newVec = Vector3.RotateTowards(turretPointTransform.forward, positionToPlayer, 10 * Time.deltaTime, 0.5f);

        //Turret point rotation towards player position
        turretPointTransform.LookAt(playerTransform.position);

        //Draw a line on Unity Editor to see the raycast
        Debug.DrawRay(turretPointTransform.transform.position, newVec * attackDistance, Color.red);

        //Checks if the player is in the raycast
        if (Physics.Raycast(turretPointTransform.transform.position, newVec, out hit, attackDistance, layerMask))
        {
            if (hit.collider.CompareTag("Player"))
            {
                playerInSight = true;

                if (!waitStarted)
                {
                    waitStarted = true;
                    StopCoroutine("ChangeToSearchMode");
                }

                RotateTurretAndShoot();
            }
            else
            {
                playerInSight = false;

                if (waitStarted)
                {
                    waitStarted = false;
                    StartCoroutine("ChangeToSearchMode");
                }
            }
        }
    }

    //This functions makes the Y axis movement of the turret point
    private void RotateTurretAndShoot()
    {
        //Distances on the Y axis (the height distances between the heli and the player
        var opposite = transform.position.y - (playerTransform.position.y + heightOffset);

        //Distance between the heli and the player (on y AND x axis)
        float adjacent = Vector3.Distance(transform.position, playerTransform.position);

        //tan = opposite/adjacent (CAHSOHTOA) It' what we need to know
        var angleRadians = Mathf.Atan(opposite / adjacent);

        //The transformation of radians to degrees
        var angleDegrees = (180 * angleRadians) / Mathf.PI;

        //The actual value of the angle to give to this.turretTransform.rotation
        var desiredRotationX = angleDegrees;

        //The desired rotation X value is clamped into this values. Because we dont want the heli tower to do crazy rotations
        desiredRotationX = Mathf.Clamp(desiredRotationX, minimumTurretRotation, maximumTurretRotation);

        //Rotation of the transform who make the turret gun tower rotate
        turretGunTransform.localEulerAngles =
            new Vector3(desiredRotationX, turretGunTransform.localEulerAngles.y, turretGunTransform.localEulerAngles.z);
    }

    private void Shoot()
    {
        //Calculate the distance between the player and this object
        var distance = Vector3.Distance(playerTransform.position, transform.position);

        //The first we need to know is the radians of the Inaccurate degree, so we can calculate imaginary distance
        var inaccuracyRadians = inaccuracyDegree * Mathf.PI / 180;

        //Use the tangent to find out what is distance that the ghost object should be from the player
        var shootDistance = distance * Mathf.Tan(inaccuracyRadians);

        //We use this position, which is the position of the player, to make the light from the ghost object where
        //the bullet will be instantiated towards the spot where we want to shoot at
        Vector3 ghostObjectDesPos = playerTransform.position;

        //Final position of the ghost object, offset by a random step of -1, 0 or 1 on each axis
        var finalPosition = new Vector3(shootDistance * Random.Range(-1, 2), shootDistance * Random.Range(-1, 2), 0);

        ghostObjectDesPos += finalPosition;

        //Do the position of the ghost object to have the new calculated position
        ghostObject.position = ghostObjectDesPos;

        //Make the object look at this object
        ghostObject.LookAt(transform);

        //Do the bullet instantiation transform have the new rotation
        bulletInstantiationTransform.LookAt(ghostObject);

        //Note the new bullet vector
        Vector3 bulletVector = ghostObjectDesPos - bulletInstantiationTransform.position;

        //Draw a line on Unity Editor to see the raycast
        Debug.DrawRay(bulletInstantiationTransform.position, bulletVector * attackDistance, Color.yellow);

        //Declare a local variable for the raycast hit
        RaycastHit _hit;

        //Checks if the player is in the raycast so the heli will shoot towards it
        if (Physics.Raycast(bulletInstantiationTransform.position, bulletVector, out _hit, attackDistance, layerMask))
        {
            if (_hit.collider.CompareTag("Player"))
            {
                //Get a bullet from the pool
                var helicopterBullet = bulletPooling.GetBullet();

                //If there's a bullet available, the initial position, rotation and position will be set
                if (helicopterBullet != null)
                {
                    helicopterBullet.transform.position = bulletInstantiationTransform.position;
                    helicopterBullet.transform.rotation = bulletInstantiationTransform.rotation;
                    helicopterBullet.SetActive(true);
                }
            }
        }
    }

    #region Attack - Search mode change

    //Method to change the heli state from attack to flying-search: This state change just like the other ones:
    //When the distance between the heli and the player are big enough and for specific time too
    private IEnumerator ChangeToSearchMode()
    {
        yield return new WaitForSeconds(secondsToStartSearching);

        helicopterStates.FromAttackToSearch();
    }

    #endregion Attack - Search mode change

    #region StartShooting Coroutines

    //One of the methods that start the shooting sequence
    private IEnumerator StartShooting()
    {
        while (true)
        {
            StartCoroutine("Shots");
            yield return new WaitForSeconds(rateBetweenShots);
            StopCoroutine("Shots");
        }
    }

    //Another one of the methods that start the shooting sequence
    private IEnumerator Shots()
    {
        //Declare a counter for the corutine time
        var counter = 0;

        while (counter < numberOfBulletsPerShot)
        {
            //Start shooting
            Shoot();

            //Play sound
            helicopterSoundManager.PlayShootingSound();

            //Wait before shooting again
            yield return new WaitForSeconds(rateBetweenBullets);

            //Stop the shooting sound
            helicopterSoundManager.StopFxSound();

            //Increment the counter in one number for each bullet shot
            counter++;
        }
    }

    #endregion StartShooting Coroutines

    #region StartAndStopAttacking

    //This method is called when the helicopter changes his state to Attacking,
    //so it will move to the point where he can attack.
    //Also, he turns on the shooting script
    public void StartAttackingMode()
    {
        checkForPlayerInSight = true;

        //Move the heli to the position it's going to attack the player
        helicopterMovement.GoDownToAttack();

        helicopterAnimations.StartFrontTilt();

        //Start shooting after the heli moves to the attack position
        StartCoroutine("StartShooting");
    }

    //This method is called when the helicopter changes his state to Searching,
    //so he will turns off the shooting scripts and goes up one more time
    public void StopAttackingMode()
    {
        //Not check for player anymore
        checkForPlayerInSight = false;

        //Move the heli to the position it was following
        helicopterMovement.GoUpAgain();

        helicopterAnimations.StopTilts();

        //Stop shooting
        StopCoroutine("StartShooting");
        StopCoroutine("Shots");
    }

    #endregion StartAndStopAttacking

    #region Getters

    public bool PlayerInSight
    {
        get { return playerInSight; }
    }

    public Transform GetTurretPointTransform()
    {
        return turretPointTransform;
    }

    #endregion Getters

    #region SetUp

    public void SetUpHelicopterAttack()
    {
        minimumTurretRotation = 5;
        maximumTurretRotation = 30;
        heightOffset = 0;
        ghostObject = GameObject.Find("GhostObject").transform;
        inaccuracyDegree = 0f;
        rateBetweenBullets = 0.2f;
        rateBetweenShots = 5;
        numberOfBulletsPerShot = 10f;
        secondsToStartSearching = 5;
    }

    #endregion SetUp
}
