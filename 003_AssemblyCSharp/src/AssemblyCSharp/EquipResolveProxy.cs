/*
 * Sends equipment-resolve requests to the server and relays the reply. sResolveEquip turns a
 * Hashtable with "bodyEquip" and "packEquip" lists of IToolVO into a Proto11400623 of id/index
 * pairs, then sends it on the "default" connection. The listener registered in the constructor for
 * message "51400623" unpacks a Proto51400623 and broadcasts its result_item_list as
 * "r_ResolveEquip".
 */
using PureMVC.Patterns;
using Proto;
using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class EquipResolveProxy : Proxy
	{
		public static string NAME = "EquipResolveProxy";
		private IConnection con;

		public EquipResolveProxy() : base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			// The listener is added once, when the proxy is built, so replies are handled only if
			// the proxy exists before the request goes out.
			MsgUtil.addEventListener("51400623", rResolveEquip);
		}

		public void sResolveEquip(object body)
		{
			Proto11400623 pro = new Proto11400623();

			Hashtable ht = body as Hashtable;

			//身上
			List<IToolVO> list = ht["bodyEquip"] as List<IToolVO>;
			List<ProtoItem> item = new List<ProtoItem>();
			for (int i = 0; i < list.Count; i++)
			{
				ProtoItem p = new ProtoItem();
				// VO ids are strings, and int.Parse throws if one is not numeric.
				p.id = int.Parse(list[i].id);
				p.index = list[i].index;
				item.Add(p);
			}
			pro.puton_item_list = item;

			//背包
			list = ht["packEquip"] as List<IToolVO>;
			item = new List<ProtoItem>();
			for (int i = 0; i < list.Count; i++)
			{
				ProtoItem p = new ProtoItem();
				p.id = int.Parse(list[i].id);
				p.index = list[i].index;
				item.Add(p);
			}
			pro.pack_item_list = item;
			con.sendMsg<Proto11400623>(pro);
		}

		private void rResolveEquip(object evt)
		{
			// A reply with a non-zero error code sends no notification at all.
			if (((ByteCode)evt).getErrorCode() == 0)
			{
				Proto51400623 pro = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto51400623)) as Proto51400623;
				AppFacade.getInstance().SendNotification("r_ResolveEquip", pro.result_item_list);
			}
		}
	}
}
