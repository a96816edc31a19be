/// <summary>
/// Where a UserSkillButton is shown. Only Battle buttons run a cooldown and cast the spell.
/// </summary>
public enum UserSkillButtonType
{
    UserInfo,
    ChangeSkillTop,
    Battle,
}
