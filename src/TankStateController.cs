using UnityEngine;
using UnityEngine.AI;

public class TankStateController : MonoBehaviour
{
    //Store the different posible states the AI can have.
    public enum AIStates
    {
        _Initialized,   //Init
        _Idle,          //Patrol
        _Attacking,     //Chase
        _Firing,        //Attack
        _Searching,     //Search
        _Damaged,       //Oucth!
        _Death          //How did you do this?
    }

    //AI state
    public AIStates myAIState;

    //Accesing the player GameObject.
    public GameObject player;
    
    //Access Scripts to get ranges
    AttackController _attackController;

    //Access Scipt of DamageSystem to get Health
    TankDamaged _tankDamaged;

    //Access the NavMesh
    public NavMeshAgent _agent;
    

    //Initialize State
    float fireRange;
    float attackRange;
    float health;

    //Check if the tank is Searching
    public bool isSearching;

    private void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        //Initialize the AI State
        myAIState = AIStates._Initialized;

        //Get the reference of the ranges
        _attackController = GetComponent<AttackController>();

        //Get the reference of tank Health
        _tankDamaged = GetComponent<TankDamaged>();

        //Get reference of NavMesh Agent.
        _agent = GetComponent<NavMeshAgent>();

        //Get the reference of the FireRange
        fireRange = _attackController.GetFireRange();
        
        //Get the reference of the AttackRange
        attackRange = _attackController.GetAttackRange();

        //Get the reference of the health
        health = _tankDamaged.GetHealth();
    }

    // Update is called once per frame
    void Update()
    {        
        AIInputs();
    }

    //Decision making for AI tank State this will get complicated if we use different kind of tanks.
    public void AIInputs()
    {
        //This restarts the reference if is destroyed
        if (null == player)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        //Compare states between FireRange and AttackRange of the AI and the player
        float distToPlayer = Vector3.Distance(player.transform.position, transform.position);

        //Update ranges
        fireRange = _attackController.GetFireRange();
        attackRange = _attackController.GetAttackRange();

        //If player is between FireRange and AttackRange we should chase him
        if (distToPlayer > fireRange && distToPlayer < attackRange && !isSearching)
        {
            myAIState = AIStates._Attacking;
            _agent.stoppingDistance = 45.0f;
        }
        //If player enters FireRange we should fire at our target.
        else if (distToPlayer < fireRange && !isSearching)
        {
            myAIState = AIStates._Firing;
            _agent.stoppingDistance = 45.0f;
        }
        //Otherwise we go back to patrol
        else if(!_attackController.isPlayerLost && !isSearching)
        {
            myAIState = AIStates._Idle;
            _agent.stoppingDistance = 0.0f;
        }

        //Check our health and react to it
        if(health <= 0.0f)
        {
            myAIState = AIStates._Death;
            _agent.Stop();
            _tankDamaged.TankDisabled();
        }
    }

    //Called by TankDamaged to update the health.
    public void CheckHealth(float hp)
    {
        health = hp;
    }
}
