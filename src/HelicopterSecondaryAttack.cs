/*
 * Runs the helicopter's alternative attack: the agent cycles through a ring of movement points
 * while bombs drop from two spawn points at a fixed rate. During the attack the points hang under
 * an auxiliary parent that is moved onto the player every frame, so the pattern follows the
 * player. Outside the attack they are parented to the helicopter. HelicopterStatesController calls
 * StartAttack and StopAttack, and SetUpHelicopterSecondaryAttack must have filled the arrays by
 * name beforehand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class HelicopterSecondaryAttack : MonoBehaviour
{
    [SerializeField]
    private Transform[] eightMovementPoints;
    [SerializeField]
    private Transform auxiliarParentTransform;
    [SerializeField]
    private Transform[] bombInstantiators;
    [SerializeField]
    private float rateToDropBombs;

    //Refrences
    private Transform playerTransform;
    private NavMeshAgent navMeshAgent;
    private BulletPooling bulletPooling;
    private HelicopterSoundManager helicopterSoundManager;



    private int pointsCounter;
    private bool startSecondaryAttack;

    #region InitialSetup
    // Use this for initialization
    void Start()
    {
        helicopterSoundManager = GetComponent<HelicopterSoundManager>();
        playerTransform = GetComponent<HelicopterChase>().GetPlayerTransform();
        bulletPooling = GetComponent<BulletPooling>();
        navMeshAgent = GetComponent<NavMeshAgent>();
    }

    #endregion

    #region UnityLifeCycle
    // Update is called once per frame
    void Update()
    {
        if (startSecondaryAttack)
        {
            MoveThroughPoints();
            SetPointsToPlayer();
        }
    }
    #endregion

    #region SecondaryAttack
    void SetPointsToPlayer()
    {
        // Moving the parent drags every point with it, so the path shifts by however far the
        // player moved.
        auxiliarParentTransform.position = playerTransform.position;
    }
    void MoveThroughPoints()
    {
        // Same cycling as the search patrol, with a tighter 5-unit arrival threshold; at the last
        // point the index returns to 0.
        if (!navMeshAgent.pathPending && navMeshAgent.remainingDistance <= 5)
        {
            if (pointsCounter < eightMovementPoints.Length - 1)
            {
                pointsCounter += 1;
            }
            else
            {
                pointsCounter = 0;
            }
            SetNextWaypoint();
        }
    }
    void SetNextWaypoint()
    {
        navMeshAgent.SetDestination(eightMovementPoints[pointsCounter].position);
    }
    void DropBombs()
    {
        // When GetBomb returns null, that drop is skipped, and the second bomb is fetched
        // independently. bombInstantiators needs at least two entries.
        GameObject bomb = bulletPooling.GetBomb();
        if(bomb != null)
        {
            bomb.transform.position = bombInstantiators[0].position;
            bomb.transform.rotation = bombInstantiators[0].rotation;
            bomb.SetActive(true);
        }
        GameObject bomb2 = bulletPooling.GetBomb();
        if (bomb2 != null)
        {
            bomb2.transform.position = bombInstantiators[1].position;
            bomb2.transform.rotation = bombInstantiators[1].rotation;
            bomb2.SetActive(true);
        }
    }
    void SetPointsAsChildren()
    {
        for (int i = 0; i < eightMovementPoints.Length; i++)
        {
            eightMovementPoints[i].SetParent(transform);
        }
    }
    void RemovePoints()
    {
        // SetParent keeps each point's world position, so placing the parent on the player first
        // means later frames shift the points only by how far the player moves.
        auxiliarParentTransform.position = playerTransform.position;
        for (int i = 0; i < eightMovementPoints.Length; i++)
        {
            eightMovementPoints[i].SetParent(auxiliarParentTransform);
        }
    }
    IEnumerator StartShooting()
    {
        // Loops until StopAttack stops it by name: drop two bombs, play the drop sound, wait
        // rateToDropBombs (3 s after setup), then cut the effect sound before the next drop.
        while (true)
        {
            DropBombs();
            helicopterSoundManager.PlayDroppingBombSound();
            yield return new WaitForSeconds(rateToDropBombs);
            helicopterSoundManager.StopFxSound();
        }

    }
    #endregion

    #region SetUp
    public void StartedToFly()
    {
        SetPointsAsChildren();
    }
    public void StartAttack()
    {
        RemovePoints();
        SetNextWaypoint();
        startSecondaryAttack = true;
        navMeshAgent.Resume();
        // Uses the string form so that StopAttack can stop it by name.
        StartCoroutine("StartShooting");
    }
    public void StopAttack()
    {
        startSecondaryAttack = false;
        navMeshAgent.Stop();
        // The points are re-parented to the helicopter after the agent stops, so they travel with
        // it until the next StartAttack.
        SetPointsAsChildren();
        StopCoroutine("StartShooting");
    }
    public void SetUpHelicopterSecondaryAttack()
    {
        //Set Up Points
        GameObject auxObjects = GameObject.Find("HelicopterAuxObjects");
        Transform[] auxTransforms = auxObjects.GetComponentsInChildren<Transform>();
        int waypointCounter = 0;
        int totalWaypoints = 0;
        for (int i = 0; i < auxTransforms.Length; i++)
        {
            // Counts first to size the array, then fills it in hierarchy order;
            // GetComponentsInChildren skips inactive children.
            if (auxTransforms[i].name.Contains("EightAttackPoint"))
            {
                totalWaypoints += 1;
            }
        }
        eightMovementPoints = new Transform[totalWaypoints];

        for (int i = 0; i < auxTransforms.Length; i++)
        {
            if (auxTransforms[i].name.Contains("EightAttackPoint"))
            {
                eightMovementPoints[waypointCounter] = auxTransforms[i];
                waypointCounter++;
            }
        }

        //Set Up auxiliar parent
        auxiliarParentTransform = GameObject.Find("AuxiliarParentObject").transform;

        //Get Bombs Points
        Transform[] childrenTransforms = GetComponentsInChildren<Transform>();
        int bombCounter = 0;
        int bombChildrenCounter = 0;
        // Searches the helicopter's own hierarchy, reusing waypointCounter as the fill index after
        // it is reset to 0.
        for (int i = 0; i < childrenTransforms.Length; i++)
        {
            if (childrenTransforms[i].name.Contains("BombInstantiator"))
            {
                bombChildrenCounter++;
            }
        }
        bombInstantiators = new Transform[bombChildrenCounter];
        waypointCounter = 0;
        for (int i = 0; i < childrenTransforms.Length; i++)
        {
            if (childrenTransforms[i].name.Contains("BombInstantiator"))
            {
                bombInstantiators[waypointCounter] = childrenTransforms[i];
                waypointCounter++;
            }
        }
        rateToDropBombs = 3f;
    }
    #endregion
}
