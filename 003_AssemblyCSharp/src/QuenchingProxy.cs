/*
 * Sends one-click quenching requests and turns the server replies into notifications.
 * sQuenchingItem builds Proto11400618 from the Hashtable keys "color", "level" and "list" and
 * sends it on the default connection. The constructor registers rQuenchingItem for message
 * 51400618. A reply with error code 0 becomes a Hashtable with "id" and, when extra attributes
 * exist, "superInfo", which is posted as "rQuenchingItem". Replies with any other error code post
 * nothing.
 */
using System;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class QuenchingProxy : Proxy
{
	public new static string NAME = "QuenchingProxy";
	private IConnection con;
	
	public QuenchingProxy():base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51400618", rQuenchingItem);
	}
	
	//一键淬炼
	public void sQuenchingItem(object obj)
	{
		Proto11400618 proto = new Proto11400618();
		var ht = obj as Hashtable;
		proto.color = Convert.ToInt32(ht["color"]);
		proto.level = Convert.ToInt32(ht["level"]);
		proto.item_list = ht["list"] as List<ProtoPackageItem>;
		con.sendMsg(proto);
	}

	//一键淬炼返回
	private void rQuenchingItem(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			var msg = (MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400618))) as Proto51400618;
			var ht = new Hashtable();
			ht["id"] = msg.item_id;
			if (msg.extras_attr != null)
			{
				var list = new List<EquipWashGroupVO>();
				for (int i = 0; i < msg.extras_attr.equip_polish_info.Count; i++)
				{ 
					EquipWashGroupVO vo = new EquipWashGroupVO();
					vo.attribute_type = msg.extras_attr.equip_polish_info[i].attr_type;
					vo.color = msg.extras_attr.equip_polish_info[i].color;
					vo.currPro = msg.extras_attr.equip_polish_info[i].cur_value;
					vo.index = msg.extras_attr.equip_polish_info[i].lock_index;
					// The minimum and maximum come from the first two entries under
					// "13.ex_proper_data.<attribute type>"; if that entry is missing, both stay
					// unset.
					var obj = JsonUtil.getMiniObject(IntensifyConfig.getConfig(),"13.ex_proper_data." + vo.attribute_type) as List<object>;
					if (obj != null)
					{
						vo.minPro = System.Convert.ToInt32(obj[0]);
						vo.maxPro = System.Convert.ToInt32(obj[1]);
					}
					list.Add(vo);
				}
				ht["superInfo"] = list;
			}
			AppFacade.getInstance().SendNotification("rQuenchingItem", ht);
		}
	}
}
