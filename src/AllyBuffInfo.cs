/*
 * Groups one user's buff lists by source for a given team type; as struct fields, the lists start
 * null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public struct AllyBuffInfo
{
    public string               userId;
    public BuffTeamType      buffTeamType;
    public List<BuffInfo>          lvSkillBuffInfoList;
    public List<BuffInfo>          evolveBuffInfoList;
    public List<BuffInfo>             transcendBuffInfoList;
    public List<BuffInfo>           equipSetBuffInfoList;
    public List<BuffInfo>           teamBuffInfoList;
}
