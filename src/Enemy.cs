/*
 * The humanoid or spider enemy that EnemyStateMachine drives. It holds its state, tuning, nav
 * agent and target; it turns toward directions, picks roam points, starts following the player
 * once within the follow distance, attacks with its EnemyWeapon (or explodes when it has none)
 * and dies on the "Die" message.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Enemy : BaseEnemy
{
	[SerializeField]
	private State _state;
	[SerializeField]
	private Behaviour _behaviour;
	[SerializeField]
	private Speed _speed;
	[SerializeField]
	private Distance _distance;
	[SerializeField]
	private FloatRange _moveRange;
	[SerializeField]
	private FloatRange _attackRange;
	[SerializeField]
	private FloatRange _lookRange;
	[SerializeField]
	private Type _type;
	[SerializeField]
	private Transform _eyePoint;

	public GameObject ragdollPrefab;

	public bool isRoaming;
	public bool isFollowing;
	public bool onAttackRange;
	public bool onFollowRange;
	public bool isAttacking;
	public Vector3 targetPosition;

	private Transform m_Target;
	private Stats m_Stats;
	private ExplosiveObject m_Explosion;
	private NavMeshAgent m_Navigation;
	private Collider m_Collider;
	private EnemyWeapon m_Weapon;
	private Animator m_Animator;

	public State state { get { return _state; } set { _state = value; } }
	public Behaviour behaviour { get { return _behaviour; } }
	public Speed speed { get { return _speed; } }
	public float walk { get { return _speed.walk; } set { _speed.walk = value; } }
	public float run { get { return _speed.run; } set { _speed.run = value; } }
	public Distance distance { get { return _distance; } }
	public FloatRange moveRange { get { return _moveRange; } }
	public FloatRange attackRange { get { return _attackRange; } }
	public FloatRange lookRange { get { return _lookRange; } }
	public Type type { get { return _type; } }
	public Stats stats { get { return m_Stats; } }
	public ExplosiveObject explosion { get { return m_Explosion; } }
	public NavMeshAgent navigation { get { return m_Navigation; } }
	public Collider collider { get { return m_Collider; } }
	public Vector3 eyePointPosition { get { return _eyePoint.position; } }
	public Vector3 position { get { return transform.position; } }
	public Transform target { get { return m_Target; } }

	void Awake()
	{
		m_Stats = GetComponent<Stats>();
		m_Explosion = GetComponent<ExplosiveObject>();
		m_Navigation = GetComponent<NavMeshAgent>();
		m_Collider = GetComponent<Collider>();
		m_Weapon = GetComponent<EnemyWeapon>();
		m_Animator = GetComponentInChildren<Animator>();
	}

	void Start()
	{
		GameObject player = GameObject.FindWithTag("Player");
		if (player)
			m_Target = player.transform;
	}

	// Sets isFollowing once the target comes within the follow distance, then ends.
	public IEnumerator SetFollowByDistance()
	{
		while (!isFollowing)
		{
			if (m_Target && (m_Target.position - position).sqrMagnitude < _distance.pow2Follow)
				isFollowing = true;
			yield return null;
		}
	}

	public void PlayAnimationByType(AnimationName name, float fade)
	{
		if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName(name.ToString()))
			return;
		m_Animator.CrossFade(name.ToString(), fade);
	}

	// A point within moveRange on the level plane, valid when the NavMesh leads straight to it.
	public bool RandomPoint(out Vector3 result)
	{
		float range = _moveRange.Get();
		result = position + new Vector3(Random.Range(-range, range), 0f, Random.Range(-range, range));
		NavMeshHit hit;
		return !NavMesh.Raycast(position, result, out hit, NavMesh.AllAreas);
	}

	// Turns toward direction at the agent's angular speed and returns the angle left in degrees.
	public float Rotate(Vector3 direction)
	{
		Vector3 forward = Vector3.RotateTowards(transform.forward, direction, m_Navigation.angularSpeed * Mathf.Deg2Rad * Time.deltaTime, 0f);
		transform.rotation = Quaternion.LookRotation(forward);
		return Vector3.Angle(transform.forward, direction);
	}

	public void Attack(System.Action onDone)
	{
		if (isAttacking)
			return;
		StartCoroutine(Attacking(onDone));
	}

	// Fires one burst and reports back once it has had time to finish; without a weapon it explodes.
	private IEnumerator Attacking(System.Action onDone)
	{
		isAttacking = true;
		if (!m_Weapon)
		{
			m_Explosion.Explode();
			yield break;
		}
		m_Weapon.Fire();
		yield return new WaitForSeconds(m_Weapon.fireRate * (m_Weapon.burstShots + m_Weapon.randomShots));
		isAttacking = false;
		onDone();
	}

	private void Die()
	{
		m_Stats.Damage(m_Stats.Health, Vector3.zero, position);
	}
}
