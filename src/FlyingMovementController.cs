/*
 * Moves a helicopter enemy through boolean flags that Update polls every frame, while the public
 * Start*State methods, called from elsewhere, switch which flags are on. The TakeOff coroutine
 * climbs to a set height, then enables obstacle checks and reports to
 * FlyingObjectStatesController. Waypoint flight alternates between turning toward the current
 * waypoint and flying forward until close to it, cycling through the list. Obstacle avoidance is a
 * raycast state machine that runs the FlyUp and FlyDown coroutines. Chase turns level toward the
 * player while flying forward, and search follows child waypoints detached to a separate parent.
 * Attack either yaws toward the player or flies a figure-eight around them, signalling when a shot
 * is allowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingMovementController : MonoBehaviour
{
    //States for avoiding obstacles
    private enum AvoidingState
    {
        startChecking,
        foundObstacle,
        passingObstacle,
        aboveObject,
    }

    //States for the type of attack
    private enum AttackState
    {
        down,
        straight,
        up,
    }

    [Header("Helicopter properties")]
    [Tooltip("The speed for taking off in m/s")]
    [SerializeField] private float takeOffSpeed;
    [Tooltip("The flying height limit in m")]
    [SerializeField] private float takeOffDistanceLimit;
    [Tooltip("The speed for landing in m/s")]
    [SerializeField] private float landingSpeed;
    [Tooltip("The speed for flying in m/s")]
    [SerializeField] private float movementSpeed;
    [Tooltip("The speed for rotating while flying in m/s")]
    [SerializeField] private float rotationSpeed;

    [Space]
    [Header("Waypoints")]
    [Tooltip("Empty game objects in the scene for creating the flight path")]
    [SerializeField] private List<GameObject> waypointsList;

    [Tooltip("Empty game objects in the scene as children from the helicopter for creating the searching path")]
    [SerializeField] private List<GameObject> searchingWaypointsList;

    /// <summary>
    /// Local offsets of the searching waypoints, captured in Start so
    /// SetSearchingWaypointsToOriginalParent can put them back around the helicopter.
    /// </summary>
    private Vector3[] searchingWaypointsPositionsArray;

    [Tooltip("Empty game object that will be used as an auxiliar parent for the searching waypoints when the helicopter enters in searching mode")]
    [SerializeField] private Transform searchingWaypointsParent;

    [Space]
    [Header("Avoiding objects")]
    [Tooltip("Empty game object in the edge of the helicopter, this will create the ray for detecting objects")]
    [SerializeField] private Transform pointToStartDetection;
    [Tooltip("How far do we want for start checking the objects")]
    [SerializeField] private float rangeToDetect;

    [Tooltip("Layers for detect with raycast")]
    [SerializeField] private LayerMask obstaclesLayerMask;

    [Space]
    [Header("Player target")]
    [Tooltip("The FPS Player transform component")]
    [SerializeField] private Transform playerTransform;
    [Tooltip("Empty game object, child of the helicopter that is used for creating the rotation while turning left/right")]
    [SerializeField] private Transform followObject;
    /// <summary>
    /// World position for followObject, recomputed on every figure-eight frame.
    /// </summary>
    private Vector3 followObjectPosition;
    [Tooltip("When the helicopter is going to start shooting while flying in eight movement (normaly the values are between 0.25 and 0.5")]
    [SerializeField] private float minorXValueForShoot;
    /// <summary>
    /// Upper bound of the xValue window; a shot is signalled only while xValue lies strictly
    /// between minorXValueForShoot and this value.
    /// </summary>
    private float maximumXValueForShoot = 0.5f;


    private Transform _transform;
    private Vector3 curvePosition;
    /// <summary>
    /// Parameter along the figure-eight curve, advanced only in EightMovement and never reset here,
    /// so a new attack continues from where the last one stopped.
    /// </summary>
    private float t;
    /// <summary>
    /// Arrival radius, compared in squared form, so 10 means within 100 squared units.
    /// </summary>
    private float distanceToWaypoint = 10f;
    private FlyingObjectAnimations flyingObjectAnimations;
    /// <summary>
    /// Ground reference: TakeOff climbs relative to it and Landing descends back to it.
    /// </summary>
    private Vector3 originalPosition;
    /// <summary>
    /// Cruising height recorded when takeoff finishes; FlyDown returns to it after an obstacle.
    /// </summary>
    private Vector3 flyingPosition;
    private int waypointCounter;
    private int searchingWaypointCounter;
    private AvoidingState avoidingState;
    private RaycastHit hit;
    private FlyingObjectStatesController flyingObjectStatesController;


    //Eight movement
    [Space]
    [Header("Eight movement")]
    [Tooltip("Size of the movement, the greater number, the bigger curve and larger flying movement for the helicopter")]
    [SerializeField] private float size = 10;
    [Tooltip("The movement speed for the helicopter, is different from the global movement speed")]
    [SerializeField] private float eightMovementSpeed = 1;

    [SerializeField] private float offsetFollow = 1f;

    /// <summary>
    /// Overwritten with the current y before each use, so the figure-eight is flown at whatever
    /// altitude the helicopter already has.
    /// </summary>
    private float heigth = 20;
    private float originalDistanceTowardsPlayer;
    private Vector3 firstPositionToEight;

    private bool startLanding;
    private bool startMoving;
    private bool startRotatingToPoint;
    private bool rotateTowardsPlayer = true;
    private bool startCheckingObstacles;
    private bool startTakingOff = true;
    private bool startChasingPlayer;
    private bool startSearching;
    private bool startRotatingToSearchPoint;
    private bool setParent;
    private bool firstMovementToEight = true;
    private bool startEightMovement;
    /// <summary>
    /// Re-armed by StartAttackState, so the curve entry point is computed once per attack.
    /// </summary>
    private bool getFirstPositionTiEight = true;
    /// <summary>
    /// Local latch: after one shot signal it stays false until SetCanShoot(true) re-arms it.
    /// </summary>
    private bool canShoot = true;
    private bool startAttacking;
    /// <summary>
    /// 0 only yaws toward the player, 1 flies the figure-eight, and any other value does nothing.
    /// </summary>
    private int attackType;
    /// <summary>
    /// Last sampled sin·cos value, kept to detect whether the curve's x factor is rising.
    /// </summary>
    private float xValue;


    // Start is called before the first frame update
    void Start()
    {
        originalPosition = this.transform.position;
        flyingObjectAnimations = GetComponent<FlyingObjectAnimations>();
        flyingObjectStatesController = GetComponent<FlyingObjectStatesController>();
        // Sized from the list so that index i in both refers to the same waypoint.
        searchingWaypointsPositionsArray = new Vector3[searchingWaypointsList.Count];
        for (int i = 0; i < searchingWaypointsPositionsArray.Length; i++)
        {
            searchingWaypointsPositionsArray[i] = searchingWaypointsList[i].transform.localPosition;
        }
        xValue = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // One-shot flags are cleared before starting their coroutine, so each starts only once per
        // request. Several flags can be on together, such as moving and obstacle checking during
        // flight.
        if (startTakingOff)
        {
            startTakingOff = false;
            StartCoroutine("TakeOff");
        }
        if (startLanding)
        {
            startLanding = false;
            StartCoroutine("Landing");
        }
        if (startMoving)
        {
            MoveTowardsWaypoint();
        }
        if (startRotatingToPoint)
        {
            // Turns toward the current route waypoint; when aligned, RotateToPoint switches on
            // startMoving.
            RotateToPoint(waypointsList[waypointCounter].transform.position,false, false);
        }
        if (startCheckingObstacles)
        {
            AvoidObstacles();
        }
        if (startChasingPlayer)
        {
            ChasePlayer();
        }
        if (startSearching)
        {
            SearchPlayer();
        }
        if (startRotatingToSearchPoint)
        {
            // Same turn for searching; when aligned it switches on SearchPlayer instead of
            // waypoint flight.
            RotateToPoint(searchingWaypointsList[searchingWaypointCounter].transform.position, false, true);
        }
        if (setParent)
        {
            setParent = false;
            SetParentToSearchingWaypoints();
        }
        if (startEightMovement)
        {
            EightMovement();
        }
        if (startAttacking)
        {
            StartAttacking();
        }
    }




    /// <summary>
    /// Resumes the route at the stored waypointCounter, beginning with a turn toward that waypoint.
    /// </summary>
    public void StartFlightState()
    {
        startRotatingToPoint = true;
        startChasingPlayer = false;
        startRotatingToSearchPoint = false;
        startSearching = false;
        startAttacking = false;
    }
    public void StartChaseState()
    {
        startMoving = false;
        startRotatingToPoint = false;
        startChasingPlayer = true;
        startRotatingToSearchPoint = false;
        startSearching = false;
        startAttacking = false;
    }
    /// <summary>
    /// Stores the attack kind and re-arms the figure-eight entry, so each attack first flies to a
    /// freshly computed point on the curve.
    /// </summary>
    public void StartAttackState(int attackType)
    {
        startMoving = false;
        startRotatingToPoint = false;
        startChasingPlayer = false;
        startRotatingToSearchPoint = false;
        startSearching = false;
        this.attackType = attackType;
        startAttacking = true;
        flyingObjectAnimations.StartFrontTilt();
        getFirstPositionTiEight = true;
        firstMovementToEight = true;
    }
    /// <summary>
    /// Search begins with a turn toward the current searching waypoint; RotateToPoint then enables
    /// SearchPlayer.
    /// </summary>
    public void StartSearchState()
    {
        startMoving = false;
        startRotatingToPoint = false;
        startRotatingToSearchPoint = true;
        startAttacking = false;
    }

    /// <summary>
    /// Also re-attaches the searching waypoints to the helicopter at their original local offsets.
    /// </summary>
    public void StopEverything()
    {
        startMoving = false;
        startRotatingToPoint = false;
        startCheckingObstacles = false;
        startChasingPlayer = false;
        startRotatingToSearchPoint = false;
        startSearching = false;
        startAttacking = false;
        SetSearchingWaypointsToOriginalParent();
    }

    #region state functions

    /// <summary>
    /// Climbs at takeOffSpeed until y reaches originalPosition.y + takeOffDistanceLimit. For
    /// example, ground 2 and limit 15 stop it at about 17, slightly above if the last step
    /// overshoots. It then records flyingPosition, enables obstacle checks and notifies the state
    /// controller.
    /// </summary>
    private IEnumerator TakeOff()
    {

        flyingObjectAnimations.StartBackTilt();
        while (true)
        {

            this.transform.Translate(Vector3.up * takeOffSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
            if (this.transform.position.y >= originalPosition.y + takeOffDistanceLimit)
            {
                flyingPosition = this.transform.position;
                flyingObjectAnimations.StopTilts();
                // Stopping by name matches the StartCoroutine("TakeOff") call in Update; the loop
                // ends at its next yield.
                StopCoroutine("TakeOff");
                startCheckingObstacles = true;
                flyingObjectStatesController.SetStartState(true);
            }
        }
    }

    /// <summary>
    /// Descends at landingSpeed until y is at or below the starting height.
    /// </summary>
    private IEnumerator Landing()
    {

        while (true)
        {
            this.transform.Translate(Vector3.down * landingSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
            if (this.transform.position.y <= originalPosition.y)
            {
                StopCoroutine("Landing");
            }
        }
    }

    /// <summary>
    /// Climbs with no limit; only AvoidObstacles stopping it by name ends the climb.
    /// </summary>
    private IEnumerator FlyUp()
    {
        while (true)
        {

            this.transform.Translate(Vector3.up * takeOffSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Descends until back at the cruising height recorded by TakeOff.
    /// </summary>
    private IEnumerator FlyDown()
    {
        while (true)
        {
            this.transform.Translate(Vector3.down * landingSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
            if (this.transform.position.y <= flyingPosition.y)
            {
                StopCoroutine("FlyDown");
            }
        }
    }

    /// <summary>
    /// Moves along local forward, so the direction comes entirely from the preceding RotateToPoint.
    /// On arrival the index wraps: with three waypoints it goes 0, 1, 2, 0. Forward motion then
    /// pauses while it turns toward the next one.
    /// </summary>
    private void MoveTowardsWaypoint()
    {
        transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
        if (Vector3.SqrMagnitude(waypointsList[waypointCounter].transform.position - transform.position) <= distanceToWaypoint * distanceToWaypoint)
        {
            if (waypointCounter < waypointsList.Count - 1)
            {
                waypointCounter++;
            }
            else
            {
                waypointCounter = 0;

            }
            flyingObjectAnimations.StopTilts();
            startMoving = false;
            startRotatingToPoint = true;
        }

    }

    /// <summary>
    /// With chasing set, the vertical part of the direction is removed, so the helicopter turns
    /// without pitching. The Slerp factor is deltaTime × rotationSpeed; at 60 frames per second and
    /// a speed of 3, about 5% of the remaining angle is closed each frame. It counts as aligned
    /// below half a degree.
    /// </summary>
    private void RotateToPoint(Vector3 pointPosition, bool chasing, bool searching)
    {
        var dir = pointPosition - transform.position;
        if (chasing)
        {
            dir.y = 0;
        }
        var rotation = Quaternion.LookRotation(dir);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
        float angle = Quaternion.Angle(transform.rotation, rotation);
        if (angle < 0.5f)
        {
            if (!searching)
            {
                startRotatingToPoint = false;
                startMoving = !chasing;
            }
            else
            {
                startRotatingToSearchPoint = false;
                startMoving = false;
                startSearching = true;
            }

            flyingObjectAnimations.StartFrontTilt();
        }

    }

    /// <summary>
    /// In startChecking, a forward hit stops forward motion and starts FlyUp. In foundObstacle, a
    /// clear forward ray stops the climb and resumes forward flight. In passingObstacle, a further
    /// hit ahead restarts the cycle, and otherwise a hit below marks aboveObject. Once the ray
    /// below is clear, FlyDown returns it to cruising height.
    /// </summary>
    private void AvoidObstacles()
    {
        Debug.DrawRay(pointToStartDetection.position, pointToStartDetection.transform.forward * rangeToDetect, Color.blue);
        Debug.DrawRay(pointToStartDetection.position, -pointToStartDetection.transform.up * rangeToDetect, Color.blue);
        switch (avoidingState)
        {
            case AvoidingState.startChecking:
                if (Physics.Raycast(pointToStartDetection.position, pointToStartDetection.transform.forward, out hit, rangeToDetect, obstaclesLayerMask))
                {
                    startMoving = false;
                    avoidingState = AvoidingState.foundObstacle;
                    StartCoroutine("FlyUp");
                }

                break;
            case AvoidingState.foundObstacle:
                if (!Physics.Raycast(pointToStartDetection.position, pointToStartDetection.transform.forward, out hit, rangeToDetect, obstaclesLayerMask))
                {
                    StopCoroutine("FlyUp");
                    avoidingState = AvoidingState.passingObstacle;
                    startMoving = true;
                }
                break;
            case AvoidingState.passingObstacle:
                // Looks 10 units beyond the normal range so a following obstacle is caught early,
                // before the downward check.
                if (Physics.Raycast(pointToStartDetection.position, pointToStartDetection.transform.forward, out hit, rangeToDetect + 10, obstaclesLayerMask))
                {
                    avoidingState = AvoidingState.startChecking;
                }
                else if (Physics.Raycast(pointToStartDetection.position, -pointToStartDetection.transform.up, out hit, rangeToDetect, obstaclesLayerMask))
                {
                    avoidingState = AvoidingState.aboveObject;
                }

                break;
            case AvoidingState.aboveObject:
                Debug.Log("ABove object");
                if (!Physics.Raycast(pointToStartDetection.position, -pointToStartDetection.transform.up, out hit, rangeToDetect, obstaclesLayerMask))
                {
                    StartCoroutine("FlyDown");
                    avoidingState = AvoidingState.startChecking;
                }
                break;
            default:

                break;
        }
    }


    /// <summary>
    /// Called every frame while chasing, so the helicopter keeps curving toward the player's
    /// current position.
    /// </summary>
    private void ChasePlayer()
    {
        transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
        RotateToPoint(playerTransform.position, true, false);

    }

    /// <summary>
    /// While the searching waypoints are still children they move with the helicopter, so they are
    /// first detached and left fixed in the world. After that, arrival and wrap-around work as in
    /// MoveTowardsWaypoint.
    /// </summary>
    private void SearchPlayer()
    {
        if (searchingWaypointsList[0].transform.parent != this.transform)
        {
            transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
            if (Vector3.SqrMagnitude(searchingWaypointsList[searchingWaypointCounter].transform.position - transform.position) <= distanceToWaypoint * distanceToWaypoint)
            {
                if (searchingWaypointCounter < searchingWaypointsList.Count - 1)
                {
                    searchingWaypointCounter++;
                }
                else
                {
                    searchingWaypointCounter = 0;

                }
                flyingObjectAnimations.StopTilts();
                startMoving = false;
                startRotatingToSearchPoint = true;
            }
        }
        else
        {
            SetParentToSearchingWaypoints();
        }


    }

    public Transform GetPlayer()
    {
        return playerTransform;
    }

    /// <summary>
    /// worldPositionStays true keeps each waypoint where it currently is in the world.
    /// </summary>
    public void SetParentToSearchingWaypoints()
    {
        Debug.Log("PARENTS");
        for (int i = 0; i < searchingWaypointsList.Count; i++)
        {
            searchingWaypointsList[i].transform.SetParent(searchingWaypointsParent, true);
        }
    }

    /// <summary>
    /// Restores the offsets captured in Start, re-centring the search pattern on the helicopter's
    /// current position.
    /// </summary>
    public void SetSearchingWaypointsToOriginalParent()
    {
        for (int i = 0; i < searchingWaypointsList.Count; i++)
        {
            searchingWaypointsList[i].transform.parent = this.transform;
            searchingWaypointsList[i].transform.localPosition = searchingWaypointsPositionsArray[i];
        }
    }


    private void StartAttacking()
    {
        switch (attackType)
        {
            case 0:// down
                // The down attack only yaws level toward the player; nothing here moves the
                // helicopter.
                var dir = playerTransform.position - transform.position;
                dir.y = 0;
                var rotation = Quaternion.LookRotation(dir);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);

                break;
            case 1: // straight

                if (getFirstPositionTiEight)
                {
                    getFirstPositionTiEight = false;
                    GetFirstPositionToEight();
                }
                EightMovement();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Entry point on the curve at the current t and altitude, centred on the player.
    /// </summary>
    private void GetFirstPositionToEight()
    {
        heigth = transform.position.y;
        firstPositionToEight = new Vector3(Mathf.Sin(t) * Mathf.Cos(t) * size + playerTransform.position.x, heigth, Mathf.Sin(t) * size + playerTransform.position.z);
    }

    /// <summary>
    /// The curve is x = sin t·cos t·size and z = sin t·size around the player. Because x repeats
    /// every π and z every 2π, the path traces two lobes crossing at the player. For example, t = 0
    /// gives offset (0, 0), and t = π/4 gives about (0.5·size, 0.707·size).
    /// </summary>
    private void EightMovement()
    {
        heigth = transform.position.y;
        if (firstMovementToEight)
        {
            FirstMovementToEight();
        }
        else
        {
            t += eightMovementSpeed * Time.deltaTime;
            // followObject is placed offsetFollow further along the curve, and looking at it later
            // gives a heading that follows the turns.
            followObjectPosition = new Vector3(Mathf.Sin(t + offsetFollow) * Mathf.Cos(t + offsetFollow) * size + playerTransform.position.x, heigth, Mathf.Sin(t + offsetFollow) * size + playerTransform.position.z);
            followObject.position = followObjectPosition;
            curvePosition = new Vector3(Mathf.Sin(t) * Mathf.Cos(t) * size + playerTransform.position.x, heigth, Mathf.Sin(t) * size + playerTransform.position.z);

            float currentXvalue = xValue;
            xValue = Mathf.Sin(t) * Mathf.Cos(t);
            // A shot is signalled once, when the x factor is inside the window and rising, e.g.
            // passing upward through 0.25 when minorXValueForShoot is 0.25.
            if (xValue > minorXValueForShoot && xValue < maximumXValueForShoot && currentXvalue < xValue && canShoot)
            {
                canShoot = false;
                flyingObjectStatesController.canShoot = true;
            }

            // Position is set directly on the curve, so speed along it depends only on
            // eightMovementSpeed and size, not on movementSpeed.
            this.transform.position = curvePosition;

            this.transform.LookAt(followObject);
        }



    }

    /// <summary>
    /// Flies straight toward the entry point at movementSpeed; once within 5 units the next frame
    /// switches to following the curve.
    /// </summary>
    private void FirstMovementToEight()
    {
        transform.LookAt(firstPositionToEight);
        transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, firstPositionToEight) <= 5f)
        {
            firstMovementToEight = false;
        }
    }

    /// <summary>
    /// Re-arms the local shot latch that EightMovement clears after signalling a shot.
    /// </summary>
    public void SetCanShoot(bool value)
    {
        canShoot = value;
    }


    #endregion

}
