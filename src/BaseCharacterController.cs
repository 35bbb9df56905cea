/*
 * Drives an Animator-based character. On each physics step it compares the base layer's current
 * state with the last one seen, fires the registered leave and enter callbacks, and then fires the
 * update callback for the current state. Subclasses fill the three dictionaries, keyed by state
 * path hash, to attach behaviour. While a target enemy is set, MotionType and the head look-at
 * weight blend toward 1 and the attack orientation turns the character to face it; without a
 * target both blend back to 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]
public class BaseCharacterController : MonoBehaviour
{

    /// <summary>
    /// Full-path hashes, matched against AnimatorStateInfo.fullPathHash to select the state
    /// callbacks.
    /// </summary>
    protected static int idleStateHash = Animator.StringToHash("Base Layer.Idle");
    protected static int restlessStateHash = Animator.StringToHash("Base Layer.Idle_Restless");
    protected static int stopStateHash = Animator.StringToHash("Base Layer.Stop");
    protected static int locoStateHash = Animator.StringToHash("Base Layer.Locomotion");

    protected static int changeDirRunStateHash = Animator.StringToHash("ChangeDir.Running");
    protected static int changeDirIdleStateHash = Animator.StringToHash("ChangeDir.Idle");

    protected static int punchStateHash = Animator.StringToHash("Combat.Punch");
    protected static int kickStateHash = Animator.StringToHash("Combat.Kick");
    protected static int damageStateHash = Animator.StringToHash("Damage.Reactions");



    protected Animator animController;
    protected AnimatorStateInfo currentBaseState;
    protected float timeSpentInIdle = 0;
    protected GameObject targetEnemy;

    protected Vector3 desiredOrientation;

    protected float IKWeight = 0;
    protected float MotionType = 0;

    /// <summary>
    /// A leave callback receives the new state's info, an enter callback receives the previous
    /// state's info, and an update callback receives the step's delta time.
    /// </summary>
    protected Dictionary<int, Action<AnimatorStateInfo>> EnterState = new Dictionary<int, Action<AnimatorStateInfo>>();
    protected Dictionary<int, Action<float>> UpdateState = new Dictionary<int, Action<float>>();
    protected Dictionary<int, Action<AnimatorStateInfo>> LeaveState = new Dictionary<int, Action<AnimatorStateInfo>>();



    protected virtual void Start()
    {
        animController = GetComponent<Animator>();
    }


    protected virtual void FixedUpdate()
    {
        // State change check
        var statePrev = currentBaseState;
        var stateNext = animController.GetCurrentAnimatorStateInfo(0);
        if (stateNext.fullPathHash != currentBaseState.fullPathHash)
        {
            currentBaseState = stateNext;

            // Leave runs before enter, so the old state's exit work finishes before the new
            // state's setup.
            if (LeaveState.ContainsKey(statePrev.fullPathHash))
            {
                LeaveState[statePrev.fullPathHash](stateNext);
            }

            if (EnterState.ContainsKey(stateNext.fullPathHash))
            {
                EnterState[stateNext.fullPathHash](statePrev);
            }
        }

        if (UpdateState.ContainsKey(currentBaseState.fullPathHash))
        {
            UpdateState[currentBaseState.fullPathHash](Time.deltaTime);
        }

        // With a fixed step of 0.02 s each call closes 4% of the gap, so starting from 0 the value
        // reaches about 0.04 after one step.
        MotionType = Mathf.Lerp(MotionType, targetEnemy ? 1 : 0, Time.deltaTime * 2);
        animController.SetFloat("MotionType", MotionType);
    }


    /// <summary>
    /// Not called from this class, so subclasses choose when facing is updated.
    /// </summary>
    protected void UpdateOrientation()
    {
        if (targetEnemy)
        {
            UpdateOrientationAttack();
        }
        else
        {
            UpdateOrientationCasual();
        }
    }


    protected virtual void UpdateOrientationCasual()
    {
        desiredOrientation = transform.forward;
    }


    protected virtual void UpdateOrientationAttack()
    {
        desiredOrientation = targetEnemy.transform.position - transform.position;
        // Zeroing y keeps the character upright when the target stands higher or lower.
        desiredOrientation.y = 0;
        desiredOrientation.Normalize();
        // Turns part way on each call: at a deltaTime of 0.02 the blend factor is about 0.126.
        transform.forward = Vector3.Lerp(transform.forward, desiredOrientation, Time.deltaTime * Mathf.PI * 2);
    }


    void OnAnimatorIK(int lyr)
    {
        float targetWeight = 0;

        if (targetEnemy)
        {
            // Aims 1.7 units above the target's pivot.
            animController.SetLookAtPosition(targetEnemy.transform.position + new Vector3(0, 1.7f, 0));
            targetWeight = 1;
        }

        IKWeight = Mathf.Lerp(IKWeight, targetWeight, Time.deltaTime * 2);
        animController.SetLookAtWeight(IKWeight);
    }
}
