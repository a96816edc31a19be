using System;

/// <summary>
/// Capsules picked up in the current stage, per grade (GD_UserInfo.HaveCapsuleCnt); the pause
/// screen shows their sum.
/// </summary>
[Serializable]
public class HaveCapsuleCnt
{
    public int NormalCapsuleCnt;
    public int RareCapsuleCnt;
    public int SRareCapsuleCnt;
    public int URareCapsuleCnt;
}
