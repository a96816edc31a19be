/// <summary>
/// The fail screen a player sees while no stage is cleared yet: the same screen as StageFailInfo,
/// the same way back to the lobby or into the stage again, for a first defeat.
/// </summary>
public class StageFirstFailInfo : StageFailInfo
{
	public void InitStageFirstFailInfo()
	{
		InitStageFailInfo();
	}
}
