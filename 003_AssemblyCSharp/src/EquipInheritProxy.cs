/*
 * Sends equipment inheritance requests and turns the server reply into a facade notification. The
 * constructor takes the default connection and listens for message 51400616. rEquipInherit decodes
 * the reply and passes its item_des_id on as rEquipInherit.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;
using System.Collections;

//装备继承属性
public class EquipInheritProxy : Proxy
{
   
    public static String NAME = "EquipInheritProxy";
    private IConnection con;
    /// <summary>
    /// 初始化并绑定监听处理事件
    /// </summary>
    public EquipInheritProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("51400616", rEquipInherit);


    }

    #region 发送、请求
    internal void sEquipInherit(object body)
    {
        Proto.Proto11400616 proto = new Proto.Proto11400616();
        Hashtable ht = body as Hashtable;
        // The Hashtable needs the keys src_item, des_item, operate and autoBuy. A missing operate
        // or autoBuy is a null and throws when unboxed to int.
        proto.src_item = (ProtoPackageItem)ht["src_item"];
        proto.des_item = (ProtoPackageItem)ht["des_item"];
        proto.operate = (int)ht["operate"];
        proto.auto_buy = (int)ht["autoBuy"];
        con.sendMsg<Proto.Proto11400616>(proto);
    }
    #endregion




    #region 返回处理

    public void rEquipInherit(object evt)
    {
        // Only error code 0 is handled; replies with any other code send no notification.
        if (((ByteCode)evt).getErrorCode() == 0)
        {
            Proto51400616 protocol = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400616)) as Proto51400616;
            
            AppFacade.getInstance().SendNotification("rEquipInherit", protocol.item_des_id);
        }

    }
    #endregion
}
