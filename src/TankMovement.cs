using UnityEngine;
using UnityEngine.AI;

public class TankMovement : MonoBehaviour
{
    //Tank Nav Mesh Agent
    private NavMeshAgent navMAgent;
	
    private GameObject player;
    private GameObject destiny;

    [Header("Tank Movement Settings.")]
    //Set the Speed of the tank
    [SerializeField]
    private float tankMovementSpeed = 10.0f;

    //Set Rotation speed of the tank
    [SerializeField]
    private float tankRotationSpeed = 50.0f;

    //Set Rotation speed of the tank
    [SerializeField]
	private float tankRotationSpeed2 = 1.0f;

    //Check if is Rotating to Player
    private bool isRotating;
    public bool isChasing;

	private TankAIController _tankAIController;
	private TankStateController _tankStateController;

    // Start is called before the first frame update
    void Start()
    {
        navMAgent = GetComponent<NavMeshAgent>();
        navMAgent.speed = tankMovementSpeed;
        navMAgent.angularSpeed = tankRotationSpeed;
        _tankAIController = GetComponent<TankAIController>();
        _tankStateController = GetComponent<TankStateController>();
        player = _tankStateController.player;
    }

    // Update is called once per frame
    void Update()
    {
        if(isRotating)
        {
            IsRotatingForwardToPlayer(destiny);
        }
    }

    //Tanks moving method
    public void IsMoving(GameObject destiny)
    {
        this.destiny = destiny;

        // Get a vector from the fwd directino of the tank to the target
        Vector3 targetDirection = transform.position - destiny.GetComponent<Transform>().position;

        // Get the angle between local_fwd and targetDirection:
        float angle = Vector3.Angle(transform.forward, targetDirection);

        checkAngle(angle, destiny);

		if (_tankAIController.idleSound.clip != _tankAIController.audioFX[3])
		{
			_tankAIController.idleSound.clip = _tankAIController.audioFX[3];
		}

		if (!_tankAIController.idleSound.isPlaying)
		{
			_tankAIController.idleSound.Play();
		}
	}

    private void checkAngle(float angle, GameObject destiny)
    {
        if(Mathf.Abs(angle) > 150.0f)
        {
            isRotating = false;
            navMAgent.destination = destiny.transform.position;
            navMAgent.Resume();
        }
        else
        {
            navMAgent.Stop();
            isRotating = true;
        }
    }

    //Method to Rotate Tank to Aim at Player improving the coltrol of the AI behaviours
    public void IsRotatingForwardToPlayer(GameObject player)
    {
        Vector3 direction = player.transform.position - transform.position;

        direction.y = 0.0f;

        Vector3 newDir = Vector3.RotateTowards(transform.forward, direction, tankRotationSpeed2 * Time.deltaTime, 0.5f);

        transform.rotation = Quaternion.LookRotation(newDir);
    }

    public void setChasing(bool isChasingTo)
    {
        isChasing = isChasingTo;
    }

    public void GoToLastKnownPosition()
    {
        destiny = GetComponent<AttackController>().GhostObject2.gameObject;
        IsMoving(destiny);
    }
}
