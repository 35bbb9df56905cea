/*
 * Provides the patrol and search behaviour that TankAIController calls each frame in the idle and
 * searching states. On patrol the tank drives through TankMovement toward a waypoint, picks a
 * random new one on arrival, and turns its turret head. On search it drives toward
 * AttackController.GhostObject2. The search returns the tank to idle when it reaches that object
 * or after a ten-second coroutine, whichever comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class TankIdle : MonoBehaviour
{
    //Cache
    NavMeshAgent _agent;
    TankAIController _tankAIController;
    AttackController _attackController;
    TankStateController _tankStateController;
    Transform _tankHead;

    //Array de transforms para WayPoints
    [SerializeField]
    Transform[] wayPoints;

    //Int para controlar ultimo way point
    int lastIndex;

    //Searching should be just one coroutine to wait player is found..
    bool waitingToFoundTarget;

    // Start is called before the first frame update
    void Start()
    {
        //Cache
        _tankAIController = GetComponent<TankAIController>();
        _tankStateController = GetComponent<TankStateController>();
        _attackController = GetComponent<AttackController>();
        _agent = _tankStateController._agent;
        _tankHead = _attackController.head.GetComponent<Transform>();
        lastIndex = 0;
    }

    public void IsAIIdle()
    {
        ChooseWayPoint();
        IsNotAiming();
    }

    public void ChooseWayPoint()
    {
        // Within 5 units of the current waypoint, a new index from 0 to Length-1 is drawn (integer
        // Random.Range excludes the maximum). It may pick the same waypoint again. wayPoints must
        // not be empty.
        if (Vector3.Distance(transform.position, wayPoints[lastIndex].position) < 5.0f)
        {
            //Choose one random number
            int randomIndex = Random.Range(0, wayPoints.Length);

            //Save index for the last point in WayPoint[]
            lastIndex = randomIndex;
        }

        // Called every frame, so the movement target is refreshed continuously.
        _tankAIController._tankMovement.IsMoving(wayPoints[lastIndex].gameObject);
    }

    public void IsAISearching()
    {
        _tankAIController._tankMovement.IsMoving(_attackController.GhostObject2.gameObject);

        float distanceToLastPosition = Vector3.Distance(_attackController.GhostObject2.gameObject.transform.position, transform.position);

        // Arriving within 4 units ends the search at once by clearing both flags and setting
        // _Idle. The timeout coroutine keeps running.
        if (distanceToLastPosition < 4.0f)
        {
            _tankAIController._tankStateController.isSearching = false;
            _attackController.isPlayerLost = false;
            _tankAIController._tankStateController.myAIState = TankStateController.AIStates._Idle;
        }

        // waitingToFoundTarget stops a new timeout from starting on every frame of the search.
        if (!waitingToFoundTarget)
        {
            waitingToFoundTarget = true;
            StartCoroutine("ReturnToIdle");
        }

    }

    /// <summary>
    /// After 10 seconds, forces the same reset as reaching the last known position, then allows a
    /// new timeout to start.
    /// </summary>
    IEnumerator ReturnToIdle()
    {
        yield return new WaitForSeconds(10.0f);
        _tankAIController._tankStateController.isSearching = false;
        _attackController.isPlayerLost = false;
        _tankAIController._tankStateController.myAIState = TankStateController.AIStates._Idle;
        waitingToFoundTarget = false;
    }

    public void IsNotAiming()
    {
        // direction points from the head toward the tank's own position, flattened onto the
        // horizontal plane. For example, a head at (0,2,1) and a tank at (0,0,0) give (0,-2,-1),
        // flattened to (0,0,-1).
        Vector3 direction = transform.position - _tankHead.position;
        direction.y = 0.0f;
        // Turns at up to 8 radians per second toward that direction, with the change in vector
        // length capped at 0.5.
        Vector3 newDir = Vector3.RotateTowards(_tankHead.forward, direction, 8.0f * Time.deltaTime, 0.5f);
        _tankHead.rotation = Quaternion.LookRotation(newDir);
    }
}
