/*
 * Drives an enemy through Init, Idle, Roam, Follow, Attack and Dead once per frame, dispatching on
 * the inherited state value. Each handler runs its enter hook once while the shared enter flag is
 * set, then its update and transition hooks. When the state has changed, it runs the exit hook and
 * sets enter again, so the new state's enter hook runs on the next frame. Init and Idle have no
 * exit hook, and Init and Dead call no transition here.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyStateMachine : BaseEnemyStateMachine {
     #region UpdateState
    private void Update () {
        Run();
    }

    private void Run () {
        // Nothing runs, and the state never advances, until the enemy reference is assigned.
        if (!enemy) { return; }

        switch (state) {
            case Enemy.State.Init: State_Init(); break;
            case Enemy.State.Idle: State_Idle(); break;
            case Enemy.State.Roam: State_Roam(); break;
            case Enemy.State.Follow: State_Follow(); break;
            case Enemy.State.Attack: State_Attack(); break;
            case Enemy.State.Dead: State_Dead(); break;
        }
    }
    #endregion

    #region State
    void State_Init () {
        if (enter) {
            Init_Enter();
            enter = false;
        }

        // Init has no update or transition step, so the state can only have changed inside
        // Init_Enter or from outside this class.
        if (state != Enemy.State.Init) {
            enter = true;
        }
    }

    void State_Idle () {
        if (enter) {
            Idle_Enter();
            enter = false;
        }

        Idle_Update();
        Idle_Transition();

        if (state != Enemy.State.Idle) {
            enter = true;
        }
    }

    void State_Roam () {
        if (enter) {
            Roam_Enter();
            enter = false;
        }

        Roam_Update();
        Roam_Transition();

        if (state != Enemy.State.Roam) {
            Roam_Exit();
            enter = true;
        }
    }

    void State_Follow() {
        if (enter) {
            Follow_Enter();
            enter = false;
        }

        Follow_Update();
        Follow_Transition();

        if (state != Enemy.State.Follow) {
            Follow_Exit();
            enter = true;
        }
    }

    void State_Attack() {
        if (enter) {
            Attack_Enter();
            enter = false;
        }

        Attack_Update();
        Attack_Transition();
        if (state != Enemy.State.Attack) {
            Attack_Exit();
            enter = true;
        }
    }

    void State_Dead() {
        if (enter) {
            Dead_Enter();
            enter = false;
        }

        Dead_Update();

        if (state != Enemy.State.Dead) {
            Dead_Exit();
            enter = true;
        }
    }
    #endregion
}
