using System.Collections.Generic;
using Proto;
using UnityEngine;

/// <summary>
/// 　vipInfo
/// </summary>
public class VipInfoVO
{
    public int vipType;      //VIP类型
    /// <summary>
    /// Per its own comment, the remaining time is in hours.
    /// </summary>
    public int leftTimes;    //使用卡时 |剩余小时
    public int isHaveGift;    //是否有VIP礼包
    public int free_divine_reset;      //神界重置vip免费次数
    public int freeTransferCounts;     //vip转生免费次数
    public int free_divine_get;        //神界立刻拿vip免费次数
    public int freePracticeCounts;     //vip悟元免费次数
    public int freeReliveTimes;        //vip原地无消耗复活次数
    public int need_gold;   //提升到下一级需要的钻石数
    public int gold;    //还差多少钻石
    public List<ProtoVipGift> vip_gift; //VIP特权
}
