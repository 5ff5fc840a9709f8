/*
 * Sends mall requests on the "default" connection and turns the replies into notifications, with
 * listeners registered in the constructor. A list reply converts each shop's items into MallItemVO
 * and stores them in mallList by shop type. It then sends that table together with the sale flag
 * and time. Purchase and direct fashion replies both send "rMallBuy". Every reply with a nonzero
 * error code is dropped silently.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Mall (ingot store) messages: one shop type's list (10100021), a purchase (10100022), a gift
/// to another player (10100023) and buying a fashion directly (10100025).
/// </summary>
public class MallProxy : Proxy
{
	public static string NAME = "MallProxy";
	private IConnection con;
	/// <summary>Lists fetched so far, keyed by shop type; MallWindow reads the tab it shows.</summary>
	private Hashtable mallList = new Hashtable();

	public MallProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("50100021", rGetMallInfo);
		MsgUtil.addEventListener("50100022", rMallBuy);
		MsgUtil.addEventListener("50100023", rMallPresent);
		MsgUtil.addEventListener("50100025", rBuyFashionDirectly);
	}

	//请求商城信息
	public void sGetMallInfo(int shopType)
	{
		Proto10100021 msg = new Proto10100021();
		msg.shop_type = shopType;
		con.sendMsg(msg);
	}

	private void rGetMallInfo(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		Proto50100021 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50100021)) as Proto50100021;
		for (int i = 0; i < msg.mall_list.Count; i++)
		{
			ProtoMallList shop = msg.mall_list[i];
			List<object> items = new List<object>();
			for (int j = 0; j < shop.item_list.Count; j++)
			{
				items.Add(toMallItem(shop.shop_type, shop.item_list[j]));
			}
			// Only the shop types in this reply are replaced; lists of other types stay from
			// earlier requests.
			mallList[shop.shop_type] = items;
		}
		Hashtable data = new Hashtable();
		data["activity_active"] = msg.activity_active;
		data["activity_time"] = msg.activity_time;
		// The same Hashtable instance is sent each time, so a receiver keeping it sees later
		// replies' lists too.
		data["mall_list"] = mallList;
		SendNotification("rGetMallInfo", data);
	}

	private MallItemVO toMallItem(int shopType, ProtoMallItem item)
	{
		MallItemVO vo = new MallItemVO();
		vo.shop_type = shopType;
		vo.index = item.item_pos;
		vo.id = item.item_id;
		vo.typeList.AddRange(item.item_type_list);
		vo.money_type = item.money_type;
		vo.base_price = item.prime_price;
		vo.curr_price = item.cur_price;
		vo.vip_price = item.vip_price;
		vo.limit_type = item.limit_condt_type;
		// A limited item carries what is left and the cap.
		if (vo.limit_type > 0 && item.limit_condt != null)
		{
			// The limit pair is read as obj_id for what is left and obj_value for the cap.
			vo.left_num = item.limit_condt.obj_id;
			vo.max_num = item.limit_condt.obj_value;
		}
		return vo;
	}

	//购买
	public void sMallBuy(Hashtable data)
	{
		Proto10100022 msg = new Proto10100022();
		// The Hashtable must hold boxed ints under these keys; a missing key unboxes null and
		// throws.
		msg.shop_type = (int)data["shop_type"];
		msg.item_id = (int)data["item_id"];
		msg.buy_amount = (int)data["item_amount"];
		con.sendMsg(msg);
	}

	private void rMallBuy(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		SendNotification("rMallBuy");
		// "refreshLeftNum" carries no body, so the window has to refresh the counts itself.
		SendNotification("refreshLeftNum");
	}

	//赠送
	public void sMallPresent(Hashtable data)
	{
		Proto10100023 msg = new Proto10100023();
		msg.shop_type = (int)data["shop_type"];
		msg.item_id = (int)data["item_id"];
		msg.buy_amount = (int)data["item_amount"];
		msg.role_name = data["player_name"] as string;
		con.sendMsg(msg);
	}

	private void rMallPresent(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		SendNotification("rMallPresent");
	}

	//直接购买时装
	public void sBuyFashionDirectly(int id)
	{
		Proto10100025 msg = new Proto10100025();
		msg.item_id = id;
		con.sendMsg(msg);
	}

	private void rBuyFashionDirectly(object bc)
	{
		if ((bc as ByteCode).getErrorCode() != 0) return;
		SendNotification("rMallBuy");
	}
}
