/*
 * Sends the to-orange request for one equipment item on the default connection. A successful reply
 * is relayed as the r_ToOrange notification carrying the resulting item id.
 */
using System;
using System.Collections;
using AssemblyCSharp;
using PureMVC.Patterns;

public class ToOrangeProxy : Proxy
{
    public static String NAME = "ToOrangeProxy";
    IConnection con;

    public ToOrangeProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("51400622", rToOrange);
    }

    //合成
    internal void sToOrange(object body)
    {
        Proto.Proto11400622 item = new Proto.Proto11400622();
        Hashtable obj = body as Hashtable;
        // body must be a Hashtable with a string id and int packType, index and autoBuy values;
        // other types make the parse or unboxing casts throw.
        item.item_id = int.Parse(obj["id"] as String);
        item.pkg_type = (int)obj["packType"];
        item.pkg_index = (int)obj["index"];
        item.is_force_buy = (int)obj["autoBuy"];
        con.sendMsg<Proto.Proto11400622>(item);
    }

    private void rToOrange(object bc)
    {
        // Replies with a non-zero error code are dropped without any notification.
        if ((bc as ByteCode).getErrorCode() == 0)
        {
            Proto.Proto51400622 pro = (MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto.Proto51400622))) as Proto.Proto51400622;
            AppFacade.getInstance().SendNotification("r_ToOrange", pro.aim_item_id);
        }
    }
}
