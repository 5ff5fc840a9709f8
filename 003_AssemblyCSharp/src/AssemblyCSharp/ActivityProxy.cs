/*
 * Client side of the activity protocol: it sends requests on the default connection and handles
 * the matching replies by updating ActivityUtil's shared state and sending PureMVC notifications.
 * The list request replaces the whole activity dictionary, while single-activity replies and
 * pushed state changes merge into it. A click either goes to a local notification for three
 * special activities or round-trips through the server, and the server's reply then opens the
 * activity through ActivityUtil.openActivity. Replies with a nonzero error code are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;
using ProtoBuf;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	public class ActivityProxy : Proxy
	{
		public static string NAME = "ActivityProxy";
		private IConnection con;
		private const int topWarId = 100000030;
		private const int selfDeliveryId = 100000031;

		/// <summary>
		/// Listeners are registered here, so replies that arrive before the proxy is constructed
		/// are not handled.
		/// </summary>
		public ActivityProxy():base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			MsgUtil.addEventListener("50100201",new MsgUtil.funcDelegate(rGetActivityListInfo));
			MsgUtil.addEventListener("50100202",new MsgUtil.funcDelegate(rGetActivityInfo));
			MsgUtil.addEventListener("50100203",new MsgUtil.funcDelegate(rClickActivity));
			MsgUtil.addEventListener("81401201", new MsgUtil.funcDelegate(ActivityState));
			//发码爆击活动
			MsgUtil.addEventListener("81401202", new MsgUtil.funcDelegate(r49YouQQ));
			//请求趋向天界资格
			MsgUtil.addEventListener("50401201",new MsgUtil.funcDelegate(rGetTowardsWelkinQualification));
		}
		//请求趋向天界资格
		public void sGetTowardsWelkinQualification()
		{
			BaseCmd msg = new BaseCmd(10401201);
			con.sendMsg(msg);
		}
		//返回请求趋向天界资格结果
		private void rGetTowardsWelkinQualification(object evt)
		{

			// Flags are stored and "r_GetTowardsWelikinQulify" is sent before any branch runs.
			// When the event is open, a qualified player with no ActivityWindow instance is
			// entered; an unqualified player with no such window and a nonzero bet_ui gets tab 1
			// of the window. Otherwise, a bet_ui of 0 shows an alert. A qualified player while
			// ActivityWindow exists with a nonzero bet_ui gets no further action.
			if(((ByteCode)evt).getErrorCode() == 0)
			{
				Proto50401201 p = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto50401201)) as Proto50401201; 
				TowardsWelkinVO.isCanJoin = p.qualified == 0 ? false : true;
				TowardsWelkinVO.isOpen = p.is_open == 0 ? false : true;
				AppFacade.getInstance().SendNotification("r_GetTowardsWelikinQulify");
				if(TowardsWelkinVO.isOpen)
				{
					if(TowardsWelkinVO.isCanJoin && ActivityWindow.instance == null){
						AppFacade.getInstance().SendNotification("s_EnterTowardsWelkin");
					}
					else if(!TowardsWelkinVO.isCanJoin &&ActivityWindow.instance == null && p.bet_ui != 0){
						AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TowardsWelkinWindow",0,1));
					}
					else if(p.bet_ui == 0)
					{
						OperateAlert.getInstance().show(LanUtil.getValue(101120));
					}
				}
			}
		}

		//请求活动列表
		public void sGetActivityListInfo()
		{
			BaseCmd msg=new BaseCmd(10100201);
			con.sendMsg(msg);
		}

		//返回活动列表
		private void rGetActivityListInfo(object evt)
		{
			if(((ByteCode)evt).getErrorCode() == 0){
				Proto50100201 p = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto50100201)) as Proto50100201; 
				Hashtable sendData=new Hashtable();
				List<object> actList=new List<object>();
				// A fresh dictionary is created, so ids missing from this reply drop out of
				// ActivityUtil.actList.
				ActivityUtil.actList = new Dictionary<int, ActivityListVO>();
				ActivityListVO list;
				for (int i = 0; i < p.activity_info_list.Count; i++)
				{
					ProtoActivityInfo proto = p.activity_info_list[i];
					list=new ActivityListVO();
					list.index = proto.activity_id;
					list.state = proto.activity_state;
					list.condition = proto.condition_met;
					list.isFlashing = Convert.ToBoolean(proto.icon_bling);
					list.currTimes = proto.finish_times;
					list.cycle_left = proto.cycle_left;
					list.vip_time = proto.vip_times;

					if(list.index == selfDeliveryId){
						ActivityUtil.isSelfDouble = list.state == 2;
					}
					actList.Add(list);

					// A repeated id overwrites the earlier dictionary entry but stays twice in the
					// notified list.
					ActivityUtil.actList[list.index] = list;		//新增的
				}
				sendData["list"] = actList;					//新增的
	            SendNotification("rGetActivityListInfo", sendData);
			}
		}

		//请求单个活动
		public void sGetActivityInfo(int actID)
		{
			Proto10100202 p = new Proto10100202();
			p.activity_id = actID;
			con.sendMsg(p);
		}

		private void rGetActivityInfo(object evt)
		{
			if(((ByteCode)evt).getErrorCode() == 0)
			{
				// Updates one entry in place without clearing the dictionary; cycle_left is not
				// copied here.
				Proto50100202 p = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto50100202)) as Proto50100202; 
				Hashtable sendData=new Hashtable();
				List<ActivityListVO> actList=new List<ActivityListVO>();
				ProtoActivityInfo proto = p.activity_info;
				ActivityListVO list=new ActivityListVO();
				list.index = proto.activity_id;
				list.state = proto.activity_state;
				list.condition = proto.condition_met;
				list.isFlashing = Convert.ToBoolean(proto.icon_bling);
				list.currTimes = proto.finish_times;
				list.vip_time = proto.vip_times;
				actList.Add(list);

				sendData["refreshList"]=actList;

				ActivityUtil.actList[list.index] = list;  // 新增

				SendNotification("rGetActivityInfo", sendData);
			}
		}

		//点击活动项
		public void sClickActivity(int actID)
		{
			// These three ids are handled through local notifications and never reach the server
			// through this request.
			if(actID == TowardsWelkinVO.activityId)
			{
				AppFacade.getInstance().SendNotification("s_GetTowardsWelikinQulify");
			}
			else if(actID == topWarId)
			{
				AppFacade.getInstance().SendNotification("sEnterTopWar");
			}
			else if(actID == selfDeliveryId)
			{
				AppFacade.getInstance().SendNotification("sEnterSelfDelivery");
			}
			else
			{
				Proto10100203 p = new Proto10100203();
				p.activity_id = actID;
				con.sendMsg(p);
			}
		}

		//返回点击活动结果
		private void rClickActivity(object evt)
		{
			if(((ByteCode)evt).getErrorCode() == 0)
			{
				Proto50100203 p = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto50100203)) as Proto50100203; 
				SendNotification("rClickActivity",p.activity_id.ToString());
				// The server's echoed id, not the clicked id, decides which activity opens.
				ActivityUtil.openActivity(p.activity_id.ToString());
			}
		}

		//领取超级vip  81401202
		private void r49YouQQ(object evt)
		{
			if(((ByteCode)evt).getErrorCode() != 0)
				return;
			
			Proto81401202 p = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto81401202)) as Proto81401202;
			// The qq value is stored on the window's static field before the notification, so the
			// window can read it when it reacts.
			ExtremeVIPWindow.qq = p.qq;
			AppFacade.getInstance().SendNotification("rVipUpgrade");// 获得超级VIP
		}

		private void ActivityState(object evt)
		{
			if(((ByteCode)evt).getErrorCode() == 0)
			{
				// Pushed state changes: they merge into ActivityUtil.actList without clearing it,
				// and id 100000038 is skipped entirely.
				Proto81401201 p = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto81401201)) as Proto81401201; 
				Hashtable sendData=new Hashtable();
				List<ActivityListVO> actList=new List<ActivityListVO>();
				ActivityListVO list;
				int activityNum = 0;
				for (int i = 0; i < p.activity_info.Count; i++)
				{
					ProtoActivityInfo proto = p.activity_info[i];
					if( 100000038== proto.activity_id){//发码复刻
						continue;
					}
					list=new ActivityListVO();
					list.index = proto.activity_id;
					list.state = proto.activity_state;
					list.condition = proto.condition_met;
					list.isFlashing = Convert.ToBoolean(proto.icon_bling);
					list.currTimes = proto.finish_times;
					list.left_time = proto.left_time;
					if(list.index == selfDeliveryId){
						ActivityUtil.isSelfDouble = list.state == 2;
					}
					actList.Add(list);
					ActivityUtil.actList[list.index] = list;		//新增的

					// 宝箱。----特殊处理。 远征
					if(list.index == 100000022 ){
						// State 2 enables the OPENBOX function and state 3 opens OPENBOX on tab 2.
						if(list.state == 2 ){// 有资格进入
							MainWinUtil.OpenFunction("OPENBOX",true);
						}
						if(list.state == 3){
							// 打开宝箱
							AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("OPENBOX",0,2));
						}
					}

					//是否开放兑换金币 boss
					if(list.index == 100000042){
						list.rand_scene1 = proto.rand_scene1;
						list.rand_scene2 = proto.rand_scene2;
					}
				}
				sendData["refreshList"]=actList;
				// 刷新列表，新增活动，删除，活动
				SendNotification("updateActivityList", sendData);

				// 活动 有闪烁的时候红点 98596
				Hashtable sendActivityIconData=new Hashtable();
				int activityNumNoFlag = 0;
				// Skips four ids. The first remaining entry with icon_bling 1 sends the effect
				// with value 1 and returns. If none blinks but at least one was counted, the value
				// of activityNum is sent, and activityNum is still 0 here. For example, [100000022
				// blinking, another id not blinking] sends 0. A reply containing only skipped ids
				// sends nothing.
				for (int i = 0; i < p.activity_info.Count; i++)
				{
					ProtoActivityInfo proto = p.activity_info[i];
					if( 100000021==proto.activity_id|| 100000022==proto.activity_id ||100000032==proto.activity_id || 100000038==proto.activity_id ){// 魔神 和 宝箱 个 竞价  ps：加强boss 1级跳
						continue;
					}
					activityNumNoFlag += 1;
					if(proto.icon_bling == 1){
						sendActivityIconData["icon_bling"] = 1;
						sendActivityIconData["name"] = "activity";
						SendNotification("playWinMainIconEffects",sendActivityIconData);
						return;
					}
				}
				if(activityNumNoFlag !=0 )
				{
					sendActivityIconData["icon_bling"] = activityNum;
					sendActivityIconData["name"] = "activity";
					SendNotification("playWinMainIconEffects",sendActivityIconData);
				}

			}
		}







	}
}
