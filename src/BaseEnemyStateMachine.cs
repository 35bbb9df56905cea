/*
 * Drives one Enemy through Idle, Roam, Follow, Attack and Dead states, each with Enter, Update,
 * Transition and sometimes Exit handlers that read and write the enemy's state and flags. Idle
 * waits a random delay, then Roam enemies pick a point, turn toward it and walk while a linecast
 * keeps it valid. Follow turns to face the target before running to it, and Attack stops, turns
 * and strikes in range. The one timer serves a different purpose in each state. attackTimer
 * carries over between Follow and Attack, so a pending attack delay is not restarted. Transitions
 * assign state one check after another, so the last true check wins and Dead always overrides.
 */
using System;
using System.Collections;
using UnityEngine;

public class BaseEnemyStateMachine : MonoBehaviour {
	[SerializeField]
	[ReadOnly]
	protected bool _enter;
	[SerializeField]
	protected Enemy enemy;
	protected bool onSight;
	protected bool validDestination;
	protected float angle;
	/// <summary>
	/// Angle limit in degrees: below it the enemy counts as facing its target.
	/// </summary>
	protected float minRotation = 10.0f;
	protected float minRotationTolerance = 5f;
	protected float targetMagnitud;
	protected Vector3 roamTarget;
	protected Vector3 targetDelta;
	/// <summary>
	/// Shared per-state timer: the Idle wait, the Roam revalidation period, the Follow give-up
	/// limit and the Attack turn delay.
	/// </summary>
	protected Timer timer = new Timer();
	protected Timer attackTimer = new Timer();
	protected Timer attakMoveTimer = new Timer();
	protected IEnumerator followByDistance;
	public	 bool enter 	{ get { return _enter; } set { _enter = value; } }
	protected Enemy.State state
	{
		get { return enemy.state; }
		set {enemy.state = value;}
	}
	protected Enemy.BehaviourType behaviourType
	{
		get { return enemy.behaviour.type; }
	}
	//--------------------------------//
	protected void Init_Enter()
	{
		state = Enemy.State.Idle;
	}
	//--------------------------------//
	protected void Idle_Enter()
	{
		if(followByDistance != null) enemy.StopCoroutine(followByDistance);
		enemy.StartCoroutine(followByDistance = enemy.SetFollowByDistance());
		enemy.PlayAnimationByType(Enemy.AnimationName.Idle, 0.2f);

		// Stand enemies set no wait, and only the Roam branch in Idle_Update acts on the timer.
		if((enemy.behaviour.type == Enemy.BehaviourType.Stand))
			return;

		timer.Set(enemy.moveRange.Get());
	}
	//--------------------------------//
	protected void Idle_Update()
	{
		if(!timer.Over) return;

		switch(behaviourType)
		{
			case Enemy.BehaviourType.Roam:
			// Roam_Enter overwrites this result with its linecast, so line of sight decides
			// whether roaming goes on.
			validDestination = enemy.RandomPoint(out roamTarget);
			enemy.isRoaming = true;
			break;
		}
	}
	//--------------------------------//
	protected void Idle_Transition()
	{
		// Each check may overwrite the one before it, so Dead beats Follow and Follow beats Roam.
		if(enemy.isRoaming)			state = Enemy.State.Roam;
		if(enemy.isFollowing)		state = Enemy.State.Follow;
		if(!enemy.stats.Alive)		state = Enemy.State.Dead;
	}
	//--------------------------------//
	protected void RoamValidateDestination()
	{
		// Raising the end point by half the collider height keeps the line from ending on the
		// floor at the target.
		var height		= enemy.collider.bounds.size.y / 2;
		var targetDest	= roamTarget + (Vector3.up * height);
		bool hit 		= Physics.Linecast(enemy.eyePointPosition, targetDest);
		// Any collider between the eye and the point makes the destination invalid, and
		// Roam_Transition then returns to Idle.
		validDestination= !hit;
	}
	//--------------------------------//
	protected void Roam_Enter()
	{
		RoamValidateDestination();
		enemy.navigation.speed = enemy.speed.walk;
		timer.Set(1f);
	}
	//--------------------------------//
	protected void Roam_Update()
	{
		if(enemy.navigation.velocity != Vector3.zero)
				enemy.PlayAnimationByType(Enemy.AnimationName.Walk, 0);
		else	enemy.PlayAnimationByType(Enemy.AnimationName.Idle, 0.2f);

		if(timer.Over)
		{
			RoamValidateDestination();
			// Rechecks once per second, so an obstacle that moves into the line stops roaming.
			timer.Set(1f);
		}

		targetDelta	= roamTarget - enemy.position;	targetDelta.y	= 0;

		angle		= enemy.Rotate(targetDelta);

		// The enemy turns in place until it is within minRotation, and only then sets a path.
		if(angle < minRotation && validDestination)
		{
			enemy.navigation.destination
						= roamTarget;
			// Roaming ends about 0.71 units from the point: at 0.7 units the squared distance is
			// 0.49, which is below 0.5.
			enemy.isRoaming
						= 0.5f < Vector3.SqrMagnitude(roamTarget - enemy.position);
		}
	}
	//--------------------------------//
	protected void Roam_Transition()
	{
		if(!validDestination || !enemy.isRoaming)	{	enemy.isRoaming = false;	state = Enemy.State.Idle;	}
		if(enemy.isFollowing)	{	enemy.isRoaming = false;	state = Enemy.State.Follow;	}
		if(!enemy.stats.Alive)	state = Enemy.State.Dead;
	}
	//--------------------------------//
	protected void Roam_Exit()
	{
		// Warping onto its own position halts the nav agent before the next state sets its own
		// movement.
		enemy.navigation.Warp(enemy.position);
	}
	//--------------------------------//
	protected void Follow_Enter()
	{
		enemy.StopCoroutine(followByDistance);

		onSight = false;

		enemy.navigation.speed	= enemy.speed.run;

		// After 10 seconds in Follow, Follow_Transition gives up and returns to Idle.
		timer.Set(10f);
		// This is skipped when attackTimer is already set, so a delay started in Attack continues
		// here.
		if(!attackTimer.set) attackTimer.Set(enemy.attackRange.Get());
	}
	//--------------------------------//
	protected void Follow_Update()
	{
		if(enemy.target == null) return;

		enemy.targetPosition = enemy.target.position;

		if(enemy.navigation.velocity != Vector3.zero)
				enemy.PlayAnimationByType(Enemy.AnimationName.Run, 0.2f);
		else	enemy.PlayAnimationByType(Enemy.AnimationName.Idle, 0.2f);

		targetDelta		= enemy.targetPosition - enemy.position; targetDelta.y = 0;

		if(onSight)
		{
			enemy.navigation.destination = enemy.targetPosition;

			targetMagnitud	= targetDelta.sqrMagnitude;

			// onAttackRange is refreshed only while onSight is true, and it moves Follow into
			// Attack.
			enemy.onAttackRange= targetMagnitud < enemy.distance.pow2Attack;

		}
		else
		{
			angle = enemy.Rotate(targetDelta);

			if(angle < minRotation)
				onSight = true;
		}

		targetMagnitud = targetDelta.sqrMagnitude;

		// This can fire before onSight is set, as long as the target is in range and the delay has
		// run out.
		if(attackTimer.Over && targetMagnitud < enemy.distance.pow2Attack)
		{
			switch(enemy.type)
			{
				case Enemy.Type.Human:	enemy.Attack(
														()=>
														{
															attackTimer.Set(enemy.attackRange.Get());
														});
				break;
				case Enemy.Type.Spider:	enemy.explosion.Explode();
				break;
			}
		}
	}

	//--------------------------------//
	protected void Follow_Transition()
	{
		if(enemy.target == null || timer.Over)
		{
			enemy.isFollowing	= false;
			state				= Enemy.State.Idle;
		}
		if(enemy.onAttackRange)
		{
			enemy.isFollowing	= false;
			enemy.state			= Enemy.State.Attack;
		}
		if(!enemy.stats.Alive)		{ state = Enemy.State.Dead; }
	}
	//--------------------------------//
	protected void Follow_Exit()
	{
		enemy.navigation.Warp(enemy.position);
	}
	//--------------------------------//
	protected void Attack_Enter()
	{
		// In Attack the timer holds back the first turn by a lookRange roll.
		timer.Set(enemy.lookRange.Get());
		// The 0.25 second first-strike delay applies only when no delay is pending.
		if(!attackTimer.set) attackTimer.Set(0.25f);
	}
	//--------------------------------//
	protected void Attack_Update()
	{
		if(enemy.target == null) return;

		enemy.targetPosition = enemy.target.position;

		if(enemy.navigation.velocity != Vector3.zero)
				enemy.PlayAnimationByType(Enemy.AnimationName.Run, 0.2f);
		else	enemy.PlayAnimationByType(Enemy.AnimationName.Idle, 0.2f);

		targetDelta					= enemy.targetPosition - enemy.position; targetDelta.y = 0;

		angle 						= Vector3.Angle(targetDelta, enemy.transform.forward);

		AttackMovement();
		AttackRotation();

		if(!enemy.isAttacking)
		{
			targetMagnitud			= targetDelta.sqrMagnitude;
			// The squared distance must exceed twice pow2Attack: with pow2Attack at 4, Follow
			// resumes above 8. While isAttacking is true the flag keeps its last value.
			enemy.onFollowRange		= targetMagnitud > enemy.distance.pow2Attack + enemy.distance.pow2Attack;
		}

		if(!attackTimer.Over) return;

		// If the enemy is not facing the target when the delay ends, a new delay is rolled in
		// place of the attack.
		if(angle > minRotation)
		{
			attackTimer.Set(enemy.attackRange.Get());
			return;
		}
		switch(enemy.type)
		{
			case Enemy.Type.Human:	enemy.Attack(
													()=>
													{
														attackTimer.Set(enemy.attackRange.Get());
													});
			break;
			case Enemy.Type.Spider:	enemy.explosion.Explode();
			break;
		}
	}
	//--------------------------------//
	protected void Attack_Transition()
	{
		if(enemy.target == null)
		{
			state				  = Enemy.State.Idle;
			enemy.onAttackRange   = false;
		}
		if(enemy.onFollowRange)
		{
			state				  = Enemy.State.Follow;
			enemy.onAttackRange   = false;
		}
		if(!enemy.stats.Alive)		{ state = Enemy.State.Dead; }
	}
	//--------------------------------//
	protected void Attack_Exit()
	{
		enemy.isAttacking	  = false;
	}
	//--------------------------------//
	private void AttackMovement()
	{
		if(angle > minRotation) return;

		if(enemy.target != null)
		{
			targetMagnitud			= targetDelta.sqrMagnitude;

			var onStopRange			= targetMagnitud <= enemy.distance.pow2Stop;

			// Inside stop range the agent halts and chasing is held off for 3 seconds.
			if( onStopRange)		{ enemy.navigation.Warp(enemy.position);
									  attakMoveTimer.Set(3f); }
			if(!onStopRange
			  && attakMoveTimer.Over)	enemy.navigation.destination = enemy.targetPosition;

		}

	}
	//--------------------------------//
	private void AttackRotation()
	{
		// angle was measured before this turn, so the 1.5 second pause starts only after a frame
		// that began within 0.5 degrees.
		if(timer.Over)
		{
			enemy.Rotate(targetDelta);

			if(angle < 0.5f)		timer.Set(1.5f);
		}
	}
	//--------------------------------//
	protected void Dead_Enter()
	{
		// Removes the enemy's whole GameObject, and Dead_Update and Dead_Exit do nothing.
		if(enemy != null && enemy.gameObject != null)
			Destroy(enemy.gameObject);
	}
	//--------------------------------//
	protected void Dead_Update()
	{
	}
	//--------------------------------//
	protected void Dead_Exit()
	{
	}
}
