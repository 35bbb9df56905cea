/*
 * A ground enemy that, on each tick, picks Idle, Chase or Attack from its squared distance to the
 * target and drives animator triggers and the NavMeshAgent from that state. On first reaching
 * attack range it starts a one-shot coroutine that explodes after half a second unless the level
 * has ended. Start caches sibling components and finds the player by tag. Update runs the state
 * logic every frame, or every timeBetweenCalls seconds when minimalCalls is on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class SpiderbotController : MonoBehaviour
{
    private enum SpiderState
    {
        Idle,
        Chase,
        Attack,
        Dead
    }

    private NavMeshAgent agent;
    private Animator animator;
    private ExplosiveObject explosiveObject;
    private Stats stats;

    /// <summary>
    /// Seconds accumulated since the last SpiderMotion call while minimalCalls is on.
    /// </summary>
    private float time;

    [SerializeField]
    public bool minimalCalls = true;

    /// <summary>
    /// With 0.5 at 60 frames per second, the state logic runs about once every 30 frames.
    /// </summary>
    private float timeBetweenCalls = 0.5f;

    [SerializeField]
    private Transform target;

    [SerializeField]
    private SpiderState spiderState;

    [SerializeField]
    private float listenRange = 4f;

    [SerializeField]
    private float attackRange = 2f;

    private bool isAttacking;

    [SerializeField]
    private float distanceToTarget;

    /// <summary>
    /// Latch so the Explode coroutine starts at most once per instance; nothing resets it.
    /// </summary>
    bool doItOnce = true;

    Coroutine coroutine;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        explosiveObject = GetComponent<ExplosiveObject>();
        stats =GetComponent<Stats>();

        if (null == target)
        {
            // Needs an object tagged "Player" in the scene, since FindWithTag returns null
            // otherwise and reading transform from it throws.
            target = GameObject.FindWithTag("Player").transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (minimalCalls)
        {
            time += Time.deltaTime;
            if (time >= timeBetweenCalls)
            {
                // Reset to zero rather than reduced by the interval, so any time beyond 0.5
                // seconds is dropped.
                time = 0f;
                SpiderMotion();
            }
        }
        else
        {
            SpiderMotion();
        }
    }

    private void SpiderMotion()
    {
        StateMachine();
        // isAttacking is only set true in Chase, so the destination follows the target only while
        // chasing; in other states the agent keeps its last destination.
        if (isAttacking)
        {
            agent.SetDestination(target.position);
        }
        // Checked every tick, so the first child is deactivated again on each call once health is
        // zero or below.
        if (stats.Health <= 0f)
        {
            transform.GetChild(0).gameObject.SetActive(false);           
        }

    }



    private void StateMachine()
    {
        // Squared distance is compared with squared ranges, avoiding a square root. For example,
        // listenRange 4 gives 16 and attackRange 2 gives 4; a target 3 units away gives 9, which
        // selects Chase.
        distanceToTarget = (new Vector3(target.position.x - this.transform.position.x, target.position.y - this.transform.position.y, target.position.z - this.transform.position.z)).sqrMagnitude;

        // A distance exactly equal to listenRange squared matches no branch, so the previous state
        // is kept for that tick.
        if (distanceToTarget > listenRange * listenRange)
        {
            spiderState = SpiderState.Idle;
        }
        else if (distanceToTarget < listenRange * listenRange && distanceToTarget > attackRange * attackRange  )
        {
            spiderState = SpiderState.Chase;
        }
        else if (distanceToTarget <=  attackRange * attackRange)
        {
            spiderState = SpiderState.Attack;
        }


        switch (spiderState)
        {
            case SpiderState.Idle:
                // Triggers are set only when the animator is not already in the matching state, so
                // they aren't re-queued every tick; isAttacking changes only at those moments too.
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    animator.SetTrigger("Idle");
                    isAttacking = false;
                }
                break;
            case SpiderState.Chase:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                {
                    animator.SetTrigger("Walk");
                    isAttacking = true;
                }
                break;
            case SpiderState.Attack:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Jump"))
                {
                    animator.SetTrigger("Jump");
                    isAttacking = false;

                    if (doItOnce)
                    {
                        doItOnce = false;
                        // Started by name, so a by-name StopCoroutine would also reach it.
                        coroutine = StartCoroutine("Explode");
                    }
                }
                break;
            case SpiderState.Dead:
                break;
            default:
                break;
        }
    }

    IEnumerator Explode()
    {
        PointSystemManager pointSystem = Locator.Get<PointSystemManager>();
        yield return new WaitForSeconds(0.5f);
        // The level-end flag is read after the half-second delay, so a level that ends during the
        // wait still prevents the explosion.
        if (!pointSystem.levelEndTriggered)
        {
            explosiveObject.Explode();
            yield return new WaitForSeconds(0.50f);
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Editor-only gizmos: yellow marks the listen radius and red the attack radius.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, listenRange);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);
    }



}
