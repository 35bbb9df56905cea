/*
 * Moves the player's Rigidbody. Update reads the movement axes (Movement.Axis: virtual joystick
 * plus keyboard) into inputX/inputY and sprint and crouch from InputControl, hands the player's
 * Movement the speed to walk at (sprintSpeed while running forward, m_SlowWalkSpeed crouched,
 * walkSpeed otherwise) and turns the player to the main camera's yaw. FixedUpdate rides along with
 * the ground the player stood on, casts a ray down from the capsule for grounded, keeps the feet on
 * the ground (stepping up at most stairHeight) and stops the body there, so that Movement's push is
 * the walking speed; it climbs with inputY and jumps once per press of the jump button. The speed
 * power-up raises the speed handed to Movement by PowerUp.speedIncreasePercentage while it is held.
 */
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
	public float walkSpeed = 4f;
	public float sprintSpeed = 9f;
	public float m_SlowWalkSpeed = 2f;
	public float stairHeight = 1f;
	public float RayCastHeight = 2f;

	[SerializeField]
	private float jumpSpeed = 5f;

	[HideInInspector]
	public bool grounded, climbing, noClimbingSfx, jumpBtn, cancelSprint, crouchState;

	[HideInInspector]
	public bool canRun, sprintActive, proneMove, hideWeapon, holdingObject, holdingBreath, drowning;

	[HideInInspector]
	public float inputX, inputY, landStartTime, sprintStopTime, leanPos;

	[HideInInspector]
	public CapsuleCollider capsule;

	private Rigidbody m_Rigidbody;
	private InputControl m_Input;
	private Movement m_Movement;
	private Transform m_Camera;
	private Transform m_Ground;
	private Vector3 m_GroundPosition;

	private void Awake()
	{
		Locator.Add(this, true);
		capsule = GetComponent<CapsuleCollider>();
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Input = GetComponent<InputControl>();
		m_Movement = GetComponent<Movement>();
	}

	private void Start()
	{
		m_Camera = Camera.main.transform;
	}

	private void Update()
	{
		inputX = Movement.Axis.Horizontal;
		inputY = Movement.Axis.Vertical;

		if (!m_Input.sprintHold)
		{
			cancelSprint = false;
		}
		sprintActive = m_Input.sprintHold && !cancelSprint;
		if (!climbing)
		{
			crouchState = m_Input.crouchHold;
		}

		bool running = sprintActive && grounded && inputY > 0f && !crouchState;
		if (canRun && !running)
		{
			sprintStopTime = Time.time;
		}
		canRun = running;
		m_Movement.speed = (canRun ? sprintSpeed : (crouchState ? m_SlowWalkSpeed : walkSpeed)) * (1f + PowerUp.speedIncreasePercentage * PowerUp.speed);

		transform.rotation = Quaternion.Euler(0f, m_Camera.eulerAngles.y, 0f);
	}

	private void FixedUpdate()
	{
		if (m_Ground)
		{
			transform.position += m_Ground.position - m_GroundPosition;
		}

		Vector3 velocity = m_Rigidbody.velocity;
		Vector3 center = transform.position + capsule.center;
		float feet = center.y - capsule.height / 2f;
		float reach = capsule.height / 2f + Mathf.Max(0.1f, -velocity.y * Time.fixedDeltaTime);
		RaycastHit hit = default(RaycastHit);
		bool wasGrounded = grounded;
		grounded = !climbing && velocity.y <= 0f && Physics.Raycast(center, Vector3.down, out hit, reach) && hit.point.y - feet <= stairHeight;
		m_Ground = null;

		if (grounded)
		{
			if (!wasGrounded)
			{
				landStartTime = Time.time;
			}
			transform.position += Vector3.up * (hit.point.y - feet);
			velocity = Vector3.zero;
			m_Ground = hit.transform;
			m_GroundPosition = m_Ground.position;
		}

		if (climbing)
		{
			velocity = new Vector3(0f, inputY * walkSpeed, 0f);
		}

		if (!m_Input.jumpHold)
		{
			jumpBtn = true;
		}
		else if (grounded && jumpBtn && Time.time > landStartTime)
		{
			velocity.y = jumpSpeed;
			jumpBtn = false;
			grounded = false;
			m_Ground = null;
		}

		m_Rigidbody.useGravity = !climbing && !grounded;
		m_Rigidbody.velocity = velocity;
	}
}
