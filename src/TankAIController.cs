/*
 * Each frame, runs the actions for the state that TankStateController has chosen, passing the work
 * to TankIdle, AttackController and TankMovement on the same object. Start caches those components
 * and starts the looping engine sound from audioFX[0]. This needs at least one clip, an
 * AudioSource and a first child with a MeshRenderer. On death the tank spawns cube blocks, then
 * disables this component so Update stops.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TankAIController : MonoBehaviour
{
	[HideInInspector] public TankStateController _tankStateController;
	[HideInInspector] public TankIdle _tankIdle;
	[HideInInspector] public AttackController _attackController;
	[HideInInspector] public TankMovement _tankMovement;

	private GameObject player;

	public AudioClip[] audioFX;
	public AudioSource idleSound;
	public CubePickupManager CubeManager;

	private MeshRenderer meshRenderer;

    // Start is called before the first frame update
    void Start()
    {
		_tankStateController = GetComponent<TankStateController>();
		_tankIdle = GetComponent<TankIdle>();
		_attackController = GetComponent<AttackController>();
		_tankMovement = GetComponent<TankMovement>();

		idleSound = GetComponent<AudioSource>();
		idleSound.clip = audioFX[0];
		idleSound.loop = true; 
		idleSound.Play();
		// player is copied from the state controller at start, and ActionsController looks it up
		// by tag again whenever it is null.
		player = _tankStateController.player;

		meshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
		ActionsController();        
    }

	public void ActionsController()
	{
		//This restarts the reference if is destroyed
		if (null == player)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}

		switch (_tankStateController.myAIState)
		{
			// _Initialized lasts one frame here before switching to _Idle.
			case (TankStateController.AIStates._Initialized):
				_tankStateController.myAIState = TankStateController.AIStates._Idle;
				break;
			case (TankStateController.AIStates._Idle):
				_tankIdle.IsAIIdle();
				_attackController.StopTurretSound();
				_attackController.SetLostFalse();
				break;
			case (TankStateController.AIStates._Attacking):
				_attackController.IsAiming(player);
				_tankMovement.IsMoving(player);
				_attackController.SetLostFalse();
				break;
			case (TankStateController.AIStates._Firing):
				_attackController.IsAiming(player);
				_attackController.FireProjectile(player);
				// Firing switches back to audioFX[0], because TankMovement.IsMoving sets the clip
				// to audioFX[3] while driving.
				SetNotMovingSound();
				break;
			case (TankStateController.AIStates._Searching):
				_tankIdle.IsAISearching();
				_tankStateController._agent.stoppingDistance = 0.0f;
				break;
			case (TankStateController.AIStates._Damaged):
				//Just for UI
				break;
			case (TankStateController.AIStates._Death):
				// Blocks spawn one unit above the tank using the body's material. Disabling this
				// component right after keeps the blocks from spawning again on later frames.
				CubeManager.SpawnBlocks(transform.position + Vector3.up * 1.0f, meshRenderer.material);
				enabled = false;
				break;
			default:
				break;
		}

	}

	/// <summary>
	/// Reassigns the clip or calls Play only when needed, so calling it every frame does not
	/// restart the sound.
	/// </summary>
	private void SetNotMovingSound()
	{
		if (idleSound.clip != audioFX[0])
		{
			idleSound.clip = audioFX[0];
		}

		if (!idleSound.isPlaying)
		{
			idleSound.Play();
		}
	}
}
