using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingObjectStatesController : MonoBehaviour {

    private enum ControllerStates { FLIGHT, CHASE, ATTACK, SEARCH, EXPLODE } //Control states

    [SerializeField]
    private CubePickupManager cubeManager;

    [Tooltip("The normal amount of cubes is multiplied by this number")]
    [SerializeField]
    private int numberOfCubes; //For adding the amount of cubes for the game (in this case x10)

    [Tooltip("Seconds to wait for starting chasing the player again after the attack state")]
    [SerializeField]
    private float secondsToWaitForChase;

    [Tooltip("Seconds to wait for starting searching the player once it was lost")]
    [SerializeField]
    private float secondsToWaitForSearching;

    [Tooltip("Seconds to wait for stoping the searching mode and start flying normally again")]
    [SerializeField]
    private float secondsToStopSearching;

    [Tooltip("Seconds to wait for changing between attack types")]
    [SerializeField]
    private float secondsToChangeAttack;

    private float listenerRange;
    private float attackRange;
    private float rangeToSearch;
    private int attackType;

    private bool startStates; //Bool for verifying if the states should be started

    private bool waitToSearch = true; //Controls the timer for searching mode
    private bool fromAttackToChase; //Bool that control wheter the heli should wait to chase again
    private bool waitToChaseAgain; //Bool for verifying the coroutine
    private bool isSearching; //Bool for verifying if it is searching the player or not
    private bool startFlightState = true;
    private bool startSearchState;
    private bool startAttackState;
    private bool startChaseState;
    private bool attackChanged;
    
    public bool canShoot = true; //Timer between each bullet been shoot

    public bool isShooting;

    private Transform player;
    private FlyingObjectAttack flyingObjectAttack; //Reference for getting the helicopter attack script
    private FlyingMovementController flyingMovementController; //Reference for getting the movement controller script
    private FlyingObjectDamaged flyingObjectDamaged; //Reference for getting the damage script
    private RaycastHit hit;

    [Tooltip("The current state that the helicopter is")]
    [SerializeField]
    private ControllerStates controllerStates;

    private void Start() {
        flyingMovementController = GetComponent<FlyingMovementController>();
        player = flyingMovementController.GetPlayer();

        flyingObjectAttack = GetComponent<FlyingObjectAttack>();
        listenerRange = flyingObjectAttack.GetListenerRange();
        attackRange = flyingObjectAttack.GetAttackRange();
        rangeToSearch = flyingObjectAttack.GetRangeToSearch();

        flyingObjectDamaged = GetComponent<FlyingObjectDamaged>();
    }

    private void Update() {
        //Verify if the states should be started
        if (startStates) {
            AIStates();
            Controller();
        }
    }

    /// <summary>
    /// Controls the AI states
    /// </summary>
    private void AIStates() {

        //Get the distance and the player and the vehicle
        float distance = Vector3.Distance(transform.position, player.position);

        //Get the distance on the horizontal plane only
        Vector3 vehicleFlatPosition = new Vector3(transform.position.x, 0f, transform.position.z);
        Vector3 playerFlatPosition = new Vector3(player.position.x, 0f, player.position.z);
        float horizontalDistance = Vector3.Distance(vehicleFlatPosition, playerFlatPosition);

        //Control the state regarding distances when not aiming
        if (distance <= listenerRange && distance > attackRange && attackType == 0) { //For chasing the player
            if (isSearching) { //If it is searching the player, don't include the flight state
                return;
            }
            else { 
                if (fromAttackToChase && waitToChaseAgain) { //Condition for returning to flight state again after shooting
                    StartCoroutine("WaitToChase");
                }
                else {
                    if (flyingObjectAttack.IsInSight(player.position)) {
                        controllerStates = ControllerStates.CHASE;
                    }
                    else {
                        controllerStates = ControllerStates.FLIGHT;
                    }
                }
            }
        }
        else if (distance <= attackRange && horizontalDistance > rangeToSearch && attackType == 0) { //For aiming the player
            if (flyingObjectAttack.AimToPlayer(player.position)) {
                controllerStates = ControllerStates.ATTACK;
            }
            else {
                if (waitToSearch) {
                    waitToSearch = false;
                    StartCoroutine("WaitToSearch");
                }
            }
        }
        else if (horizontalDistance <= rangeToSearch && attackType == 0) { //The player is below the vehicle
            if (waitToSearch) {
                waitToSearch = false;
                controllerStates = ControllerStates.FLIGHT;
            }
        }
        else if (attackType == 0) {
            controllerStates = ControllerStates.FLIGHT;
        }
    }

    /// <summary>
    /// Controls the states for the final state machine
    /// </summary>
    private void Controller() {
        switch (controllerStates) {
            case ControllerStates.FLIGHT:
                /* Flight state */ 
                startSearchState = true;
                startAttackState = true;
                startChaseState = true;
                isShooting = false; //Stop shooting the player
                if (startFlightState) {
                    StopCoroutine("StopAttacking");
                    startFlightState = false;
                    StopCoroutine("WaitToChangeAttack");
                    flyingMovementController.StartFlightState();
                }
                break;

            case ControllerStates.CHASE:
                /* Chase state */
                startFlightState = true;
                startSearchState = true;
                startAttackState = true;
                isShooting = false; //Stop shooting the player
                if (startChaseState) {
                    StopCoroutine("StopAttacking");
                    startChaseState = false;
                    StopCoroutine("WaitToChangeAttack");
                    flyingMovementController.StartChaseState();
                }
                break;

            case ControllerStates.ATTACK:
                /* Attack state */
                startFlightState = true;
                startSearchState = true;
                startChaseState = true;
                if (startAttackState) {
                    /*******************************************************/
                    //Stop the timer for the searching part
                    StopCoroutine("WaitToSearch");

                    //Stops the searching part and return the waypoints to its original position 
                    StopCoroutine("StopSearching");
                    ReturnWaypointsToParent();
                    /********************************************************/

                    fromAttackToChase = waitToChaseAgain = true; //Start the attack state and wait
                    waitToSearch = true;
                    startAttackState = false;

                    this.AttackController(); //Controls the current attack state
                    attackType = 0;
                    flyingMovementController.StartAttackState(attackType);
                }

                if (canShoot) { //Control each of the bullet rates
                    canShoot = false;
                    StartCoroutine("StartShooting");
                }

                if (attackChanged) {
                    attackChanged = false;
                    waitToSearch = true;
                    flyingMovementController.StartAttackState(attackType);
                }
                break;

            case ControllerStates.SEARCH:
                /* Search state */
                startFlightState = true;
                startAttackState = true;
                startChaseState = true;
                isShooting = false; //Stop shooting the player
                if (startSearchState) {
                    StopCoroutine("StopAttacking");
                    startSearchState = false;
                    StopCoroutine("WaitToChangeAttack");
                    attackType = 0;
                    flyingMovementController.StartSearchState();
                }
                break;

            case ControllerStates.EXPLODE:
                /* Death state */
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Controls the attack state
    /// </summary>
    private void AttackController() {
        //Select a random type of attack
        attackType = Random.Range(0, 2);

        //Start the coroutine for changing between attacks
        StartCoroutine("WaitToChangeAttack");
    }

    /// <summary>
    /// Function for destroying the vehicle
    /// </summary>
    private void DestroyVehicle() {
        //Stop the states and the helicopter behaviour
        startStates = false;
        flyingMovementController.StopEverything();

        Material vehicleMaterial = flyingObjectDamaged.GetVehicleMaterial(); //Get original material from the helicopter for the blocks
        for (int i = 0; i < numberOfCubes; i++) { //Create the amount of blocks after exploding
            cubeManager.SpawnBlocks(transform.position, vehicleMaterial);
        }

        Destroy(gameObject); //Destroy the original vehicle
    }

    #region COROUTINES

    public void SetStartState(bool state) {
        startStates = state;
    }

    IEnumerator WaitToChase() {
        yield return new WaitForSeconds(secondsToWaitForChase);
        fromAttackToChase = waitToChaseAgain = false;
    }

    IEnumerator WaitToSearch() {
        flyingMovementController.SetParentToSearchingWaypoints(); //Turn on the waypoints at the last position of the player
        yield return new WaitForSeconds(secondsToWaitForSearching); 
        isSearching = true;
        controllerStates = ControllerStates.SEARCH; //Start the searching state
        isShooting = false; //Stop aiming
        canShoot = true; //Stop the shooting states

        //Stop the shooting coroutine
        StopCoroutine("StartShooting");

        //Wait for a certain amount and stop searching and flying again normally
        StartCoroutine("StopSearching");
    }

    IEnumerator WaitToChangeAttack() { //Change between attack types
        while (true) {
            yield return new WaitForSeconds(secondsToChangeAttack); //Changes the attack while aiming the player
            attackChanged = true;
            if (attackType == 0) {
                attackType = 1;
            }
            else if (attackType == 1) {
                //Start the shooting process again (for starting the normal attack with a certain delay)
                canShoot = true;
                attackType = 0;
            }
        }
    }

    IEnumerator StopSearching() {
        yield return new WaitForSeconds(secondsToStopSearching);

        isSearching = false;
        ReturnWaypointsToParent();
    }

    IEnumerator StartShooting() {
        int counter = 0;

        if (attackType == 0) { //Normal attack
            while (counter < flyingObjectAttack.GetNumberOfBulletsPerFire()) {
                flyingObjectAttack.Shoot(player.position); //Start instantiating bullets each certain time (semi-automatic sequence)
                yield return new WaitForSeconds(flyingObjectAttack.GetBulletRate());
                counter++;
            }
            yield return new WaitForSeconds(flyingObjectAttack.GetFireRate());
            canShoot = true;
        }
        else if (attackType == 1) { //OTHER ATTACK
            while (counter < flyingObjectAttack.GetNumberOfBulletsPerFireEight()) {
                flyingObjectAttack.ShootForward(); //Start instantiating bullets each certain time (semi-automatic sequence)
                yield return new WaitForSeconds(flyingObjectAttack.GetBulletRateForEight());
                counter++;
            }
            yield return new WaitForSeconds(flyingObjectAttack.GetFireRateForEight());
            flyingMovementController.SetCanShoot(true);
        }
    }

    #endregion

    private void ReturnWaypointsToParent() {
        flyingMovementController.SetSearchingWaypointsToOriginalParent();
    }
}
