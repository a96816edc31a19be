using System;
using System.Collections.Generic;

/// <summary>
/// The buffs one transcend step gives (an entry of CharInfo.TranscendBuffInfoList); a hero with
/// Transcend n gets entries 0 to n - 1.
/// </summary>
[Serializable]
public struct TranscendBuffInfo
{
    public List<BuffInfo> BuffInfoList;
}
