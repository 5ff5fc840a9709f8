/*
 * Connects the treasure feature to the server through the default connection. Each s-method sends
 * one request. All except sTakeOutTreasureStock send a bare BaseCmd that carries only a command
 * id. The constructor registers a handler for each server message. A handler returns silently on a
 * nonzero error code; otherwise it unserializes the body into its proto type. Panel info, record
 * lists and free-draw left time are forwarded as PureMVC notifications for TreasureMediator, while
 * draw results open ChestOpenWindow directly.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class TreasureProxy : Proxy
{
    public new static string NAME = "TreasureProxy";
    private AssemblyCSharp.IConnection con;

    public TreasureProxy() : base(NAME)
    {
        // Every request method sends through this connection, which is fetched once here.
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("51400902", rTreasureItemPanelInfo); //寻宝面板信息 	
        MsgUtil.addEventListener("51400903", rDrawOnce);//抽奖一次
        MsgUtil.addEventListener("51400904", rDrawTenTimes);//抽奖10次
        MsgUtil.addEventListener("51400905", rDrawFiftyTimes);//抽奖50次
        MsgUtil.addEventListener("51400908", rTreasureRecord); //寻宝记录
        // The reply to a record request and this 81400901 message both end up as the same
        // rTreasureRecord notification.
        MsgUtil.addEventListener("81400901", aTreasureRecord); //寻宝记录
        MsgUtil.addEventListener("81400902", aFreeDrawLeftTime);//寻宝免费抽奖剩余次数
    }

    //请求开启寻宝
    internal void sOpenTreasure()
    {
        BaseCmd cmd = new BaseCmd(11400906);
        con.sendMsg<BaseCmd>(cmd);
    }
    //请求关闭寻宝
    internal void sCloseTreasure()
    {
        BaseCmd cmd = new BaseCmd(11400907);
        con.sendMsg<BaseCmd>(cmd);
    }

    //请求寻宝信息
    internal void sTreasurePanelInfo()
    {
        BaseCmd cmd = new BaseCmd(11400902);
        con.sendMsg<BaseCmd>(cmd);
    }

	//免费抽奖
	internal void sFreeDraw()
	{
		BaseCmd cmd = new BaseCmd(11400913);
		con.sendMsg<BaseCmd>(cmd);
	}

    //抽奖一次
    internal void sDrawOnce()
    {
        BaseCmd cmd = new BaseCmd(11400903);
        con.sendMsg<BaseCmd>(cmd);
    }

    //十连抽
    internal void sDrawTenTimes()
    {
        BaseCmd cmd = new BaseCmd(11400904);
        con.sendMsg<BaseCmd>(cmd);
    }
    //50连抽
    internal void sDrawFiftyTimes()
    {
        BaseCmd cmd = new BaseCmd(11400905);
        con.sendMsg<BaseCmd>(cmd);
    }

    //请求查看寻宝记录
    internal void sTreasureRecord()
    {
        BaseCmd cmd = new BaseCmd(11400908);
        con.sendMsg<BaseCmd>(cmd);
    }

    //请求取出寻宝仓库道具
    internal void sTakeOutTreasureStock(object body)
    {
        Hashtable reqData = body as Hashtable;
        Proto.Proto11400910 data = new Proto.Proto11400910();
        // The body must be a Hashtable holding int values under opt and item_index; the unboxing
        // casts throw on anything else.
        data.opt = (int)reqData["opt"];
        data.item_index = (int)reqData["item_index"];
        // Sets a shared TreasureUtil flag before sending; nothing in this class reads or clears
        // it.
        TreasureUtil.easyTakeOut = true;
        con.sendMsg<Proto.Proto11400910>(data);
    }
    //请求获取寻宝仓库道具列表
    internal void sTreasureStockInfo()
    {
        BaseCmd cmd = new BaseCmd(11400909);
        con.sendMsg<BaseCmd>(cmd);
    }

    #region "接收服务端消息"

    private void rTreasureItemPanelInfo(object evt)
    {
        // The cast and error check assume evt is a ByteCode; every handler below repeats this
        // guard.
        if ((evt as ByteCode).getErrorCode() != 0)
            return;

        Proto.Proto51400902 info = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto51400902)) as Proto.Proto51400902;
        base.SendNotification("rTreasurePanelInfo", info);
    }

    private void rDrawOnce(object evt)
    {
        if ((evt as ByteCode).getErrorCode() != 0) { return; }

        Proto.Proto51400903 info = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto51400903)) as Proto.Proto51400903;
        // The second argument tells the draw kind: 1 for one draw, 2 for ten and 3 for fifty.
        ChestOpenWindow.getInstance().showWindow(info.item_list, 1);
    }

    private void rDrawTenTimes(object evt)
    {
        if ((evt as ByteCode).getErrorCode() != 0) { return; }

        Proto.Proto51400904 info = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto51400904)) as Proto.Proto51400904;
        ChestOpenWindow.getInstance().showWindow(info.item_list, 2);
    }

    private void rDrawFiftyTimes(object evt)
    {
        if ((evt as ByteCode).getErrorCode() != 0) { return; }

        Proto.Proto51400903 info = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto51400903)) as Proto.Proto51400903;
        ChestOpenWindow.getInstance().showWindow(info.item_list, 3);
    }

    private void rTreasureRecord(object evt)
    {
        if ((evt as ByteCode).getErrorCode() != 0)
            return;

        Proto.Proto51400908 info = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto51400908)) as Proto.Proto51400908;
        // Only record_list reaches the mediator, which passes it to TreasureWindow.setRecord.
        base.SendNotification("rTreasureRecord", info.record_list);
    }

    private void aTreasureRecord(object evt)
    {
        if ((evt as ByteCode).getErrorCode() != 0)
            return;

        Proto.Proto81400901 info = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto81400901)) as Proto.Proto81400901;
        base.SendNotification("rTreasureRecord", info.record_list);
    }

    private void aFreeDrawLeftTime(object evt)
    {
        if ((evt as ByteCode).getErrorCode() != 0)
            return;

        Proto.Proto81400902 info = MsgUtil.unSerialize((evt as ByteCode).getBody(), typeof(Proto.Proto81400902)) as Proto.Proto81400902;
        // TreasureMediator lists this notification but takes no action on it.
        base.SendNotification("aFreeDrawLeftTime", info.left_time);
    }

    #endregion
}
