using System.Collections;
using Proto;

/// <summary>
/// Static warehouse state shared across the module; it is not reset here.
/// </summary>
public class FactionWarehouseUtil
{
    static public Hashtable itemHash;// 仓库当前所有物品种类

    public static int leaderType;
    /// <summary>Rank in the faction as leaderType holds it; an ordinary member is 0.</summary>
    public enum LEADER_OR_SUB_LEADER { NORMAL_MEMBER = 0 }
    public static int leftTimes;//剩余次数
    public static int totleTimes;
    public static int packSize;
}
