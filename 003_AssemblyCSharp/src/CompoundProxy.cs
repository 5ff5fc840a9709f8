/*
 * Sends and receives the two compound requests over the "default" connection. The send methods are
 * filled from plain arguments or a Hashtable. The listeners registered in the constructor
 * deserialize successful replies and republish them as the "rGetCompoundInfo" and "rCompoundItem"
 * notifications that CompoundMediator listens for.
 */
using System;
using System.Collections;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

/// <summary>
/// 合成消息代理
/// </summary>
public class CompoundProxy : Proxy
{
    public new static string NAME = "CompoundProxy";

    private IConnection con;

    public CompoundProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("51401601", rGetCompoundInfo);
        MsgUtil.addEventListener("51401602", rCompoundItem);
    }



	//************************************************ 发送

    /// <summary>
    /// 发送获取合成信息
    /// </summary>
    /// <param name="type">合成类型</param>
    public void sGetCompoundInfo(int type)
    {
        Proto11401601 msg = new Proto11401601();
        msg.shop_type = type;
        con.sendMsg<Proto11401601>(msg);
    }

    /// <summary>
    /// 接收获取合成信息
    /// </summary>
    private void rGetCompoundInfo(object bc)
    {
        // A reply with a non-zero error code is dropped, so the window gets no notification and
        // keeps its old state.
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto51401601 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51401601)) as Proto51401601;
			AppFacade.getInstance().SendNotification("rGetCompoundInfo", msg);
		}
	}

    /// <summary>
    /// 发送打造道具
    /// </summary>
    /// <param name="data">含类型、道具ID、数量、支付类型的哈希表</param>
    public void sCompoundItem(object data)
    {
        Proto11401602 msg = new Proto11401602();
        Hashtable hash = data as Hashtable;
        // The keys match the Hashtable built in CompoundWindow.OnCompoundClick. A missing key
        // gives null, which Convert.ToInt32 turns into 0.
        msg.shop_type = Convert.ToInt32(hash["type"]);
        msg.item_id = Convert.ToInt32(hash["id"]);
        msg.buy_amount = Convert.ToInt32(hash["amount"]);
        msg.pay_type = Convert.ToInt32(hash["payType"]);
        con.sendMsg<Proto11401602>(msg);
    }

    /// <summary>
    /// 接收打造道具
    /// </summary>
    private void rCompoundItem(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto51401602 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51401602)) as Proto51401602;
            // Only the type and item id are passed on; CompoundWindow.rCompoundItem compares the
            // type with the tab it is showing.
            Hashtable hash = new Hashtable();
            hash["type"] = msg.shop_type;
            hash["id"] = msg.item_id;
           
            AppFacade.getInstance().SendNotification("rCompoundItem", hash);
        }
    }
}
