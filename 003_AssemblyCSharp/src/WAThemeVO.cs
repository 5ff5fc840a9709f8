using Proto;
using System.Collections.Generic;

/// <summary>
/// 直接用服务器传来的数据结构
/// </summary>
public class WAThemeVO
{
    public string title;
    public int actType;
    public int index = 0;
    public long startTick;
    public long stopTick;
    /// <summary>
    /// Entries are WAAwardVO, passed unchanged to award cells (WAAwardCell).
    /// </summary>
    public List<object> awardList = new List<object>(); //放奖励json
    /// <summary>
    /// Progress and total default to 1, so the bar starts full instead of dividing by zero.
    /// </summary>
    public int progress = 1;
    public int total = 1;
    public string actContent;
    public int secondType;

    public static WAThemeVO ConvertPActTypeItem(PActTypeItem item)
    {
        WAThemeVO vo = new WAThemeVO();
        vo.index = item.act_index;
        vo.actType = item.first_type;
        vo.secondType = item.second_type;
        vo.startTick = item.start_tick;
        vo.stopTick = item.stop_tick;
        vo.actContent = item.content;
        // One WAAwardVO a reward row, in the server's order: the claim sends the row's index.
        foreach (PRewardItem reward in item.reward_info)
            vo.awardList.Add(WAAwardVO.ConvertPRewardItem(reward));
        return vo;
    }

}
