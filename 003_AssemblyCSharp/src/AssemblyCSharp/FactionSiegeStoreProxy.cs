/*
 * Talks to the server for the faction siege store: it sends the store list request and turns the
 * two reply messages into notifications. A list reply becomes a list of ShopItemVO objects under
 * rGetFactionSiegeStoreInfo, and a purchase reply becomes a Hashtable under rItemData, which the
 * store window uses to refresh one cell.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;
namespace AssemblyCSharp
{
	public class FactionSiegeStoreProxy : Proxy{
		public new static string NAME = "FactionSiegeProxy";
		private IConnection con;
		/// <summary>
		/// Binds the reply handlers to their message codes once, when the proxy is built.
		/// </summary>
		public FactionSiegeStoreProxy():base(NAME){
			con = ConnectionManager.getConnection("default");
			MsgUtil.addEventListener("50101606", rGetFactionSiegeStoreInfo);
			MsgUtil.addEventListener("50101607", rBuy);
		}
		
		public void sGetFactionSiegeStoreInfo(int type){
			Proto10101606 msg = new Proto10101606();
			msg.type = type;
			
			con.sendMsg<Proto10101606>(msg);
		}
		/// <summary>
		/// Only a reply with error code 0 is forwarded, and a failed purchase reply shows no alert;
		/// the keys type and ProtoShopItem are the ones setSingleData reads back.
		/// </summary>
		private void rBuy(object evt){
			ByteCode bc = (ByteCode)evt;
			if(bc.getErrorCode() == 0){
				Proto50101607 msg = MsgUtil.unSerialize(bc.getBody(), typeof(Proto50101607)) as Proto50101607;
				Hashtable value = new Hashtable();
				value.Add("type",msg.type);
				value.Add("ProtoShopItem",msg.updated_item);
				SendNotification("rItemData",value);	
			}
		}
		
		/// <summary>
		/// Builds one ShopItemVO per item and copies the store type from the message into each.
		/// Each required material becomes a two-entry ArrayList, so need_item {obj_id 5, obj_value
		/// 3} becomes [5, 3]; an empty item list still sends an empty list.
		/// </summary>
		private void rGetFactionSiegeStoreInfo(object evt){
			ByteCode bc = (ByteCode)evt;
			if(bc.getErrorCode() == 0){
				Proto50101606 msg = MsgUtil.unSerialize(bc.getBody(), typeof(Proto50101606)) as Proto50101606;
				List<object> list = new List<object>();
				for (int i = 0; i < msg.item_list.Count; i++) {
					ProtoShopItem item = msg.item_list[i];
					ShopItemVO data = new ShopItemVO();
					data.id = item.item_id.ToString();
					data.moneyType = item.money_type;
					data.price = item.cur_money;
					data.shopType = msg.type;
					data.itemType = item.item_type;
					data.counts = item.total_amount;
					data.bind = item.bind_status;
					data.index = item.item_pos;
					data.aifuben_price = item.ai_script_score;
					data.exploit = item.exploit;
					data.buyed_counts = item.buyed_amount;
				    ArrayList materialArr = new ArrayList();
					data.materialArr = materialArr;
					for (int j = 0; j < item.need_item.Count; j++) {
						int materialId = item.need_item[j].obj_id;
						int materialNums = item.need_item[j].obj_value;
						ArrayList itemData = new ArrayList();
						itemData.Add(materialId);
						itemData.Add(materialNums);
						materialArr.Add(itemData);
					}
					list.Add(data);
				}
				SendNotification("rGetFactionSiegeStoreInfo",list);	
			}
			else{
				// A failed reply sends no notification, so the list already shown stays unchanged.
				OperateAlert.getInstance().show(LanUtil.getValue(110280));				
			}
		}
		private void rFactionSiegeSuccessEffect(object obj)
		{
			MyAlert.getInstance().showWindow(LanUtil.getValue(106906),null,US.commonStrings[5],null,0,true);
		}
	}
}
