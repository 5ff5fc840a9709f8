/*
 * Sends the jewel inlay message built from a Hashtable and turns its reply into an rInlayEquip
 * notification.
 */
using PureMVC.Patterns;
using AssemblyCSharp;
using System;
using System.Collections;
using System.Timers;
using ProtoBuf;
using Proto;

public class InlayProxy: Proxy
{
	private IConnection con;
	public new static string NAME=	"InlayProxy";
	public InlayProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection();
		// Replies are routed to rInlayEquip from construction onward.
		MsgUtil.addEventListener("51400617",rInlayEquip);

	}

	/// <summary>
	/// Every field is read with Convert.ToInt32, so a key missing from the Hashtable reads as null
	/// and is sent as 0.
	/// </summary>
	public void sInlayEquip(System.Object body)
	{
		Proto11400617 proto = new Proto11400617();
		Hashtable ht = body as Hashtable;
		proto.operate = Convert.ToInt32(ht["operate"]);
		proto.jewel_src_id = Convert.ToInt32(ht["jewel_src_id"]);
		proto.src_bind_status = Convert.ToInt32(ht["src_bind"]);
		proto.jewel_des_id = Convert.ToInt32(ht["jewel_des_id"]);
		proto.des_bind_status = Convert.ToInt32(ht["des_bind"]);
		proto.equip_id = Convert.ToInt32(ht["id"]);
		proto.equip_type = Convert.ToInt32(ht["type"]);
		proto.equip_index = Convert.ToInt32(ht["index"]);
		proto.is_special_hole = Convert.ToInt32(ht["isSpecial"]);
		con.sendMsg<Proto11400617>(proto);
	}
	
	/// <summary>
	/// A nonzero error code notifies with 0; a clean reply with a nonzero result sends no
	/// notification; otherwise the equipment id is passed on.
	/// </summary>
	private void rInlayEquip(System.Object evt)
	{
		if((evt as ByteCode).getErrorCode() ==0)
		{
			Proto51400617 proto = MsgUtil.unSerialize((evt as ByteCode).getBody(),typeof(Proto51400617)) as Proto51400617;
			if(proto.result == 0)
			{
				AppFacade.getInstance().SendNotification("rInlayEquip",proto.equip_id);
			}
		}
		else AppFacade.getInstance().SendNotification("rInlayEquip",0);
	}
}
