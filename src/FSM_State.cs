/// <summary>
/// The state of a character's battle state machine.
/// </summary>
public enum FSM_State
{
    IdleState,
    WalkState,
    AtkState,
    SkillState,
    SkillCastState,
    GroggyState,
    DieState,
}
