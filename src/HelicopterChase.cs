using UnityEngine;
using UnityEngine.AI;

public class HelicopterChase : MonoBehaviour
{
    [SerializeField]
    private Transform playerTransform;

    [SerializeField]
    private LayerMask layerMask;

    //Access to the helicopter states controller
    private HelicopterStatesController helicopterStates;

    private Transform turretPointTransform;
    private NavMeshAgent navMeshAgent;
    private RaycastHit hit;

    private float chaseDistance;
    private bool startChasing;

    private void Start()
    {
        helicopterStates = GetComponent<HelicopterStatesController>();
        turretPointTransform = GetComponent<HelicopterAttack>().GetTurretPointTransform();
        chaseDistance = helicopterStates.GetChasingDistance();
        navMeshAgent = GetComponent<NavMeshAgent>();
    }

    private void Update()
    {
        if (startChasing)
        {
            PlayerIsInSight();

            ChasePlayer();
        }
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
        Debug.DrawRay(turretPointTransform.transform.position, newVec * chaseDistance, Color.magenta);

        //Checks if the player is in the raycast
        if (Physics.Raycast(turretPointTransform.transform.position, newVec, out hit, chaseDistance, layerMask))
        {
            if (!hit.collider.CompareTag("Player"))
            {
                helicopterStates.FromChaseToFly();
            }
        }
    }

    private void ChasePlayer()
    {
        //Start following the playerTransform
        navMeshAgent.SetDestination(playerTransform.position);
    }

    //This method is called when the state changes to Chase
    public void StartChasing()
    {
        //Start following the playerTransform
        navMeshAgent.SetDestination(playerTransform.position);

        navMeshAgent.Resume();

        startChasing = true;
    }

    //This method is called when the state changes to Fly
    public void StopChasing()
    {
        startChasing = false;
        navMeshAgent.Stop();
    }

    #region Getters

    public Transform GetPlayerTransform()
    {
        return playerTransform;
    }

    #endregion Getters

    #region SetUp

    public void SetUpHelicopterchase()
    {
        playerTransform = GameObject.Find("FPS Player").transform;
    }

    #endregion SetUp
}
