using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class HelicopterMovement : MonoBehaviour
{
    //Our helicopter will be controlled by its navmesh agent (to work with the waypoitns system)
    private NavMeshAgent navMeshAgent;

    #region Helicopter properties

    [Header("Helicopter properties")]
    //The speed of the helicopter when it is taking off
    private float takeOffSpeed;

    //The distance where the helicopter will stop taking off and will continue to the waypoints
    [SerializeField]
    private float takeOffDistanceLimit;

    //The movement speed of the helicopter when it's following waypoints
    [SerializeField]
    private float movementSpeed;

    //The rotation speed of the helicopter when it's following waypoints
    [SerializeField]
    private float rotationSpeed;

    #endregion Helicopter properties

    #region Waypoints

    [Header("Waypoints")]
    //A list to assign the waypoints of the helicopter to follow them
    [SerializeField]
    private Transform[] waypointsList;

    #endregion Waypoints

    #region Attack auxiliars

    [Header("Attack auxiliars")]
    //The distance of the helicopter just before the attack
    [SerializeField]
    private float distanceToGoDown;

    #endregion Attack auxiliars

    #region FOR TESTING ONLY

    [Header("FOR TESTING ONLY")]
    private bool stopMoving;

    #endregion FOR TESTING ONLY

    //To check when he starts to move
    private bool startMoving;

    //To count the waypoints array
    private int waypointsCounter;

    //To save the original position, in case the heli loses the player, he will land on this position
    private Vector3 originalPosition;

    //To save the flying position before attacking, in case the player is outside the range of attack
    private Vector3 flyingPosition;

    //To call the methods of the animtions script
    private HelicopterAnimations helicopterAnimations;

    //We use this to call the method that switch the state from waiting to search
    private HelicopterSearch helicopterSearch;

    //We use this to call the method that switch the state from waiting to search
    private HelicopterSecondaryAttack helicopterSecondaryAttack;

    private void Start()
    {
        originalPosition = transform.position;
        helicopterAnimations = GetComponent<HelicopterAnimations>();
        helicopterSearch = GetComponent<HelicopterSearch>();
        helicopterSecondaryAttack = GetComponent<HelicopterSecondaryAttack>();

        //Get the helicopter's nav mesh agent
        navMeshAgent = GetComponent<NavMeshAgent>();

        //Set the properties on NavMesh component
        navMeshAgent.speed = movementSpeed;
        navMeshAgent.angularSpeed = rotationSpeed;

        StartTakingOff();
    }

    private void Update()
    {
        if (startMoving)
        {
            //Follow the waypoints on the waypoit list
            MoveThroughWaypoints();
        }

        if (stopMoving)
        {
            stopMoving = false;

            StopFlying();
        }
    }

    #region Movement Methods

    //This function move the helicopter up
    public void StartTakingOff()
    {
        StartCoroutine("TakeOff");
    }

    public void StopFlying()
    {
        navMeshAgent.Stop();

        startMoving = false;
    }

    public void ContinueFlying()
    {
        SetNextWaypoint();
        startMoving = true;
        navMeshAgent.Resume();
    }

    public void GoDownToAttack()
    {
        StartCoroutine("GoDown");
    }

    public void GoUpAgain()
    {
        StartCoroutine("GoUp");
    }

    //This function is called on the 1st Update() to move the helicopter throught the waypoint list
    private void MoveThroughWaypoints()
    {
        //If the remaining distance is 0 the helicopters changes to the next waypoint position
        if (navMeshAgent.remainingDistance == 0f)
        {
            //If the waypoits array is lesser than the size of the waypoints list minus 1, we increment the waypoint counter to continue checking
            if (waypointsCounter < waypointsList.Length - 1)
            {
                waypointsCounter++;
            }
            else
            {
                //If not, the counter is reseted to the initial state
                waypointsCounter = 0;
            }

            //The next waypoint is set as the helicopter destination
            SetNextWaypoint();
        }
    }

    //This function sets the positions of the waypoints as a helicopter destination
    private void SetNextWaypoint()
    {
        //Set the waypoint position as the navmesh agent destination
        navMeshAgent.SetDestination(waypointsList[waypointsCounter].position);
    }

    #endregion Movement Methods

    #region Movement coroutines

    //The function that moves the heli up
    private IEnumerator TakeOff()
    {
        //Call the heli movement method to make the back tilt
        helicopterAnimations.StartBackTilt();

        while (true)
        {
            navMeshAgent.baseOffset += 0.2f;
            yield return new WaitForEndOfFrame();

            if (navMeshAgent.baseOffset >= takeOffDistanceLimit)
            {
                //We keep the flying position of the heli, so in case the player scapes, he will do a smooth rotation
                //Trails on the term "initial" position in other words, the flying position
                flyingPosition = gameObject.transform.position;

                //Follow waypoints
                startMoving = true;

                helicopterAnimations.StopTilts();

                helicopterSearch.StartedToFly();

                helicopterSecondaryAttack.StartedToFly();

                SetNextWaypoint();

                StopCoroutine("TakeOff");
            }
        }
    }

    //The function that moves the heli down
    private IEnumerator Land()
    {
        while (true)
        {
            navMeshAgent.baseOffset -= 0.2f;
            yield return new WaitForEndOfFrame();

            if (navMeshAgent.baseOffset <= originalPosition.y)
            {
                StopCoroutine("Land");
            }
        }
    }

    //The function that move the heli up or down to get into his attack movement positions
    private IEnumerator GoDown()
    {
        while (true)
        {
            navMeshAgent.baseOffset -= 0.2f;
            yield return new WaitForEndOfFrame();

            //When the heli reach the desintation, we stop this function :D
            if (navMeshAgent.baseOffset <= distanceToGoDown)
            {
                StopCoroutine("GoDown");
            }
        }
    }

    //The function that move the heli up or down to get into his attack movement positions
    private IEnumerator GoUp()
    {
        while (true)
        {
            navMeshAgent.baseOffset += 0.2f;
            yield return new WaitForEndOfFrame();

            //When the heli reach the desintation, we stop this function :D
            if (navMeshAgent.baseOffset >= takeOffDistanceLimit)
            {
                StopCoroutine("GoUp");
            }
        }
    }

    #endregion Movement coroutines

    #region SetUpHelicopter

    public void SetupHelicopterMovement()
    {
        var auxObjectsChild = GameObject.Find("HelicopterAuxObjects");
        var auxObjects = auxObjectsChild.GetComponentsInChildren<Transform>();
        var waypoints = auxObjects[1].gameObject.GetComponentsInChildren<Transform>();
        waypointsList = new Transform[waypoints.Length - 1];
        for (var i = 0; i < waypointsList.Length; i++)
        {
            waypointsList[i] = waypoints[i + 1];
        }

        takeOffDistanceLimit = 24f;
        movementSpeed = 10f;
        rotationSpeed = 100f;
        distanceToGoDown = 18f;
    }

    #endregion SetUpHelicopter
}
