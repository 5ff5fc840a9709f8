/*
 * Checks whether a faction shop entry can be bought before the buy window opens. onItemClick looks
 * up the clicked id in the static shopWindowData map. It then checks, in order, that purchases
 * remain, that the player's faction level is high enough, and that the cost can be paid. The cost
 * check depends on materialType: 4 compares against FactionUtil.currentDonate, 5 checks the first
 * required material in the pack, and any other value goes to MoneyConfig as a currency type. Each
 * failed check shows an alert and opens nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
    public class FactionShopUtil
    {
        /// <summary>
        /// Keyed by shop entry id. When it is null, or the id is empty or absent, onItemClick does
        /// nothing.
        /// </summary>
        public static Dictionary<string ,FactionShopListVO> shopWindowData;

        public FactionShopUtil()
        {
        }

        public static void onItemClick(string currentId)
        {
            FactionShopListVO vo =null;
            if (currentId!=""&&shopWindowData!=null&&shopWindowData.ContainsKey(currentId))
            {
                vo= shopWindowData[currentId];
            }
            if(vo==null) return;
            // A times of 0 means no purchases are left. The alert shows and the other branches are
            // skipped, so the buy window stays closed.
            if (vo.times==0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(100708));
                
            }
            else  if (PlayerData.getInstance().data.factionVo.lvl < vo.lvl)
            {
                //需等级不足判断
                OperateAlert.getInstance().show(LanUtil.getValue(100664));
                return;
            }
            else
            {
                if (vo.materialType == 4)
                {
                    if (FactionUtil.currentDonate < vo.donateCost)
                    {
                        OperateAlert.getInstance().show(LanUtil.getValue(100663));
                        return;
                    }
                }
                else if (vo.materialType == 5)//材料图
                {
                    // materialArr[0] is the [code, count] pair that
                    // FactionShopWindow.setFactionShopType builds, and only this first material is
                    // checked. For example, a pair with count 3 needs a pack entry with counts of
                    // 3 or more.
                    string code =((ArrayList)vo.materialArr[0])[0].ToString();
                    int need_counts =int.Parse(((ArrayList)vo.materialArr[0])[1].ToString());
                    PackInfoVO packvo = PackListUtil.getInstance().getDragInfoVO(code);
                    // A missing pack entry counts as owning none.
                    if (packvo == null ||packvo.counts < need_counts)
                    {
                        OperateAlert.getInstance().show(LanUtil.getValue(105494));
                        return;
                    }
                }
                else
                {
                    if (!MoneyConfig.isEnoughMoney(vo.price, vo.materialType))
                    {
                        OperateAlert.getInstance().show(LanUtil.getValue(100656));
                        return;
                    }
                }
                
                FactionShopBuyWindow.getInstance().showWindow(vo);
            }
        }

    }
}
