/*
 * Sends activity detail requests and award claims, and handles the three replies. Each reply
 * stores its results in WonderActivityUtil and raises a notification for the views. Detail and
 * state replies whose priority lies between 1 and ServingActivityUtil.SACount are ignored here,
 * since they belong to the serving windows. A successful claim reply triggers a fresh detail
 * request for WonderActivityUtil.lastIndex, and that reply then refreshes the panel.
 */
using UnityEngine;
using System.Collections;
using System;
using Proto;
using PureMVC.Patterns;
using AssemblyCSharp;
using Object = System.Object;

public class WonderActivityProxy : Proxy
{
    private IConnection connection;
    private bool drawing; // a claim of its own is waiting: 51400008 also answers a serving activity's claim
    public static string NAME = "WonderActivityProxy";

    public WonderActivityProxy() : base(NAME)
    {
        connection = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("51400007", rGetWonderActivityInfo);
        MsgUtil.addEventListener("51400008", rGetWonderActivityAward);
        MsgUtil.addEventListener("51400009", rGetWonderActivityState);
    }

    public void sGetWonderActivityInfo(int index)
    {
        Proto11400007 p = new Proto11400007();
        p.act_index = index;
        // The index is recorded at send time, so a later claim re-requests the activity asked for
        // most recently, and the window reselects that row.
        WonderActivityUtil.lastIndex = index;
        connection.sendMsg(p);
    }

    private void rGetWonderActivityInfo(Object data)
    {
        ByteCode byteCode = (ByteCode)data;
        if (byteCode.getErrorCode() == 0)
        {
            Proto51400007 p = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto51400007)) as Proto51400007;
            // For example, if SACount were 3, a priority of 2 would be dropped, while 0 or 4 would
            // pass on to update the panel.
            if (p.act_detail.priority >= 1 && p.act_detail.priority <= ServingActivityUtil.SACount) return; // a serving window's detail
            WonderActivityUtil.startTick = p.act_detail.start_tick;
            WonderActivityUtil.stopTick = p.act_detail.stop_tick;
            WonderActivityUtil.themeVO = WAThemeVO.ConvertPActTypeItem(p.act_detail);
            SendNotification("L_RefleshWonderActivityPanel");
        }
    }

    //奇幻活动状态: each activity's title and its awards waiting
    private void rGetWonderActivityState(Object data)
    {
        ByteCode byteCode = (ByteCode)data;
        if (byteCode.getErrorCode() == 0)
        {
            Proto51400009 p = MsgUtil.unSerialize(byteCode.getBody(), typeof(Proto51400009)) as Proto51400009;
            // Only the first entry's priority is checked, so the whole list is judged as belonging
            // to one window. An empty list passes the check and replaces both stored lists with
            // empty ones.
            if (p.act_list.Count > 0 && p.act_list[0].priority >= 1 && p.act_list[0].priority <= ServingActivityUtil.SACount) return; // a serving window's list
            WonderActivityUtil.titleList = p.act_list.ConvertAll<object>(a => a.title);
            // Both lists keep the server's order, so a title cell's index reads its title and its
            // count from the same activity.
            WonderActivityUtil.awardCountList = p.act_list.ConvertAll(a => a.reward_count);
            SendNotification("L_RefleshWonderActivityIcon", p.act_list);
        }
    }

    //领取节日活动奖励
    public void sGetWonderActivityAward(object data)
    {
        Hashtable hash = data as Hashtable;
        Proto11400008 p = new Proto11400008();
        // The hashtable must hold boxed ints under "first" for the activity index and "second" for
        // the reward index. A missing key or any other type throws before anything is sent.
        p.act_index = (int)hash["first"];
        p.reward_index = (int)hash["second"];
        drawing = true;
        connection.sendMsg(p);
    }

    private void rGetWonderActivityAward(Object data)
    {
        ByteCode byteCode = (ByteCode)data;
        // Only a successful reply arriving while the flag is set leads to a refresh. The flag is
        // cleared after every reply, whether it succeeded or not.
        if (byteCode.getErrorCode() == 0 && drawing)
        {
            sGetWonderActivityInfo(WonderActivityUtil.lastIndex);
        }
        drawing = false;
    }

}
