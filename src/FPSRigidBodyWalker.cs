/*
 * Moves the player's Rigidbody. Update reads the movement axes (Movement.Axis: virtual joystick
 * plus keyboard) into inputX/inputY, sprint and crouch from InputControl, and turns the player to
 * the main camera's yaw. FixedUpdate casts a ray down from the capsule for grounded, keeps the
 * feet on the ground, walks, sprints or crouch-walks on the ground, climbs with inputY and jumps
 * once per press of the jump button.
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
	private Transform m_Camera;

	private void Awake()
	{
		Locator.Add(this, true);
		capsule = GetComponent<CapsuleCollider>();
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Input = GetComponent<InputControl>();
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

		transform.rotation = Quaternion.Euler(0f, m_Camera.eulerAngles.y, 0f);
	}

	private void FixedUpdate()
	{
		Vector3 velocity = m_Rigidbody.velocity;
		Vector3 center = transform.position + capsule.center;
		float reach = capsule.height / 2f + Mathf.Max(0.1f, -velocity.y * Time.fixedDeltaTime);
		RaycastHit hit;
		bool wasGrounded = grounded;
		grounded = Physics.Raycast(center, Vector3.down, out hit, reach) && velocity.y <= 0f;

		if (grounded)
		{
			if (!wasGrounded)
			{
				landStartTime = Time.time;
			}
			velocity.y = 0f;
			transform.position += Vector3.up * (hit.point.y - (center.y - capsule.height / 2f));
		}

		if (grounded || climbing)
		{
			float speed = canRun ? sprintSpeed : (crouchState ? m_SlowWalkSpeed : walkSpeed);
			Vector3 move = transform.TransformDirection(Vector3.ClampMagnitude(new Vector3(inputX, 0f, inputY), 1f)) * speed;
			velocity.x = move.x;
			velocity.z = move.z;
		}
		if (climbing)
		{
			velocity.y = inputY * walkSpeed;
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
		}

		m_Rigidbody.velocity = velocity;
	}
}
