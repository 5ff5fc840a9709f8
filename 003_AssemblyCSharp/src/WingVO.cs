using System.Collections.Generic;
/// <summary>
/// 翅膀数据
/// </summary>
public class WingVO
{
    public static int currentWingId;                                //当前翅膀ID
    public static int wingSkillId;                                  //翅膀技能ID
    public static int wingSkillLvl;                                 //翅膀技能等阶
    /// <summary>
    /// 玩家拥有的翅膀信息
    /// </summary>
    public static List<WingInfo> wingInfoList = new List<WingInfo>();            //玩家拥有的翅膀信息
    /// <summary>
    /// -1 means no level has been recorded yet.
    /// </summary>
    public static int lastLvl = -1;
    /// <summary>
    /// Highest wing level.
    /// </summary>
    public static int maxLvl = 30;
}

/// <summary>
/// 每个翅膀属性
/// </summary>
public class WingInfo
{
    public int wingId;                          //翅膀ID
    public int wingLvl;                         //翅膀等级
    public int wingProcess;                     //翅膀培养进度
}
