/*
 * Picks the helicopter's behaviour each frame from its distance to the player and switches the
 * sibling movement, chase, attack, secondary-attack and search components on and off to match.
 * StatesController chooses a state, and StatesMachine runs that state's entry calls once per
 * change, guarded by the to* flags. Searching and the secondary attack lock the state against the
 * distance checks. Other components leave those states through the public setters, and timed
 * coroutines alternate attack types and briefly blind the helicopter after a search.
 * InitializeObjects and then SetupHelicopter prepare the components and the fixed distances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HelicopterStatesController : MonoBehaviour
{//Will be in control of the helicopter behaviour depending on the distance to the player.
    enum States { FLYING, CHASING, ATTACKING, SEARCHING}
    [SerializeField]
    private States currentState;
    [SerializeField]
    private float chaseDistance;
    [SerializeField]
    private float attackDistance;
    [SerializeField]
    private float secondsToStopLooking;
    [SerializeField]
    private float secondsToChangeAttackType;

    public HelicopterMovement HelicopterMovementI => helicopterMovement;
    [SerializeField]
    private HelicopterMovement helicopterMovement;

    public HelicopterChase HelicopterChaseI => helicopterChase;
    [SerializeField]
    private HelicopterChase helicopterChase;

    public HelicopterAttack HelicopterAttackI => helicopterAttack;
    [SerializeField]
    private HelicopterAttack helicopterAttack;

    public HelicopterSecondaryAttack HelicopterSecondaryAttackI => helicopterSecondaryAttack;
    [SerializeField]
    private HelicopterSecondaryAttack helicopterSecondaryAttack;

    public HelicopterSearch HelicopterSearchI => helicopterSearch;
    [SerializeField]
    private HelicopterSearch helicopterSearch;

    public HelicopterAnimations HelicopterAnimationsI => helicopterAnimations;
    [SerializeField]
    private HelicopterAnimations helicopterAnimations;
    public HelicopterDamage HelicopterDamageI => helicopterDamage;
    [SerializeField]
    private HelicopterDamage helicopterDamage;

    /// <summary>
    /// Each flag being true means that state's entry block has yet to run; entering a state clears
    /// its own flag and sets the other three. toFly starts false, so the first FLYING frame makes
    /// no calls.
    /// </summary>
    private bool toFly = false;
    private bool toChase = true;
    private bool toAttack = true;
    private bool toSearch = true;
    private bool secondaryAttackActivated;

    private Transform playerTransform;

    /// <summary>
    /// 0 selects the primary attack and 1 the secondary one.
    /// </summary>
    private int attackType = 0;
    #region UnityLifeCycle
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, chaseDistance);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackDistance);
    }
    void Start()
    {
        playerTransform = helicopterChase.GetPlayerTransform();
    }

    // Update is called once per frame
    void Update()
    {
        StatesController();
        StatesMachine();
    }

    #endregion
    void StatesController()
    {
        //Use squared distances for less CPU power comsumption
        float distancePlayer = (playerTransform.position - transform.position).sqrMagnitude;
        // While SEARCHING or during a secondary attack the state is left as is, so it changes only
        // through the setters or through an ATTACKING re-entry that clears
        // secondaryAttackActivated.
        if (currentState == States.SEARCHING || secondaryAttackActivated)
        {
            return;
        }
        else
        {
            // Distances are compared as squares. With the setup values 60 and 40, a player 50
            // units away gives 2500, which is inside 3600 but above 1600, so CHASING; at 30 units
            // the state is ATTACKING, and at 70 it is FLYING.
            if (distancePlayer <= chaseDistance * chaseDistance && distancePlayer > attackDistance * attackDistance)
            {
                currentState = States.CHASING;
            }
            else if (distancePlayer <= attackDistance * attackDistance)
            {
                currentState = States.ATTACKING;
            }
            else
            {
                currentState = States.FLYING;
            }
        }
    }

    void StatesMachine()
    {
        switch (currentState)
        {
            case States.FLYING:
                if(toFly == true)
                {
                    toFly = false;
                    toChase = true;
                    toAttack = true;
                    toSearch = true;
                    helicopterChase.StopChasing();
                    helicopterAttack.StopAttackingMode();
                    helicopterSearch.StopSearching();
                    StopSecondaryAttack();
                    StopCoroutine("AttackingManager");
                    helicopterMovement.ContinueFlying();
                }              
                break;
            case States.CHASING:
                if(toChase == true)
                {
                    toChase = false;
                    toFly = true;
                    toAttack = true;
                    toSearch = true;
                    helicopterMovement.StopFlying();
                    helicopterAttack.StopAttackingMode();
                    helicopterSearch.StopSearching();
                    StopSecondaryAttack();
                    StopCoroutine("AttackingManager");
                    helicopterChase.StartChasing();
                }               
                break;
            case States.ATTACKING:
                if(toAttack == true)
                {
                    toAttack = false;
                    toFly = true;
                    toChase = true;
                    toSearch = true;
                    helicopterMovement.StopFlying();
                    helicopterChase.StopChasing();
                    helicopterSearch.StopSearching();
                    // Stopping before starting keeps a single timer and restarts the
                    // secondsToChangeAttackType countdown.
                    StopCoroutine("AttackingManager");
                    StartCoroutine("AttackingManager");
                    // On the first entry attackType is 0, so the primary attack starts. After 10 s
                    // AttackingManager flips it to 1 and re-arms toAttack, so the next frame
                    // re-enters with the secondary attack, which then holds the state until the
                    // next flip.
                    if(attackType == 0)
                    {
                        helicopterSecondaryAttack.StopAttack();
                        secondaryAttackActivated = false;
                        helicopterAttack.StartAttackingMode();
                    }
                    else
                    {
                        helicopterAttack.StopAttackingMode();
                        secondaryAttackActivated = true;
                        helicopterSecondaryAttack.StartAttack();
                    }
                }
                break;
            case States.SEARCHING:
                if (toSearch == true)
                {
                    toSearch = false;
                    toFly = true;
                    toChase = true;
                    toAttack = true;
                    helicopterMovement.StopFlying();
                    helicopterChase.StopChasing();
                    helicopterAttack.StopAttackingMode();
                    StopSecondaryAttack();
                    StopCoroutine("AttackingManager");
                    helicopterSearch.StartSearching();
                }
                    
                break;            
            default:
                break;
        }
    }

    IEnumerator AttackingManager()
    {
        yield return new WaitForSeconds(secondsToChangeAttackType);
        if(attackType == 0)
        {
            attackType = 1;
        }
        else
        {
            attackType = 0;
        }
        // Re-arming toAttack matters only while the state is still ATTACKING; every other entry
        // sets it to true anyway.
        toAttack = true;
    }
    IEnumerator StopCheckingForPlayer()
    {
        //Stop looking for player for a few seconds
        float auxChaseDistance = chaseDistance;
        float auxAttackDistance = attackDistance;
        // With both distances at zero, StatesController returns FLYING for any non-zero distance.
        // The helicopter therefore ignores the player for secondsToStopLooking (12 s after setup)
        // before the saved values return.
        chaseDistance = 0f;
        attackDistance = 0f;
        yield return new WaitForSeconds(secondsToStopLooking);
        chaseDistance = auxChaseDistance;
        attackDistance = auxAttackDistance;
    }
    #region Getters
    /// <summary>
    /// Returns the live value, which reads 0 while StopCheckingForPlayer runs.
    /// </summary>
    public float GetChasingDistance()
    {
        return chaseDistance;
    }
    public float GetAttackDistance()
    {
        return attackDistance;
    }
    #endregion
    #region Setters
    public void FromAttackToSearch()
    {
        // SEARCHING is not overwritten by the distance checks, so searching continues until
        // HelicopterSearch calls FromSearchToChase or FromSearchToFly.
        currentState = States.SEARCHING;
    }
    /// <summary>
    /// Only sets the state. The next StatesController pass replaces it from distance, so CHASING
    /// holds only while the player is inside the chase band.
    /// </summary>
    public void FromSearchToChase()
    {
        currentState = States.CHASING;
    }
    public void FromSearchToFly()
    {
        currentState = States.FLYING;
        StartCoroutine("StopCheckingForPlayer");
    }
    /// <summary>
    /// Likewise overwritten by the next distance check unless the player is beyond chaseDistance.
    /// </summary>
    public void FromChaseToFly()
    {
        currentState = States.FLYING;
    }
    public void StopSecondaryAttack()
    {
        helicopterSecondaryAttack.StopAttack();
        secondaryAttackActivated = false;
        // Resetting attackType makes the next ATTACKING entry begin with the primary attack.
        attackType = 0;
    }
    #endregion
    #region InitialSetUp
    /// <summary>
    /// Must run before SetupHelicopter, which calls into every reference filled here.
    /// </summary>
    public void InitializeObjects()
    {
        //Initialize all the helicopter objets
        helicopterMovement = GetComponent<HelicopterMovement>();
        helicopterChase = GetComponent<HelicopterChase>();
        helicopterAttack = GetComponent<HelicopterAttack>();
        helicopterSecondaryAttack = GetComponent<HelicopterSecondaryAttack>();
        helicopterAnimations = GetComponent<HelicopterAnimations>();
        helicopterSearch = GetComponent<HelicopterSearch>();
        helicopterDamage = GetComponent<HelicopterDamage>();
    }

    public void SetupHelicopter()
    {
        //SetValues
        chaseDistance = 60f;
        attackDistance = 40f;
        secondsToStopLooking = 12f;
        secondsToChangeAttackType = 10f;
        // Setup the helicopter
        helicopterMovement.SetupHelicopterMovement();
        helicopterChase.SetUpHelicopterchase();
        helicopterAttack.SetUpHelicopterAttack();
        helicopterSecondaryAttack.SetUpHelicopterSecondaryAttack();
        helicopterSearch.SetUpHelicopterSearch();
        helicopterAnimations.SetUpHelicopterAnimations();
        helicopterDamage.SetUpHelicopterDamage();
    }
    #endregion
}
