/*
 * Static pet helpers. One totals a skill's experience from its level config. The other sends a
 * money request, built from one item and a copper amount, as an S_PANEL_MONEY notification.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Object = UnityEngine.Object;
using Proto;


 //宠物工具类
public class petUtils
{
    private static Dictionary<string, object> petSkillData = null;

    public static string countCurrentExp(int skill_id, int Lvl, int exp)
    {
        // The skill config is loaded on first use and reused by later calls.
        if (petSkillData == null)
        {
            petSkillData = MountEvolutionConfig.getSkillConfig();
        }
        int count = Lvl - 1;
        int all = exp;
        if (count > 0)
        {
            // Adds the update value of every level below Lvl to exp. For Lvl 3 and exp 50, the
            // values at keys id.update.2 and id.update.1 are added. A Lvl of 1 or less returns exp
            // unchanged.
            for (int i = 0; i < count; i++)
            {
                all += JsonUtil.getInt(petSkillData, "" + skill_id + ".update." + (count - i));
            }
        }
        return all.ToString();
    }


    public static bool isPlayingSoulEffect = false;

    public static void requestMoney(int itemId, int count, int money)
    {
        Proto.Proto11400152 pro = new Proto.Proto11400152();
        pro.item_list = new List<ProtoItem>();
        ProtoItem p1 = new ProtoItem();
        p1.id = itemId;
        p1.amount = count;
        pro.item_list.Add(p1);
        pro.money = new ProtoMoney();
        pro.money.copper = money;
        AppFacade.getInstance().SendNotification("S_PANEL_MONEY", pro);

    }
}
