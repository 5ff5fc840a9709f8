/*
 * Holds one reward entry for display: its text, draw flag and items. ConvertPRewardItem copies
 * content and draw_flag from the protobuf item and turns each reward_set entry into a ToolVO via
 * MoreUtil.PackVo on the id as a string, setting its count and bind flag; an empty reward_set
 * gives an empty list.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;

/// <summary>
/// 每一份的奖励--数据模型
/// 注意区分--中奖的奖励
/// </summary>

public class WAAwardVO {

    public string content;
    public List<ToolVO> rewardList = new List<ToolVO>();
    public int drawFlag;

    public static WAAwardVO ConvertPRewardItem(PRewardItem item)
    {
        WAAwardVO vo = new WAAwardVO();
        vo.content = item.content;
        vo.drawFlag = item.draw_flag;
        vo.rewardList = new List<ToolVO>();
        foreach (var var in item.reward_set)
        {
            ToolVO tool = MoreUtil.PackVo(var.id.ToString());
            tool.counts = var.amount;
            tool.bind = var.bind;
            vo.rewardList.Add(tool);
        }
        return vo;
    }

}
