/*
 * Holds VIP state in static fields shared by every VIP view; -1 in vipIndex and useFashionType
 * means nothing is chosen, and VipItem.OnActivateClick fills the two fashion fields.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

/// <summary>
/// VIP系统主数据类
/// </summary>
public class VipDataCenter
{
    public static VipInfoVO vipInfo;  //vip信息
    public static int vipIndex = -1;    //查看VIP信息的索引
    public static bool isBuyVip ;    //是否开通了VIP
    public static int useFashionType = -1;
    public static List<ProtoPairObj> useFashionList;//当前所使用时装的具体位置
}
