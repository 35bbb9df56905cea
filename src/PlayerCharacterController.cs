using UnityEngine;

public class PlayerCharacterController : BaseCharacterController
{
	public float speedMultiplier = 5f;
	public float decelerationSpeed = 5f;
	public float turnRate = 720f;
	public float timeTillRestless = 5f;  //timer for restless state switching
	public float fieldOfView = 90f;
	public float sightRange = 5f;
	
	private AttackLimb[] attackLimbs = new AttackLimb[4];
	private Vector3 Velocity;
	private Vector3 rawVelocity;
	private float speed;
	private float rawSpeed;
	private int stopFrameCount;
	private AttackLimb currentAttackLimb;
	
	protected override void Start()
	{
		base.Start();

		foreach (AttackLimb limb in GetComponentsInChildren<AttackLimb>())
		{
			attackLimbs[(int)limb.Type] = limb;
			limb.Enable(false);
		}
		
		//idle state
		EnterState[BaseCharacterController.idleStateHash] = (AnimatorStateInfo oldState) =>
		{
			//reset time spent in idle
			timeSpentInIdle = 0f;
		};
		
		//idle update
		UpdateState[BaseCharacterController.idleStateHash] = (float deltaTime) => 		
		{
			//idle timer and restless activation
			timeSpentInIdle += deltaTime;
			
			if (timeSpentInIdle >= timeTillRestless)
				//entering restless state
				animController.SetBool("IsRestless", true);
			
			UpdateOrientation();
			UpdateAttack();
		};
		
		//idle state leave
		LeaveState[BaseCharacterController.idleStateHash] = (AnimatorStateInfo newState) => 		
		{
			animController.SetBool("Stop", false);
		};
		
		//restless state update
		UpdateState[BaseCharacterController.restlessStateHash] = (float deltaTime) => 		
		{
			UpdateOrientation();
			UpdateAttack();
		};
		
		//restless state leave
		LeaveState[BaseCharacterController.restlessStateHash] = (AnimatorStateInfo newState) => 		
		{
			//exiting restless state
			animController.SetBool("IsRestless", false);
		};
		
		//locomotion state update
		UpdateState[BaseCharacterController.locoStateHash] = (float deltaTime) => 
		{
			UpdateOrientation();
			UpdateAttack();
			
			if (rawSpeed < 0.01f)
			{
				stopFrameCount++;
				if (stopFrameCount == 0)
				{
					animController.SetFloat("StopSpeed", speed);
				}
				else if (stopFrameCount == 10)
				{
					animController.SetBool("Stop", true);
					stopFrameCount = 0;
				}
				else
				{
					animController.SetFloat("StopSpeed", animController.GetFloat("StopSpeed"));
				}

			}
			else
			{
				stopFrameCount = 0;
			}
			
			if (animController.GetBool("ChangeDir") == false && rawSpeed < 0.01f)
				animController.SetFloat("StopSpeed", speed);
		};
		
		//stop state update
		UpdateState[BaseCharacterController.stopStateHash] = (float deltaTime) => 
		{
			UpdateOrientation();
		};
		
		//stop state leave
		LeaveState[BaseCharacterController.stopStateHash] = (AnimatorStateInfo newState) => 
		{
			animController.SetBool("Stop", false);
		};
		
		//punch state leave
		LeaveState[BaseCharacterController.punchStateHash] = (AnimatorStateInfo newState) => 
		{
			animController.SetBool("Punch", false);
			
			currentAttackLimb.Enable(false);
			currentAttackLimb = null;
		};
		
		//kick state leave
		LeaveState[BaseCharacterController.kickStateHash] = (AnimatorStateInfo newState) => 
		{
			animController.SetBool("Kick", false);
			
			currentAttackLimb.Enable(false);
			currentAttackLimb = null;
		};
		
		//change dir idle state enter
		EnterState[BaseCharacterController.changeDirIdleStateHash] = (AnimatorStateInfo oldState) => 
		{
			//switch off change bool to let the animator to transit to another state
			animController.SetBool("ChangeDir", false);
		};
		
		//change dir run state enter
		EnterState[BaseCharacterController.changeDirRunStateHash] = (AnimatorStateInfo oldState) => 
		{
			//switch off change bool to let the animator to transit to another state
			animController.SetBool("ChangeDir", false);
		};
	}
	
	private void Update()
	{
	}
	
	protected override void FixedUpdate()
	{
		//read raw input
		rawVelocity = new Vector3(Input.GetAxisRaw("Horizontal"), 0f, Input.GetAxisRaw("Vertical"));
		
		//interpolate to the velocity input
		Velocity = Vector3.Lerp(Velocity, rawVelocity, Time.deltaTime * decelerationSpeed);
		
		speed = Velocity.magnitude;
		rawSpeed = rawVelocity.magnitude;
		
		//Transfer values to the animator
		animController.SetFloat("VelocityX", Velocity.x);
		animController.SetFloat("VelocityZ", Velocity.z);
		
		animController.SetFloat("Speed", speed);
		animController.SetFloat("RawSpeed", rawSpeed);
		
		Debug.DrawRay(transform.position + Vector3.up, transform.forward, Color.green);
		Debug.DrawRay(transform.position + Vector3.up, desiredOrientation, Color.blue);

		base.FixedUpdate();
	}

	private void UpdateAttack()
	{
		if (currentAttackLimb == null)
		{
			if (Input.GetButtonDown("Fire1"))
			{
				//random punch or hook
				eAttackLimb randomType = eAttackLimb.Hand_L;
				
				int randomHand = Random.Range(0, 4);
				
				animController.SetBool("Punch", true);
				animController.SetFloat("PunchType", randomHand);
				//determine what attack limb to enable
				
				randomType = randomHand == 1 ? eAttackLimb.Hand_L : eAttackLimb.Hand_R; 

				currentAttackLimb = attackLimbs[(int)randomType];
				currentAttackLimb.Enable(true);
			}
			else if (Input.GetButtonDown("Fire2"))
			{
				//random kick or knee
				eAttackLimb randomType = eAttackLimb.Hand_L;
				
				int randomLeg = Random.Range(0, 4);
				
				animController.SetBool("Kick", true);
				animController.SetFloat("KickType", randomLeg);
				//determine what attack limb to enable
							
				randomType = randomLeg == 0 ? eAttackLimb.Foot_L : eAttackLimb.Foot_R; 
				
				currentAttackLimb = attackLimbs[(int)randomType];
				currentAttackLimb.Enable(true);
			}
		}
	}
	
	protected override void UpdateOrientationCasual()
	{
		//only rotate- if not changing direction
		bool changeDir = animController.GetBool("ChangeDir");
		
		if (rawSpeed > 0.05)
		{
			//get raw velocity direction on ground - 8 directions
			desiredOrientation = rawVelocity.normalized;

			//atan2(x, z)= angle between z axis and direction vector(x, z)
			float angle = Mathf.Acos(desiredOrientation.z) * Mathf.Sign(desiredOrientation.x);
			
			//sin(angle_zx)
			float sinus = Mathf.Sin(angle);
			
			//cos(angle_zx)
			float cosinus = Mathf.Cos(angle);
			
			//get camera direction on ground
			Vector3 desired = Camera.main.transform.forward;
			desired.y = 0f;
			desired.Normalize();
			
			//multiply 8 direction vector by camera direction matrix
			// | cameraX, cameraZ |   x   d.x
			// |                  | * -----
			// |-cameraZ, cameraX |   z   d.z
			
			desiredOrientation = new Vector3(cosinus * desired.x + sinus * desired.z, 0f, cosinus * desired.z - sinus * desired.x);
			
			desiredOrientation.Normalize();
			
			//check if direction needs changing
			if (changeDir == false && Vector3.Dot(transform.forward, desiredOrientation) < -0.75f)
			{
				//left or right
				float rot = transform.forward.x * desiredOrientation.z - transform.forward.z * desiredOrientation.x;
				
				//setting animator properties
				animController.SetBool("ChangeDir", true);
				animController.SetFloat("ChangeDirX", rot < 0 ? 1 : -1);
			}
		}
		if (changeDir == false)
		{
			transform.forward = Vector3.Lerp(transform.forward, desiredOrientation, Time.deltaTime * Mathf.Deg2Rad * turnRate);
		}
	}
}
