/*
 * Turns the window's Hashtable requests into protocol messages on the default connection. It also
 * unpacks the matching replies, which it subscribes to in the constructor, into Hashtables for the
 * mediator. A reply with a nonzero error code is dropped, so the window hears nothing for it.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Equipment enhancement messages: the progress and costs of one piece (11400600) and an enhance
/// attempt (11400601).
/// </summary>
public class IntensifyProxy : Proxy
{
	public static string NAME = "IntensifyProxy";
	private IConnection con;

	public IntensifyProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51400600", rGetIntensifyEquipInfo);
		MsgUtil.addEventListener("51400601", rIntensifyEquip);
	}

	//请求强化信息
	public void sGetIntensifyEquipInfo(object data)
	{
		Hashtable ht = data as Hashtable;
		Proto11400600 msg = new Proto11400600();
		// The id may be stored as a string or a number, so it is parsed from its text; the other
		// keys are unboxed directly and must hold ints.
		msg.item_id = int.Parse(ht["id"].ToString());
		msg.pkg_type = (int)ht["packType"];
		msg.pkg_index = (int)ht["index"];
		con.sendMsg(msg);
	}

	private void rGetIntensifyEquipInfo(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto51400600 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400600)) as Proto51400600;
		Hashtable ht = new Hashtable();
		ht["intensifyValue"] = msg.refine_value;
		ht["costGold"] = msg.cost_gold;
		ht["costCopper"] = msg.cost_copper;
		ht["costCopperToGold"] = msg.copper_to_gold;
		ht["allGold"] = msg.all_gold;
		List<Hashtable> items = new List<Hashtable>();
		// Each cost item becomes an id/count Hashtable, so the window gets a plain list instead of
		// protocol objects.
		for (int i = 0; i < msg.cost_item.Count; i++)
		{
			Hashtable item = new Hashtable();
			item["id"] = msg.cost_item[i].obj_id;
			item["count"] = msg.cost_item[i].obj_value;
			items.Add(item);
		}
		ht["costItem"] = items;
		SendNotification("rGetIntensifyEquipInfo", ht);
	}

	//请求强化
	public void sIntensifyEquip(object data)
	{
		Hashtable ht = data as Hashtable;
		Proto11400601 msg = new Proto11400601();
		msg.item_id = int.Parse(ht["id"].ToString());
		msg.pkg_type = (int)ht["packType"];
		msg.pkg_index = (int)ht["index"];
		// The flags are unboxed as ints, so the window must put ints, not bools, in the table, or
		// the cast throws.
		msg.is_force_buy = (int)ht["autoUse"];
		msg.is_onekey = (int)ht["onekey"];
		msg.use_perfect = (int)ht["usePerfect"];
		con.sendMsg(msg);
	}

	private void rIntensifyEquip(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto51400601 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400601)) as Proto51400601;
		Hashtable ht = new Hashtable();
		ht["packType"] = msg.pkg_type;
		ht["index"] = msg.pkg_index;
		// This attempt's gain; the window adds it to the progress it shows.
		ht["intensifyValue"] = msg.add_value;
		ht["isUpgrade"] = msg.is_upgrade;
		SendNotification("rIntensifyEquip", ht);
	}
}
