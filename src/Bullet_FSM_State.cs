/*
 * Six bullet state-machine states, implicitly numbered from StartState at zero.
 */
using UnityEngine;

public enum Bullet_FSM_State
{
    StartState,
    StartMissileState,
    PlayState,
    MoveState,
    HitState,
    EndState
}
