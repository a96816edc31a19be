/// <summary>
/// Carries a single CapsuleType value and holds no other state.
/// </summary>
public class CapsuleTweenInfo
{
	public CapsuleType capsuleType;
}
