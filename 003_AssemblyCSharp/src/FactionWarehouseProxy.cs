/*
 * Sends faction-warehouse requests to the server and turns the matching replies into UI updates.
 * The constructor takes the shared connection and registers four reply handlers. Each s-method
 * sends one request code. Each r-handler drops any reply whose error code is non-zero, then
 * deserializes the body. Replies take one of three routes: a PureMVC notification, a direct call
 * on the AskForGoodsWindow singleton, or a write to FactionWarehouseUtil's static fields.
 */
using System;
using System.Collections;
using AssemblyCSharp;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FactionWarehouseProxy : Proxy
{
    private IConnection con;

    public static string NAME = "FactionWarehouseProxy";

    public FactionWarehouseProxy() : base(NAME)
    {
        // The connection is fetched once and reused by every request method, so the connection
        // manager must already have it when this proxy is built.
        con = ConnectionManager.getConnection();
        // Each reply code is the request code with a leading 5 instead of 1, so 10100801 is
        // answered by 50100801. Handlers are registered only here, so replies that arrive before
        // this proxy is constructed are not routed by it.
        MsgUtil.addEventListener("50100801", rGetFactionWarehouseInfo);
        MsgUtil.addEventListener("50100802", rGetApplyGoodsList);
        MsgUtil.addEventListener("50100805", rGetLeftTimes);
        MsgUtil.addEventListener("50100807", rGetFactionWarehouseRecords);
    }
    internal void sGetFactionWarehouseInfo()
    {
        BaseCmd bc = new BaseCmd(10100801);
        con.sendMsg(bc);
    }
    /// <summary>
    /// body must be a boxed int holding the page index; the unboxing cast below throws
    /// InvalidCastException for any other type.
    /// </summary>
    internal void sGetApplyGoodsList(object body)
    {
        Hashtable dict = body as Hashtable;
        Proto10100802 bc = new Proto10100802();
        bc.page_index = (int)body;
        con.sendMsg(bc);
    }
    internal void sSortFactionWarehose()
    {
        BaseCmd bc = new BaseCmd(10100803);
        con.sendMsg(bc);
    }
    /// <summary>
    /// body must be a Hashtable with keys "id", "index" and "count", which is the shape
    /// PutInAndTakeOut sends. "id" goes through Convert.ToInt32, so any convertible type works.
    /// "index" and "count" are unboxed directly and must already be boxed ints.
    /// </summary>
    internal void sPutInFactionWarehouse(object body)
    {
        Hashtable dict = body as Hashtable;
        Proto10100804 bc = new Proto10100804();
        bc.item_id = Convert.ToInt32(dict["id"]);
        bc.item_index = (int)dict["index"];
        bc.item_num = (int)dict["count"];
        con.sendMsg(bc);
    }
    internal void sTakeOutFactionWarehouse(object body)
    {
        Hashtable dict = body as Hashtable;
        Proto10100805 bc = new Proto10100805();
        bc.item_id = Convert.ToInt32(dict["id"]);
        bc.item_index = (int)dict["index"];
        bc.item_num = (int)dict["count"];
        con.sendMsg(bc);
    }
    /// <summary>
    /// body is unboxed straight to long as the apply id, and opt is fixed at 1.
    /// </summary>
    internal void sCheckApplyGoods(object body)
    {
        Hashtable dict = body as Hashtable;
        Proto10100806 bc = new Proto10100806();
        bc.apply_id = (long)body;
        bc.opt = 1;
        con.sendMsg(bc);
    }
    internal void sGetFactionWarehouseRecords()
    {
        BaseCmd bc = new BaseCmd(10100807);
        con.sendMsg(bc);
    }
    internal void sOpenFactionWarehouse()
    {
        BaseCmd bc = new BaseCmd(10100808);
        con.sendMsg(bc);
    }
    internal void sCloseFactionWarehouse()
    {
        BaseCmd bc = new BaseCmd(10100809);
        con.sendMsg(bc);
    }
    //======================================================================  
    //================================服务器应答==============================  
    //======================================================================  

    private void rGetFactionWarehouseInfo(object evt)
    {
        // Replies with a non-zero error code are ignored silently, so no listener is notified of
        // the failure.
        if (((ByteCode)evt).getErrorCode() != 0) return;
        Proto50100801 vo = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50100801)) as Proto50100801;
        SendNotification("rGetFactionWarehouseInfo", vo);
    }
    private void rGetApplyGoodsList(object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0) return;
        Proto50100802 vo = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100802)) as Proto50100802;
        AskForGoodsWindow.getInstance().setApplyListPanel(vo);
    }
    /// <summary>
    /// This handles the reply to the take-out request 10100805, not a separate query. It stores the
    /// remaining count, tells listeners the take-out finished, then shows a localized alert.
    /// </summary>
    private void rGetLeftTimes(object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0) return;
        Proto50100805 vo = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100805)) as Proto50100805;
        FactionWarehouseUtil.leftTimes = vo.left_times;
        SendNotification("rTakeOutFactionWarehouse");
        OperateAlert.getInstance().show(LanUtil.getValue(110056));
    }
    private void rGetFactionWarehouseRecords(object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0) return;
        Proto50100807 vo = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100807)) as Proto50100807;
        AskForGoodsWindow.getInstance().setRecordPanel(vo);
    }
}
