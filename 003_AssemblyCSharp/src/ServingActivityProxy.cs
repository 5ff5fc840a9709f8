/*
 * Sends activity requests over one connection and handles the server replies registered by message
 * id in the constructor. Each reply handler drops replies whose error code is nonzero and
 * deserializes the rest. A reply is then either forwarded as a notification or pushed straight to
 * the open activity window that getOpenedSAWin picks from a type of 1 to 5, and a window that is
 * not open receives nothing. A successful panic buy sends a new panic info request.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using System.Collections;
using AssemblyCSharp;
using Proto;
using UnityEngine;

/// <summary>
/// 开服七日相关系统协议
/// </summary>
public class ServingActivityProxy : Proxy
{
    public new static string NAME = "ServingActivityProxy";
    /// <summary>
    /// Obtained once in the constructor and used by every send method.
    /// </summary>
    private IConnection con;
    public ServingActivityProxy() : base(NAME)
    {
        con = ConnectionManager.getConnection();

        // Reply ids pair with the request ids sent below; for example, 11400007 goes out and
        // 51400007 comes back.
        MsgUtil.addEventListener("51400007", rOpenActivity);
        MsgUtil.addEventListener("51400008", rDrawActivity);
        MsgUtil.addEventListener("51400009", rGetActivityPanelInfo);
        MsgUtil.addEventListener("80400108", showButtonsTips);
        MsgUtil.addEventListener("80400100", ShowIcon);
        MsgUtil.addEventListener("50101301", rPanicInfo);
        MsgUtil.addEventListener("50101302", rPanicBuy);
        MsgUtil.addEventListener("50100101", rGetServerFlag);
    }

    //问候鲜花
    public void askFlower()
    {
        // askFlowerWinType picks the window, and coolDown runs only while that window is open.
        if (getOpenedSAWin(ServingActivityUtil.askFlowerWinType) != null)
            getOpenedSAWin(ServingActivityUtil.askFlowerWinType).coolDown();
    }
    #region 活跃度图标状态相关
    private void showButtonsTips(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80400108 b = (MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400108))) as Proto.Proto80400108;
            // For each notify entry, the priority picks the window and act_index picks the button
            // to mark.
            for (int i = 0; i < b.notify_list.Count; ++i)
            {
                if (getOpenedSAWin(b.notify_list[i].priority) != null)
                    getOpenedSAWin(b.notify_list[i].priority).showButtonsTips(b.notify_list[i].act_index);
            }
        }
    }
    //除了活跃度排行榜之外其他模块icon状态
    private void ShowIcon(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80400100 b = (MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400100))) as Proto.Proto80400100;
            List<int> list = new List<int>();
            for (int i = 0; i < b.icon_type.Count; i++)
            {
                ProtoPairObj type = b.icon_type[i];
                // obj_value is used when it is nonzero, otherwise obj_id; the pair (id 7, value 0)
                // adds 7, while (id 7, value 12) adds 12.
                int iconType = type.obj_value != 0 ? type.obj_value : type.obj_id;
                list.Add(iconType);
            }
            AppFacade.getInstance().SendNotification("ShowIcon", list);
        }
    }
    #endregion

    #region 全服老虎机

    private void rPanicInfo(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto.Proto50101301 rc = (MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto50101301))) as Proto.Proto50101301;
            AppFacade.getInstance().SendNotification("rPanicInfo", rc);
        }
    }
    //购买成功
    private void rPanicBuy(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            // After a successful purchase, panic info is requested again so listeners get the new
            // state.
            sPanicInfo();
        }
    }

    public void sPanicInfo()
    {
        BaseCmd msg = new BaseCmd(10101301);
        con.sendMsg(msg);
    }

    public void sPanicBuy(ToolVO vo)
    {
        Proto10101302 msg = new Proto10101302();
        // vo.id is a string parsed to an int here, so a non-numeric id makes int.Parse throw.
        msg.item_id = int.Parse(vo.id);
        msg.item_num = vo.counts;
        con.sendMsg(msg);
    }
    #endregion

    internal void sOpenActivity(int id)
    {
        Proto11400007 body = new Proto11400007();
        body.act_index = id;
        con.sendMsg(body);
    }

    internal void sDrawActivityAward(object body)
    {
        Hashtable hashTable = body as Hashtable;
        // Only act_index and reward_index are read from the table; both are unboxed with (int), so
        // they must be stored as int. reward_num is always sent as 0.
        Proto11400008 body2 = new Proto11400008();
        body2.act_index = (int)hashTable["act_index"];
        body2.reward_index = (int)hashTable["reward_index"];
        body2.reward_num = 0;
        con.sendMsg(body2);
    }

    internal void sGetAllActivityPanelInfo(int body)
    {
        Proto11400009 proto = new Proto11400009();
        proto.priority = body;
        con.sendMsg(proto);
    }

    //点开某一个开服活动的回包
    private void rOpenActivity(object evt)
    {
        if (((ByteCode)evt).getErrorCode() != 0) return;
        Proto51400007 rc = (MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto.Proto51400007))) as Proto.Proto51400007;

        if (getOpenedSAWin(rc.act_detail.priority) != null)
            getOpenedSAWin(rc.act_detail.priority).setPanelInfo(rc.act_detail);
    }

    //领取某个开服活动奖励的回包
    private void rDrawActivity(object evt)
    {
        if (((ByteCode)evt).getErrorCode() != 0) return;
        Proto51400008 proto = (MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto.Proto51400008))) as Proto.Proto51400008;
        AppFacade.getInstance().SendNotification("rGetActivityAward", proto);
    }

    private void rGetActivityPanelInfo(object evt)
    {
        if (((ByteCode)evt).getErrorCode() != 0) return;
        Proto51400009 rc = (MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto.Proto51400009))) as Proto.Proto51400009;
        // An empty list returns without any update; otherwise only the first entry's priority
        // picks the window.
        if (rc.act_list.Count == 0) return;

        if (getOpenedSAWin(rc.act_list[0].priority) != null)
            getOpenedSAWin(rc.act_list[0].priority).setActivityButtonsInfo(rc);
    }

    private ServingActivityBaseWindow getOpenedSAWin(int type)
    {
        // Types 1 to 5 each map to one window class. Any other value, or a window that is not
        // open, returns null.
        ServingActivityBaseWindow window = null;
        switch (type)
        {
            case 1:
                if (OpenSAWindow.isOpen())
                    window = OpenSAWindow.getInstance();
                break;
            case 2:
                if (CombineSAWindow.isOpen())
                    window = CombineSAWindow.getInstance();
                break;
            case 3:
                if (SpanSAWindow.isOpen())
                    window = SpanSAWindow.getInstance();
                break;
            case 4:
                if (DailySAWindow.isOpen())
                    window = DailySAWindow.getInstance();
                break;
            case 5:
                if (FestivalSAWindow.isOpen())
                    window = FestivalSAWindow.getInstance();
                break;
        }
        return window;
    }
    #region 服务器标志位
    /// <summary>
    /// 领取服务器标志位
    /// </summary>
    public void sGetServerFlag()
    {
        BaseCmd data = new BaseCmd(10100101);
        con.sendMsg(data);
    }
    /// <summary>
    /// 获取服务器标志位回包
    /// </summary>
    private void rGetServerFlag(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto50100101 data = (MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100101))) as Proto50100101;
            // Only server_flag is forwarded, not the whole reply.
            AppFacade.getInstance().SendNotification("rGetServerFlag", data.server_flag);
        }
    }
    #endregion
}
