using UnityEngine;

/// <summary>
/// 跳转VO
/// </summary>
public class AutoRouteVO
{
    /// <summary>
    /// 场景ID
    /// </summary>
    public int sceneId = -1;
    /// <summary>
    /// 物体ID
    /// </summary>
    public int thingId = -1;
    /// <summary>
    /// 传送点ID
    /// </summary>
    public int exitId = -1;
    /// <summary>
    /// 绝对坐标
    /// </summary>
    public Vector2 absolute;
    /// <summary>
    /// 技能ID
    /// </summary>
    public int skillId = 0;
    /// <summary>
    /// 物体动作状态 0=攻击 1=拾取 2=打开 3=交谈
    /// </summary>
    public int action = 0;

}
