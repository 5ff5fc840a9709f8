/*
 * Sends equipment-wash requests to the server and turns each reply into a view notification. Each
 * s-method copies fields from a Hashtable body into a protocol message and sends it on the default
 * connection. Each r-handler unpacks its reply into a new Hashtable and publishes it under a name
 * that EquipWashMediator listens for. Replies with a non-zero error code are dropped without a
 * notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using Object = UnityEngine.Object;

namespace AssemblyCSharp
{
	public class EquipWashProxy : Proxy
	{
		public new static string NAME = "EquipWashProxy";
		/// <summary>
		/// Fetched once in the constructor; every send goes through it.
		/// </summary>
		private IConnection con;

		public EquipWashProxy () : base(NAME) {
			con = ConnectionManager.getConnection("default");
            // Reply handlers are registered at construction, so the proxy must exist before any
            // reply arrives.
            MsgUtil.addEventListener("51400620", new MsgUtil.funcDelegate(this.rEquipWashInfo));
            MsgUtil.addEventListener("51400619", new MsgUtil.funcDelegate(this.rWashEquip));
            MsgUtil.addEventListener("51400621", new MsgUtil.funcDelegate(this.rEquipWashSave));
		}
		
		
		public void sEquipWashInfo (object body){
			Hashtable data = body as Hashtable;
			EquipVO vo = data ["item"] as EquipVO;
			// If the item cannot be washed, an alert is shown and nothing is sent.
			if(!EquipWashWindow.isCanWash(vo)){
				OperateAlert.getInstance().show(LanUtil.getValue("107600"));
				return;
			}
			Proto11400620 p = new Proto11400620 ();
			// vo.id is a string here; int.Parse throws if it is not numeric.
			p.item_id = int.Parse (vo.id);
			p.item_type = vo.packType;
			p.item_index = vo.index;
			// Convert.ToInt32 turns a missing (null) is_batch into 0.
			p.is_batch = Convert.ToInt32(data["is_batch"]);
			con.sendMsg<Proto11400620> (p);
		}
		
		private void rEquipWashInfo (object evt){
			ByteCode e1 = (ByteCode)evt;

			// On a non-zero error code nothing is published, so the window is not updated.
			if (e1.getErrorCode () == 0) {
				Proto51400620 p = MsgUtil.unSerialize (e1.getBody (), typeof(Proto51400620)) as Proto51400620;
				Hashtable data = new Hashtable();
				data["id"] = p.item_id;
				data["is_batch"] = p.is_batch;
				data["info"] = p.attr_list;
				data["luckValue"] = p.luck_value;
				SendNotification("rEquipWashInfo",data);
			}
		}


		public void sWashEquip (object body){
			Proto11400619 p = new Proto11400619 ();
			Hashtable data = body as Hashtable;
			p.item_id = Convert.ToInt32(data ["id"]);
			p.item_type =  Convert.ToInt32(data ["type"]);
			p.item_index =  Convert.ToInt32(data ["index"]);
			p.is_special = Convert.ToInt32(data ["is_special"]);
			p.is_batch = Convert.ToInt32(data ["is_batch"]);
			p.is_auto_buy = Convert.ToInt32(data ["is_auto_buy"]);
			// Because of the as cast, a value that is not a List<int> becomes null.
			p.lock_list = data ["lockList"] as List<int>;
			con.sendMsg<Proto11400619> (p);
		}

		private void rWashEquip (object evt){
			ByteCode e1 = (ByteCode)evt;
			
			if (e1.getErrorCode () == 0) {
				Proto51400619 p = MsgUtil.unSerialize (e1.getBody (), typeof(Proto51400619)) as Proto51400619;
				Hashtable data = new Hashtable();
				data["id"] = p.item_id;
				data["is_special"] = p.is_special;
				data["luck_num"] = p.luck_num;
				data["washResult"] = p.equip_polish_list;
				data["costJewel"] = p.cost_jewel_amount;
				data["costLock"] = p.cost_lock_amount;
				data["moneyType"] = p.cost_money_type;
				data["moneyCount"] = p.cost_money_amount;
				// Sent through the facade singleton instead of the inherited SendNotification,
				// under the name the mediator hands to rWashEquip.
				AppFacade.getInstance().SendNotification("rEquipWash",data);
			}
		}


		public void sEquipWashSave (object data){
			Hashtable h = data as Hashtable;
			Proto11400621 p = new Proto11400621 ();
			// The direct (int) casts need boxed ints in id, is_batch and index. packIndex and type
			// go through Convert instead.
			p.item_id = (int)h ["id"];
			p.is_select = (int)h ["is_batch"];
			p.item_index =  Convert.ToInt32(h["packIndex"]);
			p.item_type =  Convert.ToInt32(h["type"]);
			// select_index is set only when is_select is 1. Otherwise it keeps the message's
			// default value.
			if(p.is_select == 1)
			p.select_index = (int)h ["index"];
			p.lock_list = h ["lockList"] as List<int>;
			con.sendMsg<Proto11400621> (p);
		}
		public void rEquipWashSave (object evt){
			ByteCode e1 = (ByteCode)evt;
			
			if (e1.getErrorCode () == 0) {
				Proto51400621 p = MsgUtil.unSerialize (e1.getBody (), typeof(Proto51400621)) as Proto51400621;
				Hashtable data = new Hashtable();
				data["id"] = p.item_id;
				// select_result reaches the window as info through rWashSave.
				data["info"] = p.select_result;
				SendNotification("rEquipWashSave",data);
			}
		}

	}
}
