/*
 * Sends the welfare requests over the default connection and handles their replies, which the
 * constructor registers on MsgUtil by reply id; each id here is its request id with the leading 1
 * changed to 5. A reply handler returns at once when the frame's error code is not zero. Otherwise
 * it decodes the body, stores the fields in WelfareUtil's static state and sends the notification
 * the window listens for. The restore and code-redeem replies are not decoded; a successful one
 * only sends the matching list request again.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;

namespace AssemblyCSharp
{
	/// <summary>
	/// Welfare messages (11401401 on): replies are kept in WelfareUtil, then the notification the
	/// WelfareWindow's panel waits for is sent.
	/// </summary>
	public class WelfareProxy : Proxy
	{
		public static string NAME = "WelfareProxy";
		/// <summary>
		/// Fetched once in the constructor; every request below is sent through it.
		/// </summary>
		private IConnection con;

		public WelfareProxy() : base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			// Handlers are registered only here, so they are live from construction on. MsgUtil
			// calls each one with the received frame's ByteCode.
			MsgUtil.addEventListener("51401401", rGetWelfareItems);
			MsgUtil.addEventListener("51401402", rGetWelfare);
			MsgUtil.addEventListener("51401403", rGetWelfareIndex);
			MsgUtil.addEventListener("51401441", rGetActivityData);
			MsgUtil.addEventListener("51401421", rGetAllExpRestoreInfo);
			// The single and the all-at-once restore replies share one handler.
			MsgUtil.addEventListener("51401412", rExpRestore);
			MsgUtil.addEventListener("51401413", rExpRestore);
			MsgUtil.addEventListener("51401431", rGetGiftPackList);
			MsgUtil.addEventListener("51401414", rGetGiftByCode);
		}

		//福利列表项
		public void sGetWelfareItems()
		{
			con.sendMsg(new BaseCmd(11401401));
		}

		private void rGetWelfareItems(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) return;
			Proto51401401 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401401)) as Proto51401401;
			// A new list replaces the previous entries rather than adding to them.
			WelfareUtil.contentItems = new List<object>(msg.item_list.ToArray());
			WelfareUtil.notice_num = msg.notice_num;
			SendNotification("setContentData");
		}

		//每日签到信息
		public void sGetWelfare()
		{
			con.sendMsg(new BaseCmd(11401402));
		}

		private void rGetWelfare(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) return;
			Proto51401402 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401402)) as Proto51401402;
			WelfareUtil.currentIndex = msg.cur_index;
			WelfareUtil.award = msg.award;
			WelfareUtil.currentCycle = msg.cycle;
			WelfareUtil.showCheckPointLink = msg.show_link;
			SendNotification("setDailySignPanelData");
			// The panel is redrawn from the WelfareUtil fields set above, and then the score label
			// is updated from the same reply.
			SendNotification("setSignScoreLabel", msg.score);
		}

		//今日签到
		public void sGetWelfareIndex()
		{
			con.sendMsg(new BaseCmd(11401403));
		}

		private void rGetWelfareIndex(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) return;
			// The body is not decoded. Success alone sets WelfareUtil.award to 1 and sends the
			// same 1 to setBtnEnable.
			WelfareUtil.award = 1;
			SendNotification("setBtnEnable", 1);
		}

		//活跃度
		public void sGetActivityData()
		{
			con.sendMsg(new BaseCmd(11401441));
		}

		private void rGetActivityData(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) return;
			Proto51401441 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401441)) as Proto51401441;
			WelfareUtil.currentLiveness = msg.liveness;
			WelfareUtil.received_award_list = msg.received_award_list;
			SendNotification("rGetActivityData");
		}

		//经验找回信息
		public void sGetAllExpRestoreInfo()
		{
			con.sendMsg(new BaseCmd(11401421));
		}

		private void rGetAllExpRestoreInfo(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) return;
			Proto51401421 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401421)) as Proto51401421;
			WelfareUtil.expRestoreList = msg.restore_list;
			SendNotification("showRestorePanelData");
		}

		//单个找回
		public void sGetOneExpRestore(int activityId, int restoreType)
		{
			Proto11401412 msg = new Proto11401412();
			msg.activity_id = activityId;
			msg.restore_type = restoreType;
			con.sendMsg(msg);
		}

		//一键找回
		public void sGetAllExpRestore(int restoreType)
		{
			Proto11401413 msg = new Proto11401413();
			msg.restore_type = restoreType;
			con.sendMsg(msg);
		}

		/// <summary>After a restore the list is asked for again, so the restored entries go.</summary>
		private void rExpRestore(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
				sGetAllExpRestoreInfo();
		}

		//礼包列表
		public void sGetGiftPackList()
		{
			con.sendMsg(new BaseCmd(11401431));
		}

		private void rGetGiftPackList(object bc)
		{
			if ((bc as ByteCode).getErrorCode() != 0) return;
			Proto51401431 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401431)) as Proto51401431;
			List<object> list = new List<object>();
			// The map is cleared before the loop, so packs missing from this reply lose their item
			// lists. Each pack in the reply maps its id to its items, and the GiftVo keeps only
			// the summary fields.
			WelfareUtil.giftDetailList.Clear();
			for (int i = 0; i < msg.gift_list.Count; i++)
			{
				ProtoMediaGiftDef def = msg.gift_list[i];
				GiftVo vo = new GiftVo();
				vo.id = def.id;
				vo.name = def.name;
				vo.desc = def.desc;
				vo.type = def.type;
				vo.count = def.count;
				vo.left_times = def.left_times;
				vo.icon_id = def.icon_id;
				WelfareUtil.giftDetailList[def.id] = def.items;
				list.Add(vo);
			}
			// The list holds one GiftVo for each pack, in reply order, and WelfareMediator passes
			// it to setGiftPackList.
			SendNotification("setGiftPackList", list);
		}

		//激活码领取礼包
		public void sGetGiftByCode(string code)
		{
			Proto11401414 msg = new Proto11401414();
			msg.code = code;
			con.sendMsg(msg);
		}

		/// <summary>A redeemed code changes the packs' left times, so the list is asked for again.</summary>
		private void rGetGiftByCode(object bc)
		{
			if ((bc as ByteCode).getErrorCode() == 0)
				sGetGiftPackList();
		}
	}
}
