/*
 * Holds the divine state as static fields. DivineProxy fills them from server replies and the
 * divine window reads them. Beyond the fields, the class filters the board for Platinum items and
 * keeps a four-entry award record queue. It also shows one alert per item of the last draw and
 * then clears that list.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using System;

namespace AssemblyCSharp
{
    public class DivineUtil
    {
        public static List<ToolVO> itemListDic = new List<ToolVO>();
        public static List<ToolVO> ownItemListDic = new List<ToolVO>();
        public static List<ToolVO> unusualItemListDic = new List<ToolVO>();
        public static List<ToolVO> lastTimeOwnItemList = new List<ToolVO>();
        public static List<ProtoDivineRecord> messageListDic = new List<ProtoDivineRecord>();
        public static int divineMaxTimes = 1;
        /// <summary>
        /// Both start at 1 until the info reply overwrites them.
        /// </summary>
        public static int divineLeftTimes = 1;
        public static int vipFreeTimes = 0;
        public static ProtoPairObj currentMoneyCost = new ProtoPairObj();
        public static ProtoPairObj currentItemCost = new ProtoPairObj();
        public static ProtoPairObj allMoneyCost = new ProtoPairObj();
        public static ProtoPairObj allItemCost = new ProtoPairObj();
        public static ProtoPairObj refreshMoneyCost = new ProtoPairObj();
        public static ProtoPairObj refreshItemCost = new ProtoPairObj();
        public static ProtoPairObj needItem = new ProtoPairObj();
        public static int currentMode = 0;
        public static bool isFirst=true;
        public static int playcounts = 0;
        public static bool fresh_tip = true;

        public DivineUtil()
        {
        }

        /// <summary>
        /// Rebuilt only from itemListDic, so it reflects whichever board was stored last.
        /// </summary>
        public static List<ToolVO> getUnusualItem()
        {
            List<ToolVO> list = new List<ToolVO>();
            int len = itemListDic.Count;
            for (int i = 0; i < len; i++)
            {
                var vo = itemListDic[i];
                // Config key is the item id, a dot, then "color". Only Platinum items count as
                // unusual.
                if (JsonUtil.getInt(PackConfig.getConfig(), vo.id + ".color") == ColorType.Platinum)
                {
                    list.Add(vo);
                }
            }
            return list;
        }

        public static void InsertMessage(ProtoDivineRecord message)
        {
            // Capped at four: when full, the record at index 0 is dropped before the new one is
            // appended. After records A to E arrive, B to E remain.
            if (messageListDic.Count < 4)
            {
                messageListDic.Add(message);
            }
            else
            {
                messageListDic.RemoveAt(0);
                messageListDic.Add(message);
            }
        }

        /// <summary>
        /// divineOpenMode自动进入天降神赏特惠界面调用,显示玩家获得物品的通知
        /// </summary>
        public static void ShowAwardItemsTips() 
        {
            // Returns early on an empty list. Otherwise each item gets one alert with its name and
            // count, and the list is cleared so the same awards are not shown twice.
            if (lastTimeOwnItemList.Count == 0) return;
            int len = lastTimeOwnItemList.Count;
            for (int i = 0; i < len; i++)
            {
                var vo = lastTimeOwnItemList[i];
                OperateAlert.getInstance().show(LanUtil.StringProfile(new string[] { LanUtil.getValue(101223), vo.name, "*", vo.counts.ToString() }));
            }
            lastTimeOwnItemList.Clear();
        }
    }
}
