/*
 * Drives the local first-person player as an unattended bot. It switches off manual input and
 * mouse look, steers a NavMeshAgent toward the nearest enemy or a nearby pickup, and sets the
 * active weapon's aiFire flag. It also answers game popups (revive, ammo reward, result screen) by
 * calling their scripts. Each frame, Update refreshes targets on a 0.2 s throttle, tracks loss of
 * aim lock, and steers the agent for the current aiState; stateMachine then picks the next state
 * and runs its action. A nine-cell trigger grid that follows the player supplies the nearby-enemy
 * test through the tags of its cells. The component also records deaths, keeps a local HTML log,
 * posts log text to server endpoints, and after 1200 s of play uploads a screenshot and quits.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Needs Rigidbody, NavMeshAgent, InputControl, Movement and FPSPlayer on the same object, plus
/// scene objects found by name or child index in InitParameters. Nearly all per-frame work is gated
/// on isActive, so with it false only Awake's log setup and Start's scene-name read and server
/// message run.
/// </summary>
public class AIPlayer : MonoBehaviour
{
    /// <summary>
    /// Transform of the nearest enemy, written only by selectClosestTarget; when it becomes null,
    /// Update resets all stored distances and rescans.
    /// </summary>
    [ReadOnly]
    public Transform target;

    /// <summary>
    /// Last object hit by the ray in raycastTarget, kept for inspection.
    /// </summary>
    [ReadOnly]
    [SerializeField] GameObject RaycastHitObject;

    //Player
    GameObject dummyObject;
    NavMeshAgent agent;
    /// <summary>
    /// Shared scratch path: Update, findObjects and the pickup branches all overwrite it, and
    /// setDummyPosition colours the marker by whichever result was stored last.
    /// </summary>
    NavMeshPath path;
    Rigidbody _rb;
    GameObject playerCamera;
    /// <summary>
    /// Input and movement are switched off in InitParameters so that only the agent moves the body.
    /// </summary>
    InputControl playerInputControl;
    Movement playerMovement;
    GameObject aimSnapObj;
    GameObject FPSWeaponObj;
    PlayerWeapons playerWeapon;
    Weapon activeWeapon;
    FPSPlayer fpsPlayer;
    [ReadOnly]
    [SerializeField] GameObject UI;
    [ReadOnly]
    [SerializeField] GameObject removeAdsPopup, saveMePopup, rateUsPopup, IAPPopup, powerUpPopup;
    [ReadOnly]
    [SerializeField] UIRemoveAdsGameplay IAPSave;
    [ReadOnly]
    [SerializeField] SaveLifeScript saveLifeScript;
    [ReadOnly]
    [SerializeField] GameObject earnAmmoPopup;
    [ReadOnly]
    [SerializeField] EarnAmmoScript earnAmmoScript;
    [ReadOnly]
    [SerializeField] GameObject UIResultScreen, continueButton;
    [ReadOnly]
    [SerializeField] ResultScreenController resultScreenController;
    /// <summary>
    /// Filled from playerWeapon.weapons by WeaponsStatus and searched there for the weapon to
    /// switch to.
    /// </summary>
    [ReadOnly]
    [SerializeField] List<Weapon> weapons;
    /// <summary>
    /// Parent of the nine grid cells; Update copies the player's position and forward onto it each
    /// frame so the cells keep their places around the player as it turns.
    /// </summary>
    GameObject GridPivot;

    /// <summary>
    /// All Enemy objects from the last findObjects call; unlike the pickup lists, these are not
    /// filtered by reachability.
    /// </summary>
    [ReadOnly]
    [SerializeField] GameObject[] enemies;
    /// <summary>
    /// Nearest object of each kind chosen by selectClosestTarget. A pickup reference stays set
    /// until a nearer one is found or the object is destroyed, even after findObjects drops it from
    /// its list.
    /// </summary>
    [ReadOnly]
    [SerializeField] GameObject closestHeathPickup, closestAmmoPickup, closestWeaponPickup, closestDroppedCubePickup, closestEnemy;
    /// <summary>
    /// Trigger cells built by createColliderGrid. Index i sits at (gridX[i], gridZ[i]) times
    /// gridSize from the pivot, so index 0 is the front cell and index 8 the centre cell; these are
    /// the two checked for the "Enemy" tag.
    /// </summary>
    [ReadOnly]
    [SerializeField] GameObject[] gridObjects = new GameObject[9];
    [ReadOnly]
    public GameObject[] detectionArray = new GameObject[9];
    /// <summary>
    /// Pickups of each kind that had a complete NavMesh path and less than 100 units of height
    /// difference at the last findObjects call.
    /// </summary>
    [ReadOnly]
    [SerializeField] List<GameObject> healthPickups = new List<GameObject>();
    [ReadOnly]
    [SerializeField] List<GameObject> ammoPickups = new List<GameObject>();
    [ReadOnly]
    [SerializeField] List<GameObject> weaponPickups = new List<GameObject>();
    [ReadOnly]
    [SerializeField] List<GameObject> droppedCubesPickups = new List<GameObject>();
    /// <summary>
    /// isDead, needAmmo, IAPdead and resultScreenOpen are set from popup visibility in playerStatus
    /// and cleared in the same call once handled. TargetNoLocked comes from raycastTarget, and
    /// FindClosestEdgeTool sets AIIsOnOffMeshLink when the nearest NavMesh edge is closer than 1
    /// unit. canRetreat blocks a new retreat until RetreatTime ends.
    /// </summary>
    [ReadOnly]
    [SerializeField] bool canRetreat = true, isMelee, isDead, needAmmo, IAPdead, resultScreenOpen, isSafeToPickup = true, currentWeaponNoEmpty, TargetNoLocked, aiFire, AIPathBlocked, AIIsOnOffMeshLink, isFirstTimeWeapon = true;
    /// <summary>
    /// While false, Update, InitParameters, the grid setup and the gizmos do nothing.
    /// </summary>
    [ReadOnly]
    [SerializeField] public bool isActive;

    /// <summary>
    /// edgePush allows the small forward hop when the path to the target is partial and the player
    /// is near a NavMesh edge; useDummyTarget turns on the goal marker.
    /// </summary>
    [SerializeField] bool edgePush = true, useDummyTarget = false;
    [ReadOnly]
    public bool getHit = false;

    /// <summary>
    /// direction is refreshed only in Update, while attacking a target less than 4 units above or
    /// below; raycastTarget casts along whatever value was stored last.
    /// </summary>
    Vector3 direction, inaccuracyDirection;

    /// <summary>
    /// Absolute height difference to the target, written by SetNoTarget. Facing the target in
    /// Update needs it below 4; the lock timer needs it below 5.
    /// </summary>
    [SerializeField] float deltaYpos;
    /// <summary>
    /// Height differences to candidate pickups; a candidate 4 or more units above or below the
    /// player is never chosen as closest.
    /// </summary>
    float deltaHealthYpos, deltaWeaponYpos, deltaAmmoYpos, deltaCubeYpos;

    [Space(10)]
    [Header("Configuration")]
    [Range(100, 500)]
    [SerializeField] float listenRadius = 350;
    [Range(10, 200)]
    public float attackRadius = 25;
    [Range(0, 1.5f)]
    public float inaccuracy = 0.1f;
    [Range(0, 6)]
    [SerializeField] int rechargeWeapon = 2;
    /// <summary>
    /// stopDistance is pushed into agent.stoppingDistance every frame and rewritten by the pickup
    /// modes (0), raycastTarget (1, 0 or stopDistanceMax) and FindItems (0). PickupProximity is
    /// squared into minimalSquareDistanceToPickup, so 10 means within 10 units.
    /// minimalSquareDistanceToDroppedCube is used as an already squared value, so 5 means about
    /// 2.24 units. stuckDistance is squared before use; retreatMaxTime is in seconds and
    /// retreatMaxDistance in units.
    /// </summary>
    [SerializeField] float speed = 3.5f, angularSpeed = 120, acceleration = 8, stopDistance = 1, stopDistanceMin = 4, stopDistanceMinMelee = 1, stopDistanceMax = 10, zPosOffset = 2,
        PickupProximity = 10, minimalSquareDistanceToDroppedCube = 5, retreatMaxTime = 4, retreatMaxDistance = 5, timeNoLockMax = 5,
        stuckDistance = 4, lookTargetOffset = 0.5f, jumpForceY = 1f, jumpForceZ = 1f;
    public float UnderAttackTime = 2f;
    /// <summary>
    /// Recomputed in every stateMachine call before the pickup checks; it is 0 until the first
    /// call.
    /// </summary>
    float minimalSquareDistanceToPickup;
    /// <summary>
    /// Seconds of continuous lost lock while attacking; SetNoTarget switches to Retreat once this
    /// passes timeNoLockMax.
    /// </summary>
    [ReadOnly] [SerializeField] float timeNoLock;
    /// <summary>
    /// minimumHealth is compared with fpsPlayer.hitPoints. minimumAmmoPercentage is a percent of
    /// carried ammo that FindItems uses as the floor for loaded bullets, so with 0 the floor is 0
    /// bullets.
    /// </summary>
    [SerializeField] int minimumHealth = 1, minimumAmmoPercentage;

    /// <summary>
    /// Threshold stateMachine uses for safe pickups and forced attacks; it is also drawn as the
    /// outer gizmo sphere.
    /// </summary>
    [SerializeField] float safeMinimumDistance = 400;

    /// <summary>
    /// Indexed 0, 1 and 2 for complete, partial and invalid paths, so it needs three entries when
    /// useDummyTarget is on.
    /// </summary>
    [SerializeField] Color[] dummyTargetColor;


    /// <summary>
    /// distanceToTarget and remainingDistanceToTarget hold the agent's remaining path length; the
    /// other distances are squared straight-line values. Infinity means nothing is chosen yet and
    /// lets the next selectClosestTarget pass accept any candidate.
    /// </summary>
    [ReadOnly] [SerializeField] float distanceToTarget = Mathf.Infinity, remainingDistanceToTarget, distanceToHealthPickup = Mathf.Infinity, distanceToAmmoPickup = Mathf.Infinity, distanceToEnemy = Mathf.Infinity, distanceToDroppedCubes = Mathf.Infinity;
    float distanceToWeaponPickup = Mathf.Infinity;

    /// <summary>
    /// refreshTargets adds frame time to time and rescans once it exceeds maxTime, which is about
    /// every 13 frames at 60 fps.
    /// </summary>
    float time, maxTime = 0.2f;

    /// <summary>
    /// Cleared when a death is counted and set again by DieCounterTime two seconds later, so a
    /// popup that stays open for many frames counts once.
    /// </summary>
    bool canUseCounterTime = true;

    /// <summary>
    /// Handles of running coroutines; underAttack is kept so that a new hit can stop the old
    /// countdown.
    /// </summary>
    Coroutine counterTime, retreatTimer, underAttack;

    Vector3 retreatDestination = Vector3.zero;
    /// <summary>
    /// Raises the ray origin in raycastTarget one unit above the player's pivot.
    /// </summary>
    [SerializeField] Vector3 heightOffset = new Vector3(0, 1, 0);

    /// <summary>
    /// Player position recorded on each InitParameters call.
    /// </summary>
    [ReadOnly] [SerializeField] Vector3 initPos;

    [ReadOnly]
    public AIState aiState;

    [Header("Stadistics")]

    [Space(10)]

    [SerializeField] [ReadOnly] int dieCounter;
    [SerializeField] [ReadOnly] int ammoCounter;
    [SerializeField] [ReadOnly] float timeInSeconds;

    /// <summary>
    /// Seconds since the last counted death; stored into deathTimes and reset when the next death
    /// is recorded.
    /// </summary>
    float deathTimeRun;
    /// <summary>
    /// Grid offsets in cell units, clockwise from the front as seen from above: index 0 is (0,1), 2
    /// is (1,0), 4 is (0,-1) and 6 is (-1,0), the odd indices are the diagonals, and 8 is (0,0),
    /// the centre.
    /// </summary>
    float[] gridX = new float[] { 0, 1, 1, 1, 0, -1, -1, -1, 0 };
    float[] gridZ = new float[] { 1, 1, 0, -1, -1, -1, 0, 1, 0 };
    [SerializeField] [ReadOnly] float averangeDieTime;

    [SerializeField] [ReadOnly] float lowestDieTime = Mathf.Infinity;


    /// <summary>
    /// gridSize is the edge length and spacing of each grid cell, and its square is the close-range
    /// test in stateMachine.
    /// </summary>
    [SerializeField] float lateralDistance = 2, gridSize = 1;
    /// <summary>
    /// Sign picked at random for the sideways part of a backward retreat.
    /// </summary>
    [HideInInspector] public int[] ways = new int[] { 1, -1 };

    [Space(10)]
    [Header("AI internal")]
    bool warningFlag = true;
    /// <summary>
    /// Scratch text for the latest debug message; several methods overwrite it.
    /// </summary>
    string messageLog = string.Empty;
    GameObject AIPlayerP;
    AIPlayerPersistent AIPP;
    Scene scene;
    /// <summary>
    /// Scene name without its first five characters, set in Start and again after each ammo reward.
    /// </summary>
    string level;

    /// <summary>
    /// Local HTML log location, set by CreateHTMLDocument; TakeScreenshot later overwrites
    /// folderPath.
    /// </summary>
    string folderPath = string.Empty;
    string filePath = string.Empty;
    string initialData = string.Empty;

    /// <summary>
    /// Time between deaths and the player position at each counted death; deathPlacesObjects holds
    /// an empty marker object per death.
    /// </summary>
    [ReadOnly] [SerializeField] List<float> deathTimes = new List<float>();
    [ReadOnly] [SerializeField] List<Vector3> deathPlaces = new List<Vector3>();

    [ReadOnly] [SerializeField] List<GameObject> deathPlacesObjects = new List<GameObject>();

    [Space(10)]
    [Header("AI Server")]
    public string initDataURL = "http://www.gamestudio.example/PlayerAI/InitLog.php";
    public string postDataURL = "http://www.gamestudio.example/PlayerAI/WriteLog.php";
    public string deleteDataURL = "http://www.gamestudio.example/PlayerAI/DeletePreviousLog.php";
    public string screenShotURL = "http://www.gamestudio.example/PlayerAI/Screenshot2.php";
    public string screenShot = string.Empty;
    public string LogName = "PlayerAIData_3.html";

    public string log = "No log added";
    string URL = string.Empty;
    /// <summary>
    /// sendTimer counts up to sendTime seconds, then AIsendT raises isSendTime, which makes the
    /// next non-immediate RecordAILog call flush the buffered tempLog.
    /// </summary>
    float sendTimer;
    public float sendTime = 5;
    string tempLog = string.Empty;
    public bool isSendTime;

    /// <summary>
    /// Stays true until the 1200-second limit is reached; timer clears it so the end sequence
    /// starts only once.
    /// </summary>
    public bool forceEnd = true;

    /// <summary>
    /// Runs before Start: recreates the local HTML log and asks the server to delete the file named
    /// by LogName's current value.
    /// </summary>
    private void Awake()
    {
        CreateHTMLDocument();
        StartCoroutine(DeletePlayerAILog());
    }

    /// <summary>
    /// InitParameters fills the references that Update relies on. The grid is built only for an
    /// active bot, and Update uses GridPivot under the same flag. The product name is sent to the
    /// server, while the bundle line only goes to the console.
    /// </summary>
    private void Start()
    {
        InitParameters();
        if (isActive)
        {
            createColliderGrid();
        }
        scene = SceneManager.GetActiveScene();
        // Substring(5) throws when the scene name is shorter than five characters.
        level = scene.name.Substring(5);

        messageLog = string.Format("Game: <b>{0}</b>", Application.productName);
        Debug.Log(messageLog);
        SendPlayerAILog(messageLog);

        messageLog = string.Format("Bundle: <b>{0}</b>, BVC: <b>{1}</b>", Application.identifier, Application.version);
        Debug.Log(messageLog);
    }

    void DataTest()
    {

    }

    /// <summary>
    /// Called again after deaths, weapon cycling, retreats and lost targets, so each call re-finds
    /// every object and re-applies the bot setup: mouse look, input, movement and aim snapping off,
    /// a kinematic body, and the agent on. Every object it looks up by name or child index must
    /// exist, or the call throws.
    /// </summary>
    public void InitParameters()
    {
        if (isActive)
        {
            Debug.Log("Player AI init parameters");

            AIPlayerP = GameObject.Find("PlayerAIPersistent");
            AIPP = AIPlayerP.GetComponent<AIPlayerPersistent>();
            _rb = GetComponent<Rigidbody>();
            agent = GetComponent<NavMeshAgent>();
            playerInputControl = GetComponent<InputControl>();
            playerMovement = GetComponent<Movement>();
            fpsPlayer = GetComponent<FPSPlayer>();
            playerCamera = GameObject.Find("FPS Camera");
            aimSnapObj = GameObject.Find("SnapAimingObject");
            FPSWeaponObj = GameObject.Find("FPS Weapons");
            playerWeapon = FPSWeaponObj.GetComponent<PlayerWeapons>();


            // Mouse look is disabled and the camera is aligned with the body, so Update can steer
            // the view by setting forward directly.
            playerCamera.GetComponent<SmoothMouseLook>().enabled = false;
            playerCamera.transform.forward = transform.forward;
            // A kinematic body keeps physics from pushing against the agent's movement.
            _rb.constraints = RigidbodyConstraints.FreezeRotationX;
            _rb.isKinematic = true;
            playerInputControl.enabled = false;
            playerMovement.enabled = false;
            aimSnapObj.GetComponent<AimingSnap>().enabled = false;

            initPos = transform.position;

            UI = FindObjectOfType<UIManager>().gameObject;
            // Child indices into the UI hierarchy; saveMePopup and removeAdsPopup are children 10
            // and 12 of the first child.
            powerUpPopup = UI.transform.GetChild(3).gameObject;
            saveMePopup = UI.transform.GetChild(0).GetChild(10).gameObject;
            saveLifeScript = UI.transform.GetChild(0).GetChild(10).GetComponent<SaveLifeScript>();
            earnAmmoPopup = UI.transform.GetChild(0).GetChild(9).gameObject;
            earnAmmoScript = UI.transform.GetChild(0).GetChild(9).GetComponent<EarnAmmoScript>();
            removeAdsPopup = UI.transform.GetChild(0).GetChild(12).gameObject;
            rateUsPopup = UI.transform.GetChild(7).gameObject;
            // Near a NavMesh edge, the agent's enabled state is left as it is.
            if (!AIIsOnOffMeshLink)
            {
                agent.enabled = true;
            }
            // Removes the first child when its name contains either marker; only child 0 is
            // checked, so at most one such object goes per call.
            if (transform.GetChild(0).gameObject.name.Contains("player_navmeshagent"))
            {
                Destroy(transform.GetChild(0).gameObject);
            }
            else if (transform.GetChild(0).gameObject.name.Contains("player_bounce_effect"))
            {
                Destroy(transform.GetChild(0).gameObject);
            }


            // Same child as removeAdsPopup, so when that popup shows, playerStatus sets both
            // isDead and IAPdead in the same call.
            IAPPopup = UI.transform.GetChild(0).GetChild(12).gameObject;
            IAPSave = IAPPopup.GetComponent<UIRemoveAdsGameplay>();


            // FindObject's second pass also reaches inactive objects, which GameObject.Find does
            // not. The log line dereferences the result, so a missing result screen throws here.
            UIResultScreen = FindObject("UI (Result Screen)");
            Debug.LogFormat("UIResultScreen: {0}", UIResultScreen.name);
            continueButton = UIResultScreen.transform.GetChild(0).GetChild(11).GetChild(2).gameObject;
            resultScreenController = UIResultScreen.transform.GetChild(0).GetComponent<ResultScreenController>();
        }
    }

    /// <summary>
    /// The first pass walks every transform under the root objects that SceneManagement.Active
    /// returns; GetComponentsInChildren without arguments skips inactive ones. The fallback,
    /// Resources.FindObjectsOfTypeAll, also returns inactive objects and loaded assets such as
    /// prefabs. The first exact name match wins, and the method returns null when nothing matches.
    /// </summary>
    static GameObject FindObject(string name)
    {
        GameObject[] rootGameObjects = SceneManagement.Active.GetRootGameObjects();
        foreach (var go in rootGameObjects)
        {
            Transform[] children = go.GetComponentsInChildren<Transform>();
            foreach (var child in children)
            {
                if (child.gameObject.name == name)
                {
                    return child.gameObject;
                }
            }
        }
        var all = Resources.FindObjectsOfTypeAll<Transform>();
        for (int i = 0; i < all.Length; ++i)
        {
            if (all[i].name == name)
                return all[i].gameObject;
        }
        return null;
    }

    /// <summary>
    /// The order matters. First come the throttled rescan with popup handling, SetNoTarget's lock
    /// timer, the play-time limit, the test keys and the send timer. Then the grid follows the
    /// player, the agent is steered for the current state and the facing is set. Next the agent
    /// settings are pushed and stateMachine chooses the next state. Last, any null target or pickup
    /// has its distance reset.
    /// </summary>
    void Update()
    {
        if (isActive)
        {
            refreshTargets();
            SetNoTarget();
            timer();
            DataTest();
            WriteBetweenLinesTest();
            UploadScreenShootTest();
            AIsendT();

            FindClosestEdgeTool();
            GridPivot.transform.position = gameObject.transform.position;
            GridPivot.transform.forward = gameObject.transform.forward;

            // Mirrors the weapon's fire flag for the inspector.
            if (activeWeapon)
            {
                aiFire = activeWeapon.aiFire;
            }


            if (target)
            {
                // Chase and Attack recompute a full path every frame. NavMesh.Raycast reports
                // whether the straight line to the target is blocked on the NavMesh; the line is
                // drawn magenta when blocked and yellow when clear.
                if (aiState == AIState.Chase || aiState == AIState.Attack)
                {
                    path = new NavMeshPath();
                    NavMesh.CalculatePath(transform.position, target.position, NavMesh.AllAreas, path);
                    NavMeshHit hit;
                    AIPathBlocked = NavMesh.Raycast(transform.position, target.position, out hit, NavMesh.AllAreas);
                    Debug.DrawLine(transform.position, target.position, AIPathBlocked ? Color.magenta : Color.yellow);

                    if (path.status == NavMeshPathStatus.PathComplete)
                    {
                        // SetDestination needs an enabled agent, so a complete path is followed
                        // only then.
                        if (agent.enabled)
                        {
                            agent.SetDestination(target.position);
                            setDummyPosition(target.position, path);
                        }
                    }
                    else if (path.status == NavMeshPathStatus.PathPartial)
                    {
                        // A partial path still steers to the target, so the agent heads for the
                        // reachable point nearest to it.
                        agent.SetDestination(target.position);
                        setDummyPosition(target.position, path);
                        if (edgePush)
                        {
                            // Near a NavMesh edge, the agent is switched off, the body moves in
                            // local space by jumpForceY up and jumpForceZ forward (1 and 1 by
                            // default), and the agent is switched back on at the new position.
                            if (AIIsOnOffMeshLink)
                            {
                                if (agent.isOnNavMesh)
                                {
                                    messageLog = "AI is on Off Mesh Link... Jumping Forward";
                                    Debug.LogFormat(messageLog);
                                    agent.enabled = false;
                                    transform.Translate(new Vector3(0, jumpForceY, jumpForceZ));
                                    agent.enabled = true;
                                }

                            }
                        }
                        else if (path.status == NavMeshPathStatus.PathInvalid)
                        {
                            string logMessage = string.Format("Enemy is not reachable: {0}, path status: {1}, path pending: {2}, Path blocked? {3}, Has path? {4}, Has stop {5}",
                                target.gameObject.name, path.status, agent.pathPending, AIPathBlocked.ToString(), agent.hasPath, agent.isStopped);
                            if (warningFlag)
                            {
                                warningFlag = false;
                            }
                        }
                    }
                    else
                    {
                        // Any remaining status, PathInvalid among them, still sets the destination
                        // when the agent is enabled.
                        if (agent.enabled)
                        {
                            agent.SetDestination(target.position);
                            setDummyPosition(target.position, path);
                        }
                    }
                }
                //pickups
                else if (aiState == AIState.PickupHealthMode)
                {
                    if (activeWeapon)
                    {
                        activeWeapon.aiFire = false;
                    }
                    // Pickup modes stop firing, use a zero stopping distance so the agent reaches
                    // the pickup itself, and rescan every frame.
                    stopDistance = 0;
                    findObjects();
                    selectClosestTarget();
                    // Both sides are squared: with PickupProximity 10, the pickup must be within
                    // 100, i.e. 10 units, and its path must be complete.
                    if ((null != closestHeathPickup) && (distanceToHealthPickup < minimalSquareDistanceToPickup))
                    {
                        path = new NavMeshPath();
                        NavMesh.CalculatePath(transform.position, closestHeathPickup.transform.position, NavMesh.AllAreas, path);
                        if (path.status == NavMeshPathStatus.PathComplete)
                        {
                            agent.SetDestination(closestHeathPickup.transform.position);
                            setDummyPosition(closestHeathPickup.transform.position, path);
                            messageLog = "Going to the Health pickup";
                            Debug.LogFormat(messageLog);
                        }
                    }
                    else
                    {
                        // Reset to Infinity because selectClosestTarget only accepts a candidate
                        // strictly nearer than the stored distance; otherwise the old value would
                        // block a fresh choice.
                        distanceToHealthPickup = Mathf.Infinity;
                    }

                    // Within 1 unit of the destination the mode ends, and Idle lets stateMachine
                    // choose again.
                    if (agent.remainingDistance < 1)
                    {
                        aiState = AIState.Idle;
                    }
                }
                else if (aiState == AIState.PickupDroppedCubeMode)
                {
                    if (activeWeapon)
                    {
                        activeWeapon.aiFire = false;
                    }
                    stopDistance = 0;
                    findObjects();
                    selectClosestTarget();
                    // Dropped cubes skip the path check but must be active and within
                    // minimalSquareDistanceToDroppedCube, which is already a squared value.
                    if (null != closestDroppedCubePickup && distanceToDroppedCubes < minimalSquareDistanceToDroppedCube && closestDroppedCubePickup.activeSelf)
                    {
                        agent.SetDestination(closestDroppedCubePickup.transform.position);
                        // path holds whatever the last calculation stored, so the marker colour
                        // may refer to another destination.
                        setDummyPosition(closestDroppedCubePickup.transform.position, path);
                    }
                    else
                    {
                        distanceToDroppedCubes = Mathf.Infinity;
                    }

                    if (agent.remainingDistance < 1)
                    {
                        aiState = AIState.Idle;
                    }
                }
                else if (aiState == AIState.PickupWeaponMode)
                {
                    if (activeWeapon)
                    {
                        activeWeapon.aiFire = false;
                    }
                    stopDistance = 0;
                    findObjects();
                    selectClosestTarget();
                    // Same pattern as the health branch: the nearest weapon pickup must be within
                    // the squared proximity and have a complete path.
                    if (null != closestWeaponPickup && distanceToWeaponPickup < minimalSquareDistanceToPickup)
                    {
                        path = new NavMeshPath();
                        NavMesh.CalculatePath(transform.position, closestWeaponPickup.transform.position, NavMesh.AllAreas, path);
                        if (path.status == NavMeshPathStatus.PathComplete)
                        {
                            agent.SetDestination(closestWeaponPickup.transform.position);
                            setDummyPosition(closestWeaponPickup.transform.position, path);
                            messageLog = "Going to the Weapon pickup";
                            Debug.LogFormat(messageLog);
                        }
                    }
                    else
                    {
                        distanceToWeaponPickup = Mathf.Infinity;
                    }

                    if (agent.remainingDistance < 1)
                    {
                        aiState = AIState.Idle;
                    }
                }
                else if (aiState == AIState.PickupAmmoMode)
                {
                    if (activeWeapon)
                    {
                        activeWeapon.aiFire = false;
                    }
                    stopDistance = 0;
                    findObjects();
                    selectClosestTarget();
                    // Same pattern for the nearest ammo pickup.
                    if ((null != closestAmmoPickup) && (distanceToAmmoPickup < minimalSquareDistanceToPickup))
                    {
                        path = new NavMeshPath();
                        NavMesh.CalculatePath(transform.position, closestAmmoPickup.transform.position, NavMesh.AllAreas, path);
                        if (path.status == NavMeshPathStatus.PathComplete)
                        {
                            agent.SetDestination(closestAmmoPickup.transform.position);
                            setDummyPosition(closestAmmoPickup.transform.position, path);
                            messageLog = "Going to the Ammo pickup";
                            Debug.LogFormat(messageLog);
                        }
                    }
                    else
                    {
                        distanceToAmmoPickup = Mathf.Infinity;
                    }

                    if (agent.remainingDistance < 1)
                    {
                        aiState = AIState.Idle;
                    }
                }
            }
            else//target missing or changing objective
            {
                // With no target, every stored distance is reset so the next selectClosestTarget
                // pass can pick any candidate, and the setup and rescan run at once instead of
                // waiting for the throttle.
                distanceToEnemy = Mathf.Infinity;
                distanceToAmmoPickup = Mathf.Infinity;
                distanceToHealthPickup = Mathf.Infinity;
                distanceToWeaponPickup = Mathf.Infinity;
                distanceToDroppedCubes = Mathf.Infinity;
                aiFire = false;
                InitParameters();
                findObjects();
                selectClosestTarget();
                messageLog = "Target missing or changing target";
                Debug.LogWarningFormat("<color=red><b>{0}</b></color>", messageLog);
            }

            // The camera follows the body each frame. Only while attacking a target less than 4
            // units above or below do the camera and body both turn toward it, using the
            // normalized offset that raycastTarget later reuses.
            playerCamera.transform.forward = transform.forward;
            if (target && (aiState == AIState.Attack) && deltaYpos < 4)
            {
                direction = (target.position - transform.position).normalized;
                playerCamera.transform.forward = direction;
                transform.forward = direction;
            }

            // Pushed every frame so that changes to these fields, including the stopDistance set
            // by the state code, reach the agent.
            agent.speed = speed;
            agent.angularSpeed = angularSpeed;
            agent.acceleration = acceleration;
            agent.stoppingDistance = stopDistance;
            stateMachine();

            // Each refreshTargets call here adds the frame time again, so several null references
            // in one frame bring the 0.2 s rescan sooner, and playerStatus runs once per call.
            if (null == target)
            {
                distanceToEnemy = Mathf.Infinity;
                refreshTargets();
            }
            if (null == closestHeathPickup)
            {
                distanceToHealthPickup = Mathf.Infinity;
                refreshTargets();
            }
            if (null == closestAmmoPickup)
            {
                distanceToAmmoPickup = Mathf.Infinity;
                refreshTargets();
            }
            if (null == closestWeaponPickup)
            {
                distanceToWeaponPickup = Mathf.Infinity;
                refreshTargets();
            }
            if (null == closestDroppedCubePickup)
            {
                distanceToDroppedCubes = Mathf.Infinity;
                refreshTargets();
            }
        }
    }

    /// <summary>
    /// Acts only with useDummyTarget set; dummyTargetColor needs indices 0 to 2.
    /// </summary>
    void setDummyPosition(Vector3 position, NavMeshPath PathResult)
    {
        if (useDummyTarget)
        {
            dummyObject.transform.position = position;
            switch (PathResult.status)
            {
                case NavMeshPathStatus.PathComplete:
                    dummyObject.GetComponent<Renderer>().material.color = dummyTargetColor[0];
                    break;
                case NavMeshPathStatus.PathPartial:
                    dummyObject.GetComponent<Renderer>().material.color = dummyTargetColor[1];
                    break;
                case NavMeshPathStatus.PathInvalid:
                    dummyObject.GetComponent<Renderer>().material.color = dummyTargetColor[2];
                    break;
            }
        }

    }

    /// <summary>
    /// With maxTime 0.2 at 60 fps, the rescan, melee check and weapon choice run on about every
    /// 13th call, while playerStatus runs on every call.
    /// </summary>
    void refreshTargets()
    {
        time += Time.deltaTime;
        if (time > maxTime)
        {
            time = 0;
            findObjects();
            selectClosestTarget();
            isMelee = IsMeleeWeapon(playerWeapon.activeWeapon);
            Debug.LogFormat("<color=orange>Refresh Targets</color>");
            WeaponsStatus();
        }
        playerStatus();
    }

    /// <summary>
    /// Editor spheres for listenRadius, attackRadius and safeMinimumDistance, drawn only for an
    /// active bot.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (isActive)
        {
            Gizmos.color = new Color(0.2f, 0.3f, 0);
            Gizmos.DrawWireSphere(transform.position, listenRadius);
            Gizmos.color = new Color(0.2f, 0.3f, 0.4f);
            Gizmos.DrawWireSphere(transform.position, attackRadius);
            Gizmos.color = new Color(0.1f, 0.7f, 0.4f);
            Gizmos.DrawWireSphere(transform.position, safeMinimumDistance);
        }
    }

    /// <summary>
    /// Rebuilds the pickup lists from every active object of each type, keeping only those with a
    /// complete NavMesh path and less than 100 units of height difference, and logs the rest;
    /// enemies are copied without any check. It overwrites the shared path field and leaves the
    /// closest-object references untouched.
    /// </summary>
    void findObjects()
    {
        HealthPickup[] tempHealthPickup = FindObjectsOfType<HealthPickup>();
        AmmoPickupC17[] tempAmmoPickup = FindObjectsOfType<AmmoPickupC17>();
        WeaponPickupC17[] tempWeaponPickup = FindObjectsOfType<WeaponPickupC17>();
        CubePickup[] tempDroppedCubePickups = FindObjectsOfType<CubePickup>();
        Enemy[] tempEnemies = FindObjectsOfType<Enemy>();

        healthPickups.Clear();
        ammoPickups.Clear();
        weaponPickups.Clear();
        droppedCubesPickups.Clear();
        float heightDifference = 0;
        // Sized to the enemy count, then filled one to one below.
        enemies = new GameObject[tempEnemies.Length];

        for (int i = 0; i < tempHealthPickup.Length; i++)
        {

            path = new NavMeshPath();
            NavMesh.CalculatePath(transform.position, tempHealthPickup[i].transform.position, NavMesh.AllAreas, path);
            heightDifference = Mathf.Abs(transform.position.y - tempHealthPickup[i].transform.position.y);
            if (path.status == NavMeshPathStatus.PathComplete && heightDifference < 100)
            {
                healthPickups.Add(tempHealthPickup[i].gameObject);
            }
            else
            {
                messageLog = string.Format("Health Pickup {0} is not reachable", tempHealthPickup[i].gameObject.name);
                Debug.LogWarningFormat("{0}", messageLog);
            }
        }
        for (int i = 0; i < tempAmmoPickup.Length; i++)
        {

            path = new NavMeshPath();
            NavMesh.CalculatePath(transform.position, tempAmmoPickup[i].transform.position, NavMesh.AllAreas, path);
            heightDifference = Mathf.Abs(transform.position.y - tempAmmoPickup[i].transform.position.y);
            if (path.status == NavMeshPathStatus.PathComplete && heightDifference < 100)
            {
                ammoPickups.Add(tempAmmoPickup[i].gameObject);
            }
            else
            {
                messageLog = string.Format("Ammo Pickup {0} is not reachable", tempAmmoPickup[i].gameObject.name);
                Debug.LogWarningFormat("{0}", messageLog);
            }
        }
        for (int i = 0; i < tempWeaponPickup.Length; i++)
        {

            path = new NavMeshPath();
            NavMesh.CalculatePath(transform.position, tempWeaponPickup[i].transform.position, NavMesh.AllAreas, path);
            heightDifference = Mathf.Abs(transform.position.y - tempWeaponPickup[i].transform.position.y);
            if (path.status == NavMeshPathStatus.PathComplete && heightDifference < 100)
            {
                weaponPickups.Add(tempWeaponPickup[i].gameObject);
            }
            else
            {
                messageLog = string.Format("Weapon Pickup {0} is not reachable", tempWeaponPickup[i].gameObject.name);
                Debug.LogWarningFormat("{0}", messageLog);
            }
        }
        for (int i = 0; i < tempDroppedCubePickups.Length; i++)
        {

            path = new NavMeshPath();
            NavMesh.CalculatePath(transform.position, tempDroppedCubePickups[i].transform.position, NavMesh.AllAreas, path);
            heightDifference = Mathf.Abs(transform.position.y - tempDroppedCubePickups[i].transform.position.y);
            if (path.status == NavMeshPathStatus.PathComplete && heightDifference < 100)
            {
                droppedCubesPickups.Add(tempDroppedCubePickups[i].gameObject);
            }
            else
            {
                messageLog = string.Format("cube Pickup {0} is not reachable", tempDroppedCubePickups[i].gameObject.name);
                Debug.LogWarningFormat("{0}", messageLog);
            }
        }
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i] = tempEnemies[i].gameObject;
        }
    }

    /// <summary>
    /// Nine fixed weapon IDs count as melee, and any other ID counts as ranged; weapon must not be
    /// null.
    /// </summary>
    bool IsMeleeWeapon(Weapon weapon)
    {
        if (weapon.id == WeaponID.Katana || weapon.id == WeaponID.Machete || weapon.id == WeaponID.QuantomMelee || weapon.id == WeaponID.BlueSword ||
            weapon.id == WeaponID.DualBlade || weapon.id == WeaponID.GreenSaber || weapon.id == WeaponID.RedSword || weapon.id == WeaponID.Saber ||
            weapon.id == WeaponID.Sword)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts how long the aim stays unlocked while attacking a target less than 5 units above or
    /// below. After timeNoLockMax seconds without a lock (5 by default), it switches to Retreat;
    /// any locked frame resets the count.
    /// </summary>
    void SetNoTarget()
    {
        if (target)
        {
            deltaYpos = Mathf.Abs(target.position.y - transform.position.y);
            if (aiState == AIState.Attack && deltaYpos < 5)
            {
                if (TargetNoLocked)
                {
                    timeNoLock += Time.deltaTime;
                    if (timeNoLock > timeNoLockMax)
                    {
                        messageLog = "Raycast target: No reachable";
                        Debug.LogWarning(messageLog);
                        aiState = AIState.Retreat;
                    }
                }
                else
                {
                    messageLog = "Raycast target: Reachable";
                    Debug.LogWarning(messageLog);
                    timeNoLock = 0;
                }
            }
        }
    }

    /// <summary>
    /// Polls popup visibility on each call and answers for the player. The power-up popup is hidden
    /// and rate-us is closed. The revive popup triggers SaveLife and the death statistics, IAPPopup
    /// triggers IAPSave.WatchVideo, the ammo popup triggers RewardAmmo, and the result screen with
    /// its continue button triggers NextLevel. Each flag is cleared in the call that handles it.
    /// </summary>
    void playerStatus()
    {
        if (powerUpPopup.activeSelf)
        {
            powerUpPopup.SetActive(false);
        }

        if (saveMePopup.activeSelf)
        {
            isDead = true;
        }
        if (earnAmmoPopup.activeSelf)
        {
            needAmmo = true;
        }
        if (removeAdsPopup.activeSelf)
        {
            isDead = true;
        }
        if (continueButton.activeSelf && UIResultScreen.activeSelf)
        {
            resultScreenOpen = true;
        }
        if (IAPPopup.activeSelf)
        {
            IAPdead = true;
        }
        if (rateUsPopup.activeSelf)
        {
            rateUsPopup.GetComponent<RateUsManager>().Close();
        }

        // Counts time since the last recorded death.
        deathTimeRun += Time.deltaTime;
        if (isDead)
        {
            isDead = false;
            if (saveLifeScript)
            {
                saveLifeScript.SaveLife();
            }
            else
            {
                Debug.LogFormat("SaveMe life script not found--------------------------");
            }
            InitParameters();
            // At most one death is recorded per two-second window, even if the popup stays
            // visible. Each record stores the elapsed time, the position and an empty marker
            // object named with the count.
            if (canUseCounterTime)
            {
                canUseCounterTime = false;
                dieCounter++;
                deathTimes.Add(deathTimeRun);
                GameObject tempObject = new GameObject();
                tempObject.name = string.Format("DeathPlace_{0}", dieCounter);
                tempObject.transform.position = transform.position;
                deathPlacesObjects.Add(tempObject);
                deathPlaces.Add(transform.position);
                deathTimeRun = 0;
                counterTime = StartCoroutine(DieCounterTime());
            }
        }
        // An IAPdead event counts a death too, but stores no time or place.
        if (IAPdead)
        {
            IAPdead = false;
            IAPSave.WatchVideo();
            InitParameters();
            if (canUseCounterTime)
            {
                canUseCounterTime = false;
                dieCounter++;
                counterTime = StartCoroutine(DieCounterTime());
            }
        }
        // Each ammo reward is counted, and InitParameters re-applies the bot setup.
        if (needAmmo)
        {
            needAmmo = false;
            earnAmmoScript.RewardAmmo();
            ammoCounter++;
            level = scene.name.Substring(5);
            InitParameters();
        }
        if (resultScreenOpen)
        {
            Debug.Log("Result Screen is open............................");
            resultScreenOpen = false;
            resultScreenController.NextLevel();
        }
    }

    /// <summary>
    /// Re-enables death counting after a two-second WaitForRealSeconds.
    /// </summary>
    IEnumerator DieCounterTime()
    {
        yield return new WaitForRealSeconds(2f);
        canUseCounterTime = true;
    }

    /// <summary>
    /// The weapon counts as usable while it has either carried ammo or loaded bullets; only both at
    /// zero gives false.
    /// </summary>
    bool checkAmmo()
    {
        if (playerWeapon.activeWeapon.ammo > 0 || playerWeapon.activeWeapon.bulletsLeft > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the stopping limits and pickup thresholds, chooses aiState by priority (pickups, then
    /// forced attack, then distance bands), and finally runs the action for the chosen state. Along
    /// the way it may rescan targets and call InitParameters, and FindItems may call it again.
    /// </summary>
    void stateMachine()
    {

        Debug.LogFormat("<color=green><b>FINITE STATE MACHINE CALL</b></color>");
        float minimumAmmoBullets = playerWeapon.activeWeapon.ammo * (minimumAmmoPercentage / 100f);
        currentWeaponNoEmpty = checkAmmo();


        // The agent's remaining path length serves as the distance to the target and is refreshed
        // only while the agent is enabled.
        if (target && agent.enabled)
        {
            distanceToTarget = agent.remainingDistance;
            remainingDistanceToTarget = agent.remainingDistance;
        }
        // A melee weapon always uses stopDistanceMinMelee. A ranged weapon uses it only when an
        // enemy occupies the front or centre cell during Attack and the squared enemy distance is
        // under gridSize², i.e. within 1 unit by default; otherwise it uses 1.
        if (isMelee)
        {
            stopDistanceMax = stopDistanceMinMelee;
        }
        else
        {
            if (gridObjects[0].tag == "Enemy" || gridObjects[8].tag == "Enemy")
            {
                if (aiState == AIState.Attack && distanceToEnemy < gridSize * gridSize)
                {
                    stopDistanceMax = stopDistanceMinMelee;
                }
                else
                {
                    stopDistanceMax = 1f;
                }
            }
            else
            {
                stopDistanceMax = 1f;
            }

        }
        // Squared so it compares directly with the squared pickup distances: 10 gives 100.
        minimalSquareDistanceToPickup = PickupProximity * PickupProximity;

        // distanceToEnemy is squared, so with safeMinimumDistance 400, pickups are safe only
        // beyond 160000, i.e. 400 units. The next test compares with 400 unsquared, so it switches
        // to Attack within 20 units.
        if (distanceToEnemy > (safeMinimumDistance * safeMinimumDistance))
        {
            isSafeToPickup = true;
        }
        else
        {
            isSafeToPickup = false;
        }
        if (distanceToEnemy < safeMinimumDistance)
        {
            aiState = AIState.Attack;
        }
        // Priority order: a melee player first goes for a weapon while isFirstTimeWeapon holds.
        // Otherwise the order is health, dropped cubes, weapons, then ammo, and each needs no
        // recent hit, a safe distance, a found pickup and a state other than Attack. The first
        // true branch wins.
        if (isMelee && distanceToWeaponPickup < minimalSquareDistanceToPickup && isFirstTimeWeapon)
        {
            aiState = AIState.PickupWeaponMode;
            messageLog = "Pickup first weapon";
            Debug.LogFormat(messageLog);
        }

        else if (!getHit && distanceToHealthPickup < minimalSquareDistanceToPickup && isSafeToPickup && null != closestHeathPickup && healthPickups.Count != 0 && aiState != AIState.Attack)
        {
            aiState = AIState.PickupHealthMode;
            messageLog = "Pickup closest health pickup";
            Debug.LogFormat(messageLog);
        }
        else if (!getHit && distanceToDroppedCubes < minimalSquareDistanceToDroppedCube && isSafeToPickup && null != closestDroppedCubePickup && aiState != AIState.Attack)
        {
            aiState = AIState.PickupDroppedCubeMode;
            messageLog = "Pickup closest cube";
            Debug.LogFormat(messageLog);
        }
        else if (!getHit && distanceToWeaponPickup < minimalSquareDistanceToPickup && isSafeToPickup && null != closestWeaponPickup && weaponPickups.Count != 0 && aiState != AIState.Attack)
        {
            aiState = AIState.PickupWeaponMode;

            messageLog = "Pickup closest weapon";
            Debug.LogFormat(messageLog);
        }
        else if (!getHit && distanceToAmmoPickup < minimalSquareDistanceToPickup && isSafeToPickup && null != closestAmmoPickup && ammoPickups.Count != 0 && aiState != AIState.Attack)
        {
            aiState = AIState.PickupAmmoMode;
            messageLog = "Pickup closest ammo";
            Debug.LogFormat(messageLog);
        }

        // A recent hit, or an enemy whose squared distance is under safeMinimumDistance² (within
        // 400 units by default), forces Attack plus an immediate setup and rescan, overriding any
        // pickup mode chosen above.
        if (getHit || distanceToEnemy < (safeMinimumDistance * safeMinimumDistance))
        {
            if (target)
            {
                aiState = AIState.Attack;
                InitParameters();
                findObjects();
                selectClosestTarget();
            }
        }


        // A melee player carrying more than two weapons calls CicleWeapons outside Attack, which
        // switches only when the active weapon has no carried ammo.
        if (isMelee && playerWeapon.Weapons.Count > 2 && aiState != AIState.Attack)
        {
            CicleWeapons();
        }

        // Distance bands apply only outside Retreat and the pickup modes: beyond listenRadius the
        // state is Idle, between the radii the player chases or searches, and within attackRadius
        // it attacks, switches weapons or searches.
        if (aiState != AIState.Retreat && aiState != AIState.PickupHealthMode && aiState != AIState.PickupAmmoMode && aiState != AIState.PickupWeaponMode && aiState != AIState.PickupDroppedCubeMode)
        {
            if (distanceToTarget > listenRadius)
            {
                aiState = AIState.Idle;
            }
            else if (distanceToTarget < listenRadius && distanceToTarget > attackRadius)
            {
                // Chasing needs health above minimumHealth or a usable weapon; with neither, the
                // player searches for items.
                if (fpsPlayer.hitPoints > minimumHealth || currentWeaponNoEmpty)
                {
                    aiState = AIState.Chase;
                }
                else if (!currentWeaponNoEmpty && fpsPlayer.hitPoints > minimumHealth)
                {
                    int tempInt = Random.Range(0, rechargeWeapon);
                    if (tempInt == 0)
                    {
                        aiState = AIState.CicleWeapons;
                        messageLog = "Switching weapons";
                        Debug.LogFormat(messageLog);
                    }
                    else
                    {
                        messageLog = "Recharging Weapon";
                        Debug.LogFormat(messageLog);
                    }

                }
                else
                {
                    aiState = AIState.FindItems;
                    messageLog = "Player Finding Items";
                    Debug.LogFormat(messageLog);
                }
            }
            else if (distanceToTarget <= attackRadius)
            {
                // Inside attackRadius, a melee weapon always attacks, while a ranged one needs
                // ammo and health above the minimum. An empty weapon rolls for a switch, and
                // health strictly below the minimum leads to FindItems. With health exactly at
                // minimumHealth and a loaded weapon, no branch matches and the state stays as it
                // was.
                if (isMelee)
                {
                    aiState = AIState.Attack;
                    messageLog = "Player Attacking with Melee weapon";
                    Debug.LogFormat(messageLog);
                }
                else if (currentWeaponNoEmpty && fpsPlayer.hitPoints > minimumHealth)
                {
                    aiState = AIState.Attack;
                    messageLog = "Player Attacking";
                    Debug.LogFormat(messageLog);

                }
                else if (!currentWeaponNoEmpty)
                {
                    int tempInt = Random.Range(0, rechargeWeapon);
                    if (tempInt == 0)
                    {
                        aiState = AIState.CicleWeapons;
                        messageLog = "Switching weapons";
                        Debug.LogFormat(messageLog);
                    }
                    else
                    {
                        messageLog = "Recharging Weapon";
                        Debug.LogFormat(messageLog);
                    }

                }
                else if (fpsPlayer.hitPoints < minimumHealth)
                {
                    aiState = AIState.FindItems;
                    messageLog = "Player Finding Items";
                    Debug.LogFormat(messageLog);
                }
            }
        }
        else if (distanceToTarget <= 0 && aiState != AIState.Retreat)
        {
            // In a pickup mode with no remaining path to the target, the lists and targets are
            // refreshed.
            findObjects();
            refreshTargets();
        }


        // Per-state actions: Idle and Chase release the trigger and clear the lock flag, and
        // Attack aims and decides firing through raycastTarget. Retreat moves away, while
        // FindItems and CicleWeapons act and release the trigger; Dead does nothing.
        switch (aiState)
        {
            case AIState.Idle:
                TargetNoLocked = false;
                if (activeWeapon)
                {
                    activeWeapon.aiFire = false;
                }
                break;
            case AIState.Chase:
                TargetNoLocked = false;
                if (activeWeapon)
                {
                    activeWeapon.aiFire = false;
                }
                break;
            case AIState.Attack:
                // This is where activeWeapon is assigned, so it stays null until the first Attack;
                // the null checks in the other states rely on that.
                activeWeapon = playerWeapon.activeWeapon;
                raycastTarget();
                transform.LookAt(target);
                break;
            case AIState.Retreat:
                Retreat();
                raycastTarget();
                if (activeWeapon)
                {
                    activeWeapon.aiFire = false;
                }
                break;
            case AIState.FindItems:
                FindItems();
                if (activeWeapon)
                {
                    activeWeapon.aiFire = false;
                }
                break;
            case AIState.CicleWeapons:
                CicleWeapons();
                if (activeWeapon)
                {
                    activeWeapon.aiFire = false;
                }
                break;
            case AIState.Dead:
                break;
        }
    }

    /// <summary>
    /// Steps once with SwitchToNext only when the active weapon has no carried ammo (loaded bullets
    /// are not considered), then re-applies the bot setup.
    /// </summary>
    void CicleWeapons()
    {
        int numWeapons = playerWeapon.Weapons.Count;
        int index = playerWeapon.CurrentWeaponIndex;
        if (playerWeapon.activeWeapon.ammo == 0)
        {
            playerWeapon.SwitchToNext();
            messageLog = string.Format("<color=green><b>Cicling weapon: {0}, Weapon: {1}</b></color>", index, playerWeapon.activeWeapon.id);
            Debug.LogFormat("{0}", messageLog);
        }
        InitParameters();
    }

    /// <summary>
    /// Keeps a running minimum for each kind of pickup: the stored distance is the starting bound,
    /// so a candidate replaces the current choice only if it is strictly nearer and less than 4
    /// units off in height. Example: with 100 stored and candidates at 64 and 81, it picks the one
    /// at 64 and stores 64. Enemies start from Infinity on each call, so target becomes the nearest
    /// enemy with no height filter; with no enemies, target keeps its previous value.
    /// </summary>
    void selectClosestTarget()
    {
        for (int i = 0; i < healthPickups.Count; i++)
        {
            if (null != healthPickups[i])
            {
                Transform objectPosition = healthPickups[i].GetComponent<Transform>();
                float tempDistanceToHealthPack = distanceToHealthPickup;
                distanceToHealthPickup =
                    new Vector3(objectPosition.position.x - transform.position.x,
                    objectPosition.position.y - transform.position.y,
                    objectPosition.position.z - transform.position.z)
                    .sqrMagnitude;
                deltaHealthYpos = Mathf.Abs(objectPosition.position.y - transform.position.y);
                if (distanceToHealthPickup < tempDistanceToHealthPack && deltaHealthYpos < 4)
                {
                    closestHeathPickup = healthPickups[i];
                }
                else
                {
                    distanceToHealthPickup = tempDistanceToHealthPack;
                }
            }

        }
        for (int i = 0; i < ammoPickups.Count; i++)
        {
            if (null != ammoPickups[i])
            {
                Transform objectPosition = ammoPickups[i].GetComponent<Transform>();
                float tempDistanceToAmmoPack = distanceToAmmoPickup;
                distanceToAmmoPickup =
                    new Vector3(objectPosition.position.x - transform.position.x,
                    objectPosition.position.y - transform.position.y,
                    objectPosition.position.z - transform.position.z)
                    .sqrMagnitude;
                deltaAmmoYpos = Mathf.Abs(objectPosition.position.y - transform.position.y);
                if (distanceToAmmoPickup < tempDistanceToAmmoPack && deltaAmmoYpos < 4)
                {
                    closestAmmoPickup = ammoPickups[i];
                }
                else
                {
                    distanceToAmmoPickup = tempDistanceToAmmoPack;
                }
            }
        }
        for (int i = 0; i < weaponPickups.Count; i++)
        {
            if (null != weaponPickups[i])
            {
                Transform objectPosition = weaponPickups[i].GetComponent<Transform>();
                float tempDistanceToWeaponPack = distanceToWeaponPickup;
                distanceToWeaponPickup =
                    new Vector3(objectPosition.position.x - transform.position.x,
                    objectPosition.position.y - transform.position.y,
                    objectPosition.position.z - transform.position.z)
                    .sqrMagnitude;
                deltaWeaponYpos = Mathf.Abs(objectPosition.position.y - transform.position.y);
                if (distanceToWeaponPickup < tempDistanceToWeaponPack && deltaWeaponYpos < 4)
                {
                    closestWeaponPickup = weaponPickups[i];
                }
                else
                {
                    distanceToWeaponPickup = tempDistanceToWeaponPack;
                }
            }
        }
        for (int i = 0; i < droppedCubesPickups.Count; i++)
        {
            if (null != droppedCubesPickups[i])
            {
                Transform objectPosition = droppedCubesPickups[i].GetComponent<Transform>();
                float tempDistanceToCube = distanceToDroppedCubes;
                distanceToDroppedCubes =
                    new Vector3(objectPosition.position.x - transform.position.x,
                    objectPosition.position.y - transform.position.y,
                    objectPosition.position.z - transform.position.z)
                    .sqrMagnitude;
                deltaCubeYpos = Mathf.Abs(objectPosition.position.y - transform.position.y);
                if (distanceToDroppedCubes < tempDistanceToCube && deltaCubeYpos < 4)
                {
                    closestDroppedCubePickup = droppedCubesPickups[i];
                }
                else
                {
                    distanceToDroppedCubes = tempDistanceToCube;
                }
            }
        }
        // Reset so the enemy choice is made afresh on every call, unlike the pickups.
        distanceToEnemy = Mathf.Infinity;
        for (int i = 0; i < enemies.Length; i++)
        {

            Transform objectPosition = enemies[i].GetComponent<Transform>();
            float tempDistanceToEnemy = distanceToEnemy;
            distanceToEnemy =
                new Vector3(objectPosition.position.x - transform.position.x,
                objectPosition.position.y - transform.position.y,
                objectPosition.position.z - transform.position.z)
                .sqrMagnitude;
            if (distanceToEnemy < tempDistanceToEnemy)
            {
                closestEnemy = enemies[i];
                target = closestEnemy.transform;
            }
            else
            {
                distanceToEnemy = tempDistanceToEnemy;
            }

        }
    }

    /// <summary>
    /// First decides firing from the grid cells and distances, then casts a ray from heightOffset
    /// above the player along direction to confirm the lock; TargetNoLocked and stopDistance come
    /// out of the second part. activeWeapon must be set before this runs.
    /// </summary>
    void raycastTarget()
    {
        RaycastHit hit;
        Vector3 offSetPlayer = transform.position + heightOffset;

        Debug.DrawRay(offSetPlayer, transform.forward * attackRadius, Color.green);


        // An enemy in the front or centre cell during Attack, within attackRadius, fires and sets
        // a 1-unit stop; with attackRadius 25 the squared test is 625.
        if ((gridObjects[0].tag == "Enemy" || gridObjects[8].tag == "Enemy") && aiState == AIState.Attack && distanceToEnemy <= (attackRadius * attackRadius) && target)
        {
            activeWeapon.aiFire = true;
            stopDistance = 1;
        }
        else if (gridObjects[0].tag == "Enemy" && aiState == AIState.Retreat || gridObjects[8].tag == "Enemy" && aiState == AIState.Retreat && target)
        {
            activeWeapon.aiFire = true;
        }
        else if (remainingDistanceToTarget < 2 && aiState == AIState.Attack && distanceToEnemy <= 10 && target)
        {
            // Reached when less than 2 units of path remain and the squared enemy distance is at
            // most 10, i.e. about 3.16 units.
            Debug.LogWarningFormat("<color=blue>Firing!!, ENEMY TO CLOSE!!</color>");
            messageLog = "Firing!!, ENEMY TO CLOSE!!, changing stop distance to 1";

            activeWeapon.aiFire = true;
            stopDistance = 1;
        }
        else
        {
            activeWeapon.aiFire = false;
        }

        // The grid cells are on layer 2, Unity's Ignore Raycast layer, so this ray passes through
        // them.
        if (Physics.Raycast(offSetPlayer, direction * attackRadius, out hit)) 
        {
            RaycastHitObject = hit.transform.gameObject;
            // With an enemy in the front cell and a squared distance up to 30 (about 5.5 units), a
            // ray that hits anything not tagged Enemy counts as a lost lock: firing stops, the
            // stop distance drops to 0 and targets are refreshed.
            if (gridObjects[0].tag == "Enemy" && distanceToEnemy <= 30)
            {
                Debug.LogWarningFormat("Target is in the inner grid");
                if (distanceToEnemy <= (attackRadius * attackRadius))
                {
                    Debug.LogWarningFormat("Target is in range");
                    if (hit.transform.gameObject.tag != "Enemy")
                    {
                        Debug.LogWarningFormat("Target is behind the corner, raycast get no target");
                        TargetNoLocked = true;
                        InitParameters();
                        refreshTargets();
                        SetNoTarget();
                        activeWeapon.aiFire = false;
                        stopDistance = 0;
                    }
                }
            }
            else if (hit.transform.gameObject.tag == "Enemy" || gridObjects[0].tag == "Enemy" || gridObjects[8].tag == "Enemy")
            {
                // A ray hit on an Enemy-tagged object, or an enemy in the front or centre cell,
                // counts as a lock. Melee fires only when the hit is within stopDistanceMax or an
                // enemy is in a cell; ranged always fires, and the agent then stops at
                // stopDistanceMax.
                TargetNoLocked = false;
                messageLog = string.Format("Enemy found: {0}", hit.transform.gameObject.name);
                Debug.LogFormat("{0}", messageLog);
                if (isMelee)
                {
                    if (hit.distance <= (stopDistanceMax) || gridObjects[0].tag == "Enemy" || gridObjects[8].tag == "Enemy")
                    {
                        activeWeapon.aiFire = true;
                        messageLog = "Hit with the melee weapon";
                        Debug.LogFormat("{0}", messageLog);
                    }
                }
                else
                {
                    activeWeapon.aiFire = true;
                    messageLog = "Firing the weapon";
                    Debug.LogFormat("{0}", messageLog);
                }
                stopDistance = stopDistanceMax;
            }
        }
        else 
        {
            // With no hit, both branches release the trigger and mark the lock lost; if the target
            // has also gone, distances are reset and targets refreshed.
            if (gridObjects[0].tag != "Enemy" && aiState == AIState.Attack && distanceToEnemy <= (stuckDistance * stuckDistance))
            {
                activeWeapon.aiFire = false;
                TargetNoLocked = true;
                if (null == target)
                {
                    distanceToEnemy = Mathf.Infinity;
                    distanceToAmmoPickup = Mathf.Infinity;
                    distanceToHealthPickup = Mathf.Infinity;
                    distanceToWeaponPickup = Mathf.Infinity;
                    distanceToDroppedCubes = Mathf.Infinity;
                    refreshTargets();
                    InitParameters();
                }
            }
            else
            {
                activeWeapon.aiFire = false;
                TargetNoLocked = true;
                if (null == target)
                {
                    distanceToEnemy = Mathf.Infinity;
                    distanceToAmmoPickup = Mathf.Infinity;
                    distanceToHealthPickup = Mathf.Infinity;
                    distanceToWeaponPickup = Mathf.Infinity;
                    distanceToDroppedCubes = Mathf.Infinity;
                    refreshTargets();
                    InitParameters();
                }
            }
        }
    }

    /// <summary>
    /// Starts at most one retreat at a time. A null left cell (index 6) sends the player
    /// retreatMaxDistance to its left; failing that, a null right cell (index 2) sends it to the
    /// right. Otherwise it goes back and to a random side: local (±1, 0, -1) times 5 is about 7.07
    /// units away. RetreatTime ends the retreat.
    /// </summary>
    void Retreat()
    {
        activeWeapon.aiFire = false;
        if (canRetreat)
        {
            Vector3 retreatDestination;
            retreatDestination = new Vector3();
            if (null == gridObjects[6])
            {
                retreatDestination = (transform.right * -1 * retreatMaxDistance) + transform.position;
            }
            else if (null == gridObjects[2])
            {
                retreatDestination = (transform.right * retreatMaxDistance) + transform.position;
            }
            else
            {
                retreatDestination = transform.TransformDirection(new Vector3(ways[Random.Range(0, 2)], 0, -1)) * retreatMaxDistance + transform.position;
            }
            agent.SetDestination(retreatDestination);
            setDummyPosition(retreatDestination, path);
            messageLog = "Retreating...";
            Debug.LogFormat("{0}", messageLog);
            canRetreat = false;
            retreatTimer = StartCoroutine(RetreatTime());
        }
    }

    /// <summary>
    /// After retreatMaxTime seconds, resets distanceToTarget, heads back to the target, returns to
    /// Idle, re-applies the setup and allows the next retreat.
    /// </summary>
    IEnumerator RetreatTime()
    {
        yield return new WaitForSeconds(retreatMaxTime);
        distanceToTarget = Mathf.Infinity;
        if (target)
        {
            agent.SetDestination(target.position);
            setDummyPosition(target.position, path);
        }
        aiState = AIState.Idle;
        InitParameters();
        canRetreat = true;
    }

    /// <summary>
    /// Health below minimumHealth sends the agent to the nearest health pickup. Loaded bullets
    /// below minimumAmmoPercentage of carried ammo send it to an ammo pickup, or to a weapon pickup
    /// when none is known; for example, 20 percent of 50 carried gives a floor of 10 bullets.
    /// Otherwise it rescans, switches to Chase and reruns stateMachine.
    /// </summary>
    void FindItems()
    {

        float currentHealth = fpsPlayer.hitPoints;
        int bulletsLeft = playerWeapon.activeWeapon.bulletsLeft;
        int ammoCarried = playerWeapon.activeWeapon.ammo;

        stopDistance = 0;
        if (currentHealth < minimumHealth)
        {
            if (null != closestHeathPickup)
            {
                agent.SetDestination(closestHeathPickup.transform.position);
                setDummyPosition(closestHeathPickup.transform.position, path);
                messageLog = string.Format("Finding Health pickup... distance: {0}", distanceToHealthPickup);
                Debug.LogFormat("{0}", messageLog);
            }


        }
        else if (bulletsLeft < (minimumAmmoPercentage / 100f) * ammoCarried)
        {
            if (null != closestAmmoPickup)
            {
                agent.SetDestination(closestAmmoPickup.transform.position);
                setDummyPosition(closestAmmoPickup.transform.position, path);
                messageLog = string.Format("Finding Ammo pickup... distance: {0}", distanceToAmmoPickup);
                Debug.LogFormat("{0}", messageLog);
            }
            else if (null != closestWeaponPickup)
            {
                agent.SetDestination(closestWeaponPickup.transform.position);
                setDummyPosition(closestWeaponPickup.transform.position, path);
                messageLog = string.Format("Finding Weapon pickup... distance: {0}", distanceToWeaponPickup);
                Debug.LogFormat("{0}", messageLog);
            }
        }
        else
        {
            findObjects();
            refreshTargets();
            aiState = AIState.Chase;
            stateMachine();
        }
    }
    /// <summary>
    /// When the weapon is empty or melee, picks the last non-melee weapon with more than 10 loaded
    /// bullets and clears isFirstTimeWeapon; for example, [sword, pistol with 12, rifle with 30]
    /// picks index 2. It then calls SwitchToNext until the index matches, at most 100 times, so an
    /// index that never comes up cannot loop forever.
    /// </summary>
    void WeaponsStatus()
    {
        weapons = playerWeapon.weapons;
        int desiredWeapon = playerWeapon.CurrentWeaponIndex;
        int max = 100;
        if (!currentWeaponNoEmpty || isMelee)
        {
            for (int i = 0; i < weapons.Count; i++)
            {
                if (!IsMeleeWeapon(weapons[i]) && weapons[i].bulletsLeft > 10)
                {
                    isFirstTimeWeapon = false;
                    desiredWeapon = i;
                }
            }
        }

        if (desiredWeapon != playerWeapon.CurrentWeaponIndex)
        {
            do
            {
                max--;
                playerWeapon.SwitchToNext();
                messageLog = string.Format("Changing weapon: Current {0}, desired {1}", playerWeapon.CurrentWeaponIndex, desiredWeapon);
                Debug.LogFormat("{0}", messageLog);
            } while (desiredWeapon != playerWeapon.CurrentWeaponIndex && max > 0);
        }


    }

    /// <summary>
    /// Public hook for hits; each call restarts the UnderAttackTime window, so repeated hits keep
    /// getHit true.
    /// </summary>
    public void UnderAttack()
    {
        getHit = true;
        if (underAttack != null)
        {
            StopCoroutine(underAttack);
        }
        underAttack = StartCoroutine(ImUnderAttack());
    }

    IEnumerator ImUnderAttack()
    {
        yield return new WaitForSeconds(UnderAttackTime);
        getHit = false;
    }

    /// <summary>
    /// Counts active play time while no death is pending. Past 1200 seconds (20 minutes), it clears
    /// forceEnd, starts the screenshot upload and quits eight seconds later.
    /// </summary>
    void timer()
    {
        if (isActive && !isDead && forceEnd)
        {
            timeInSeconds += Time.deltaTime;

            if (timeInSeconds > 1200)
            {
                forceEnd = false;
                ClearLog();
                messageLog = "Time to finish level reach more than 20 minutes";
                messageLog = string.Format("Game: {0}, Level: {1}", Application.productName, SceneManagement.Name);
                messageLog = string.Format("Player position: {0}\nAI state:{1}", transform.position.ToString(), aiState.ToString());
                if (target)
                    messageLog = string.Format("Target name: {0}\nTarget Position:{1}", target.gameObject.name, target.position.ToString());
                screenShot = string.Format("http://www.gamestudio.example/PlayerAI/upload/Screenshot_{0}.png", Application.identifier +"_"+ Application.version + "_" + ReadLoadBVC.BVC);
                string screenShotMessage = string.Format("<p>Screenshot: <img src='{0}' alt='Last Position' style='width: 1440px; height: 900px;'> </p>", screenShot);
                ScreenShot();
                StartCoroutine(WaitToEndPlayerAI());

            }
        }
    }

    /// <summary>
    /// The eight-second wait gives the screenshot upload time before Application.Quit, which has no
    /// effect in the editor.
    /// </summary>
    IEnumerator WaitToEndPlayerAI()
    {
        Debug.LogFormat("Waiting to send last log to server (including screenshoot)");
        yield return new WaitForSeconds(8.0f);
        Application.Quit();
    }


    /// <summary>
    /// Builds nine trigger boxes, each gridSize wide, 2 high and gridSize deep, with a
    /// gravity-free, fully frozen Rigidbody so trigger contacts register without the cells moving
    /// on their own. The cells are placed at world X and Z offsets from the pivot.
    /// </summary>
    void createColliderGrid()
    {
        GridPivot = new GameObject("Grid");


        // Parented to the AIPlayer that FindObjectOfType returns first.
        GridPivot.transform.parent = FindObjectOfType<AIPlayer>().transform;
        for (int i = 0; i < gridObjects.Length; i++)
        {
            GameObject tempObject = new GameObject("gridOBJ" + i);
            tempObject.AddComponent<BoxCollider>();
            tempObject.GetComponent<BoxCollider>().size = new Vector3(gridSize, 2f, gridSize);
            tempObject.GetComponent<BoxCollider>().isTrigger = true;
            tempObject.AddComponent<Rigidbody>();
            tempObject.GetComponent<Rigidbody>().useGravity = false;
            tempObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            tempObject.AddComponent<GridObjectController>();
            tempObject.transform.position = new Vector3(
                GridPivot.transform.position.x + (gridX[i] * gridSize),
                GridPivot.transform.position.y,
                GridPivot.transform.position.z + (gridZ[i] * gridSize)
                );

            tempObject.transform.parent = GridPivot.transform;
            gridObjects[i] = tempObject;
            tempObject.layer = 2;
            Debug.LogFormat("<color=green><b>Grid Object {0} created</b></color>", tempObject.name);
        }
    }

    /// <summary>
    /// Sets AIIsOnOffMeshLink when the nearest NavMesh edge is closer than 1 unit; if no edge is
    /// found, the flag keeps its value.
    /// </summary>
    void FindClosestEdgeTool()
    {
        NavMeshHit hit;

        // get the distance to the closest mesh edge
        if (NavMesh.FindClosestEdge(transform.position, out hit, NavMesh.AllAreas))
        {
            Debug.DrawRay(hit.position, Vector3.up, Color.black);
            if (hit.distance < 1.0f)
            {
                AIIsOnOffMeshLink = true;
            }
            else
            {
                AIIsOnOffMeshLink = false;
            }
        }
    }

    /// <summary>
    /// Adds a line break and hands the text to RecordAILog's buffering.
    /// </summary>
    public void writeLog(string message, bool immediate)
    {
        string entry = message + "\n";
        RecordAILog(entry, immediate);
    }

    /// <summary>
    /// Inserts message as a new line just above the first line that is exactly "&lt;/body&gt;";
    /// CreateHTMLDocument writes that tag on its own line. The whole file is read and rewritten on
    /// each call. If no such line exists, IndexOf returns -1 and Insert throws; a missing file only
    /// logs.
    /// </summary>
    public void CreateEntry(string npcName, string message)
    {
        string destination = filePath;

        if (File.Exists(destination))
        {
            Debug.LogFormat("<color=blue>writting to playerAI log</color>");
            string finder = "</body>";
            Debug.LogFormat("EndTag: {0}", finder);

            string insert = message;

            string[] stringArray = File.ReadAllLines(destination);
            Debug.LogFormat("Reading File: {0} and crating string array, num of elements {1}", filePath, stringArray.Length);
            Debug.LogFormat("Element: {0}", stringArray[0].ToString());

            List<string> listOfStrings = new List<string>(stringArray);
            Debug.LogFormat("Converting array to list, num of elements {0}", listOfStrings.Count);
            int positionToInsert = listOfStrings.IndexOf(finder);
            Debug.LogFormat("List index where we will insert new element: {0}", positionToInsert);

            listOfStrings.Insert(positionToInsert, insert);
            Debug.LogFormat("Inserting the new line: {0}, in the list, num of elements {1}", insert, listOfStrings.Count);
            string[] updatedArray = listOfStrings.ToArray();
            Debug.LogFormat("Converting List to Array: num of elements {0}", updatedArray.Length);

            File.WriteAllLines(destination, updatedArray);
            Debug.LogFormat("Writting lines to file at {0}", filePath);
        }
        else
        {
            Debug.LogFormat("<color=red>can't write/add data to player AI log</color>");

        }
    }

    public void CreateHTMLDocument()
    {
        // Mobile players write under persistentDataPath, other platforms under dataPath.
        folderPath = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? Application.persistentDataPath : Application.dataPath;
        folderPath += "/myDataFolder/";
        filePath = folderPath + "playerAILog.html";
        Debug.Log("File to PlayerAI Log: " + filePath);

        // The template puts everything through "<body>" on the first line, then "</body>" and
        // "</html>" on lines of their own; CreateEntry searches for the "</body>" line.
        initialData = "<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.01 Transitional//EN' 'http://www.w3.org/TR/html4/loose.dtd'>";
        initialData += "<html>";
        initialData += "<head>";
        initialData += "<meta http-equiv='Content-Type' content='text/html; charset=utf-8'>";
        initialData += "<title>Player AI Log</title>";
        initialData += "</head>";
        initialData += "<body>";
        initialData += string.Empty;
        initialData += "\n</body>\n";
        initialData += "</html>";

        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        // Any existing log is deleted and recreated, so each run starts with an empty body.
        if (!File.Exists(filePath))
        {
            File.Create(filePath).Close();
            File.WriteAllText(filePath, initialData);
        }
        else
        {
            File.Delete(filePath);
            File.Create(filePath).Close();
            File.WriteAllText(filePath, initialData);
        }

        Debug.Log("Creating HTML on NDROID");
        string sourcePath = filePath;
        string sourcePath2 = Path.Combine(Application.persistentDataPath, "playerAILogTemplate.html");
        if (File.Exists(filePath))
        {
            Debug.Log("HTML Template founded");
        }
        else
        {
            Debug.Log("HTML Template NOT founded on Resources (1)");
        }
    }

    void ClearLog()
    {
    }

    void ScreenShot()
    {
        StartCoroutine(TakeScreenshot());
    }

    /// <summary>
    /// Renders the object named "Main Camera" into a screen-sized RenderTexture, reads it into an
    /// RGB24 texture, encodes it as PNG and destroys the texture. It then posts the bytes as field
    /// "file", named from the identifier, version and ReadLoadBVC.BVC, waits for the reply, and
    /// writes a copy under Assets/PlayerAI.
    /// </summary>
    IEnumerator TakeScreenshot()
    {
        {
            Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
            RenderTexture renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
            cam.targetTexture = renderTexture;
            // The camera renders once into the texture and is detached right after, so normal
            // rendering continues.
            cam.Render();
            cam.targetTexture = null;
            // ReadPixels reads from the active RenderTexture, so it is set before the read and
            // cleared after.
            RenderTexture.active = renderTexture;
            var screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenshot.Apply();
            RenderTexture.active = null;
            byte[] screenshotBytes = screenshot.EncodeToPNG();
            Debug.LogFormat("Screenshot content: {0}, {1}", screenshotBytes.ToString(), screenshotBytes.Length);
            Destroy(screenshot);
            folderPath = "Assets/PlayerAI/";
            string destinationPath = folderPath + "Screenshot.png";

            WWWForm form = new WWWForm();
            form.AddField("action", "Upload Image");
            string shotName = string.Format("Screenshot_{0}.png", Application.identifier + "_" + Application.version + "_" + ReadLoadBVC.BVC);
            form.AddBinaryData("file", screenshotBytes, shotName, "image/png");

            Debug.Log("Calling side server script: " + screenShotURL);
            WWW w = new WWW(screenShotURL, form);
            yield return w;
            if (w.error != null)
                Debug.Log("Uploading screenshot: " + w.error);
            else
                Debug.Log("Uploading screenshot: Done!! " + w.text);
            if (!File.Exists(destinationPath))
            {
                File.Delete(destinationPath);
            }
            File.WriteAllBytes(destinationPath, screenshotBytes);
        }
    }

    /// <summary>
    /// Raises isSendTime every sendTime seconds (5 by default); RecordAILog clears it when it
    /// flushes.
    /// </summary>
    void AIsendT()
    {
        sendTimer += Time.deltaTime;
        if (sendTimer >= sendTime)
        {
            sendTimer = 0;
            isSendTime = true;
        }
    }

    /// <summary>
    /// Immediate entries flush the buffer at once. Other entries accumulate in tempLog until
    /// isSendTime is raised, and the next entry after that sends everything together.
    /// </summary>
    void RecordAILog(string log, bool immediate)
    {
        if (immediate)
        {
            isSendTime = false;
            tempLog += log;
            SendPlayerAILog(tempLog);
            tempLog = string.Empty;
        }
        else
        {
            if (!isSendTime)
            {
                tempLog += log;
            }
            else
            {
                isSendTime = false;
                tempLog += log;
                SendPlayerAILog(tempLog);
                tempLog = string.Empty;
            }
        }

    }

    /// <summary>
    /// Each call starts its own request coroutine.
    /// </summary>
    public void SendPlayerAILog(string log)
    {
        StartCoroutine(PostData(log));
    }

    /// <summary>
    /// Rebuilds LogName and the screenshot address from the identifier, version and ReadLoadBVC.BVC
    /// before posting the document structure.
    /// </summary>
    public void InitPlayerAILog(string log)
    {
        LogName = string.Format("PlayerAIData_{0}.html", Application.identifier + "_" + Application.version + "_" + ReadLoadBVC.BVC);
        screenShot = string.Format("http://www.gamestudio.example/PlayerAI/upload/Screenshot_{0}.png", Application.identifier + "_" + Application.version + "_" + ReadLoadBVC.BVC);
        StartCoroutine(InitData(log));
    }

    /// <summary>
    /// Posts the current LogName to the delete endpoint and logs the reply or the error.
    /// </summary>
    IEnumerator DeletePlayerAILog()
    {
        WWWForm form = new WWWForm();
        form.AddField("file", LogName);
        WWW dataPost = new WWW(deleteDataURL, form);

        Debug.Log("Deleting Previous Data");
        yield return dataPost;
        Debug.Log("receiving feedback");
        if (dataPost.error != null)
        {
            Debug.Log("There was an error deleting data: " + dataPost.error);
        }
        else
        {
            Debug.Log("deleting data: " + dataPost.text);
        }
    }

    /// <summary>
    /// A random var query value makes each request URL distinct; every entry gets "&lt;br&gt;"
    /// appended and names the target file.
    /// </summary>
    IEnumerator PostData(string action)
    {
        URL = string.Format("{0}?var={1}", postDataURL, Random.value.ToString());

        WWWForm form = new WWWForm();
        form.AddField("action", action + "<br>");
        form.AddField("file", LogName);

        WWW dataPost = new WWW(URL, form);
        Debug.LogFormat("SendingData to playerAI Log: {0}", LogName);
        yield return dataPost;

        if (dataPost.error != null)
        {
            Debug.Log("There was an error saving data: " + dataPost.error);
        }
        else
        {
            Debug.Log("PlayerAI data added: " + dataPost.text);
        }
    }

    /// <summary>
    /// Same request shape as PostData, but sent to the setup endpoint and without the "&lt;br&gt;".
    /// </summary>
    IEnumerator InitData(string action)
    {

        URL = string.Format("{0}?var={1}", initDataURL, Random.value.ToString());

        WWWForm form = new WWWForm();
        form.AddField("action", action);
        form.AddField("file", LogName);

        WWW dataPost = new WWW(URL, form);

        Debug.Log("Sending HTML structure");
        yield return dataPost;
        Debug.Log("receiving feedback from HTML structure");
        if (dataPost.error != null)
        {
            Debug.Log("There was an error saving the HTML structure: " + dataPost.error);
        }
        else
        {
            Debug.Log("HTML structure: " + dataPost.text);
        }
    }

    /// <summary>
    /// Builds the same template as CreateHTMLDocument but without line breaks, so the whole
    /// document is one line.
    /// </summary>
    void initializeHTMLFormat()
    {
        initialData = "<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.01 Transitional//EN' 'http://www.w3.org/TR/html4/loose.dtd'>";
        initialData += "<html>";
        initialData += "<head>";
        initialData += "<meta http-equiv='Content-Type' content='text/html; charset=utf-8'>";
        initialData += "<title>Player AI Log</title>";
        initialData += "</head>";
        initialData += "<body>";
        initialData += string.Empty;
        initialData += "</body>";
        initialData += "</html>";
    }

    /// <summary>
    /// Debug keys: L posts a test line, and U, handled below, uploads a screenshot.
    /// </summary>
    void WriteBetweenLinesTest()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            SendPlayerAILog("This is a text");
        }
    }

    void UploadScreenShootTest()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            Debug.LogFormat("<color=blue>uplading test image</color>");
            ScreenShot();
        }
    }

    /// <summary>
    /// The pickup modes are steered in Update; stateMachine's switch acts on Idle, Chase, Attack,
    /// Retreat, FindItems, CicleWeapons and Dead.
    /// </summary>
    public enum AIState
    {
        Idle, Chase, Attack, Retreat, Reload, Melee, Dead, FindItems, CicleWeapons, PickupHealthMode, PickupAmmoMode, PickupWeaponMode, PickupDroppedCubeMode
    }



}
