/*
 * Battle statistics for one object identified by objectId: the amounts and move distance are
 * doubles, and the event counts are ints.
 */
using UnityEngine;

public struct BattleStasInfo
{
    public  string  objectId;
    public  double  deal;
    public  double  heal;
    public  double  damage;
    public  int     unitKill;
    public  int     campKill;
    public  int     dieCount;
    public  int     skillCount;
    public  int     criticalCount;
    public  int     evadeCount;
    public  double  moveDist;
}
