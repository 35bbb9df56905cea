/*
 * Drives the helicopter's search phase, in which a NavMeshAgent patrols a loop of waypoints while
 * a ray is cast from the turret toward the player. Control goes back to HelicopterStatesController
 * when the ray hits an object tagged "Player" (chase) or after a timeout (fly). While the
 * helicopter is not searching, the waypoints are parented to it. When searching starts they move
 * under a fixed scene parent, so they stay put while the agent travels to them.
 * SetUpHelicopterSearch must fill the waypoint list before StartSearching is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class HelicopterSearch : MonoBehaviour
{
    [SerializeField]
    private Transform[] searchingWaypointsList;
    [SerializeField]
    private Transform searchingWaypointsParentTransform;
    [SerializeField]
    private LayerMask layerMask;
    [SerializeField]
    private float secondsToStopSearching;

    //Refrences
    private HelicopterStatesController helicopterStates;
    private NavMeshAgent navMeshAgent;
    private Transform playerTransform;
    private Transform turretPointTransform;
    private RaycastHit hit;

    private float chaseDistance;
    private int waypointsCounter;
    private bool startFlying;
    #region UnityLifeCycle
    // Use this for initialization
    void Start()
    {
        helicopterStates = GetComponent<HelicopterStatesController>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        playerTransform = GetComponent<HelicopterChase>().GetPlayerTransform();
        turretPointTransform = GetComponent<HelicopterAttack>().GetTurretPointTransform();
        // Cached once here, so later changes to the controller's chase distance are not seen by
        // this component.
        chaseDistance = GetComponent<HelicopterStatesController>().GetChasingDistance();
    }

    // Update is called once per frame
    void Update()
    {
        if (startFlying)
        {
            MoveThroughWaypoints();
            PlayerIsInSight();
        }
    }
    #endregion

    #region Searching
    void PlayerIsInSight()
    {
        Vector3 targetDirection = (playerTransform.position - turretPointTransform.position);
        // Rotated from the turret's facing of the previous frame, because LookAt below turns it
        // only afterwards; the ray turns toward the player by at most 10 radians per second.
        Vector3 newDirection = Vector3.RotateTowards(turretPointTransform.forward, targetDirection, 10 * Time.deltaTime, 0.5f);
        turretPointTransform.LookAt(playerTransform.transform.position);
        //Debug ray
        Debug.DrawRay(turretPointTransform.transform.position, newDirection * chaseDistance, Color.magenta);
        // The ray reaches chaseDistance and tests only layers in layerMask, so the first thing it
        // hits decides whether the player counts as seen.
        if (Physics.Raycast(turretPointTransform.transform.position, newDirection, out hit, chaseDistance, layerMask))
        {
           
            Debug.Log(hit.collider.tag);
            if (hit.collider.CompareTag("Player"))
            {
                helicopterStates.FromSearchToChase();
            }
        }
    }
    void MoveThroughWaypoints()
    {
        // The index advances once the agent is within 10 units of the current waypoint and wraps
        // to the first after the last (with four waypoints: 0, 1, 2, 3, 0). At least one waypoint
        // is needed.
        if (!navMeshAgent.pathPending && navMeshAgent.remainingDistance <= 10)
        {
            if (waypointsCounter < searchingWaypointsList.Length - 1)
            {
                waypointsCounter += 1;
            }
            else
            {
                waypointsCounter = 0;
            }
            SetNextWaypoint();
        }
    }
    void SetNextWaypoint()
    {
        navMeshAgent.SetDestination(searchingWaypointsList[waypointsCounter].position);
        navMeshAgent.Resume();
        Debug.Log("Destination: " + navMeshAgent.destination);
    }
    void SetWaypointsAsChildren()
    {
        for (int i = 0; i < searchingWaypointsList.Length; i++)
        {
            // SetParent keeps each waypoint's world position; from then on the waypoints move with
            // the helicopter.
            searchingWaypointsList[i].SetParent(transform);
        }
    }
    void RemoveWaypoints()
    {
        for (int i = 0; i < searchingWaypointsList.Length; i++)
        {
            searchingWaypointsList[i].SetParent(searchingWaypointsParentTransform);
        }
    }
    IEnumerator StopSearchingByTime()
    {
        // secondsToStopSearching is set to 15 by SetUpHelicopterSearch.
        yield return new WaitForSeconds(secondsToStopSearching);
        helicopterStates.FromSearchToFly();
    }
    #endregion

    #region PublicFunctions
    public void StartedToFly()
    {
        SetWaypointsAsChildren();
    }
    public void StartSearching()
    {
        RemoveWaypoints();
        SetNextWaypoint();
        startFlying = true;
        navMeshAgent.Resume();
        // Started by name so that StopSearching can cancel it by the same name before the timeout
        // fires.
        StartCoroutine("StopSearchingByTime");
    }
    public void StopSearching()
    {
        SetWaypointsAsChildren();
        navMeshAgent.Stop();
        startFlying = false;
        StopCoroutine("StopSearchingByTime");
    }
    #endregion

    #region InitialSetup
    public void SetUpHelicopterSearch()
    {
        GameObject auxObjects = GameObject.Find("HelicopterAuxObjects");
        Transform[] auxTransforms = auxObjects.GetComponentsInChildren<Transform>();
        int waypointCounter = 0;
        for (int i = 0; i < auxTransforms.Length; i++)
        {
            // "SearchingWaypointsParent" also contains "SearchingWaypoint", so it is excluded by
            // exact name. The first pass only sizes the array; the second fills it in hierarchy
            // order and stores the parent separately. Inactive children are not returned by
            // GetComponentsInChildren, so they are not counted.
            if (auxTransforms[i].name.Contains("SearchingWaypoint") && auxTransforms[i].name != "SearchingWaypointsParent")
            {
                waypointCounter++;
            }
        }
        searchingWaypointsList = new Transform[waypointCounter];

        int waypointAux = 0;
        for (int i = 0; i < auxTransforms.Length; i++)
        {
            if (auxTransforms[i].name.Contains("SearchingWaypoint"))
            {
                if (auxTransforms[i].name == "SearchingWaypointsParent")
                {
                    searchingWaypointsParentTransform = auxTransforms[i];
                }
                else
                {
                    searchingWaypointsList[waypointAux] = auxTransforms[i];
                    waypointAux++;
                }
            }
        }
        secondsToStopSearching = 15f;
    }
    #endregion
}
