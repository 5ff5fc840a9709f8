/*
 * Runs the client side of the friend, blacklist and foe features over the "default" connection.
 * The s methods build request protos and send them. The r handlers, bound in the constructor,
 * ignore replies with a non-zero error code, deserialize the body and turn friend entries into
 * FriendVO objects. They then store the results in PlayerData or FriendUtil and send notifications
 * for the views. Deletions pass state through FriendUtil.delType and its delete lists, which are
 * set before sending and read when the reply arrives. The foe teleport is a chain of request,
 * confirmation, position lookup and final request that shares the cost and FoeId fields.
 */
using System;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	class FriendProxy:Proxy
	{
		
		public new static string NAME = "FriendProxy";
		private IConnection con;
		
		public FriendProxy():base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			MsgUtil.addEventListener("50100150",rFriendInfo);
			MsgUtil.addEventListener("50100151",rAddToList);
			MsgUtil.addEventListener("50100152",rDelFromFriend);
			MsgUtil.addEventListener("50100153",rFindFriendInfo);
			MsgUtil.addEventListener("50100154",rFriendPushInfo);
			MsgUtil.addEventListener("80100101",rOtherAddMeTips);
			MsgUtil.addEventListener("50100155",rLookAtFriendInfo);
			
			MsgUtil.addEventListener("50401305", rGetTransmitInfo);
			MsgUtil.addEventListener("50100157", rGetFoesPos);
			
		}

		/// <summary>
		/// Decodes one friend's details and broadcasts them as rLookFriendInfo. While rAddToList
		/// has set FriendUtil.reqFriendInfoToAddFriend, it also adds the friend through FriendUtil
		/// when the reply carries a name.
		/// </summary>
		private void rLookAtFriendInfo(object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				Proto.Proto50100155 proto = MsgUtil.unSerialize(b.getBody(),typeof(Proto.Proto50100155)) as Proto.Proto50100155;
				FriendVO vo = CopyItemToVo(proto.friend_info);
				AppFacade.getInstance().SendNotification("rLookFriendInfo",vo);
				if(FriendUtil.reqFriendInfoToAddFriend && vo.name != null)
				{
					FriendUtil.addFriendByVo (vo);
				}
			}
		}
		
		/// <summary>
		/// Called by rAddToList for each newly accepted friend; the reply is handled by
		/// rLookAtFriendInfo.
		/// </summary>
		public void sLookAtFriendInfo(Int64 roleId)
		{
			Proto.Proto10100155 proto = new Proto.Proto10100155();
			proto.role_id = roleId;
			con.sendMsg(proto);
		}
		
		/// <summary>
		/// The four list requests differ only in friend_type; rFriendInfo picks the list to replace
		/// from the friend_type in the reply.
		/// </summary>
		public void sGoodFriendInfo()
		{
			Proto.Proto10100150 proto = new Proto.Proto10100150();
			proto.friend_type = FriendUtil.TYPE_GOODFRIEND;
			con.sendMsg(proto);
		}
		
		internal void sNearInfo ()
		{
			Proto.Proto10100150 proto = new Proto.Proto10100150();
			proto.friend_type = FriendUtil.TYPE_NEAR;
			con.sendMsg(proto);
		}
		
		public void sBlackInfo()
		{
			Proto.Proto10100150 proto = new Proto.Proto10100150();
			proto.friend_type = FriendUtil.TYPE_BLACK;
			con.sendMsg(proto);
		}

		internal void sFoesInfo ()
		{
			Proto.Proto10100150 proto = new Proto.Proto10100150();
			proto.friend_type = FriendUtil.TYPE_FOES;
			con.sendMsg(proto);
		}
		
		public void sFriendPushInfo()
		{
			BaseCmd cmd = new BaseCmd(10100154);
			con.sendMsg(cmd);
		}
		
		public void sDelFriend(object result)
		{
			sDel(result,FriendUtil.TYPE_GOODFRIEND);
		}
		
		public void sDelBlack(object result)
		{
			sDel(result,FriendUtil.TYPE_BLACK);
		}
		
		public void sReplyRequest(List<Int64> roleId)
		{
			Proto.Proto10100408 proto = new Proto.Proto10100408();
			proto.role_id.Add(roleId[0]);
			proto.oper_type = Convert.ToInt32(1);
			con.sendMsg(proto);
		}
		
		public void sInvite(Int64 roleId)
		{
			Proto.Proto10100405 proto = new Proto.Proto10100405();
			proto.role_id = Convert.ToInt64(roleId);
			con.sendMsg(proto);
		}
		
		/// <summary>
		/// Records the list type and ids in FriendUtil before sending, because rDelFromFriend
		/// prunes using that stored state. If result is not a List&lt;long&gt;, the request still
		/// goes out with no role ids, and the previously stored list is kept.
		/// </summary>
		private void sDel(object result,int type)
		{
			FriendUtil.delType = type;
			Proto.Proto10100152 proto = new Proto.Proto10100152();
			List<long> delList = result as List<long>;
			if(delList != null)
			{
				if(type == FriendUtil.TYPE_GOODFRIEND)
				{
					FriendUtil.delFriendList = delList;
				}
				if(type == FriendUtil.TYPE_BLACK)
				{
					FriendUtil.delBlacklist = delList;
				}
				int length = delList.Count;
				for(int i=0;i<length;i++)
				{
					proto.role_id.Add(delList[i]);
				}
			}
			proto.src_friend_type = type;
			con.sendMsg(proto);
		}
		
		/// <summary>
		/// Expects a Hashtable holding a List&lt;long&gt; under "list" and an int under "type". For
		/// the good-friend type, ids that are already friends or equal the player's own role id are
		/// dropped with an alert. For example, the list [own id, 42] sends only 42. No request is
		/// sent when nothing remains.
		/// </summary>
		public void sAddFriendToList(object result)
		{
			Hashtable arr = result as Hashtable;
			List<long> list = arr["list"] as List<long>;
			int type = (int)arr["type"];
			Proto.Proto10100151 proto = new Proto.Proto10100151();
			Int64 id;
			for(int i = 0,length = list.Count;i < length;i++)
			{
				id = list[i];
				if(type == FriendUtil.TYPE_GOODFRIEND && FriendUtil.isFriend(id))
				{
					OperateAlert.getInstance().show(LanUtil.getValue(107499));
				}
				else if(type == FriendUtil.TYPE_GOODFRIEND && id == PlayerData.getInstance().data.roleId)
				{
					OperateAlert.getInstance().show(LanUtil.getValue(107500));
				}
				else
				{
					proto.role_id.Add(id);
				}
				
			}
			proto.friend_type = type;
			if(proto.role_id.Count > 0)
			{
				con.sendMsg(proto);
			}
		}
		
		public void sFindFriend(string name)
		{
			Proto.Proto10100153 proto = new Proto.Proto10100153();
			proto.name = name;
			con.sendMsg(proto);
		}
		
		/// <summary>
		/// Rebuilds one whole list from the reply. Entries with role id 0 or an empty name are
		/// skipped, and the player's FriendList is created on first use. The reply type picks which
		/// list is replaced and which notification goes out; any type other than good friend,
		/// nearby or foe is stored as the blacklist.
		/// </summary>
		private void rFriendInfo(object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				Proto.Proto50100150 proto = MsgUtil.unSerialize(b.getBody(),typeof(Proto.Proto50100150)) as Proto.Proto50100150;
				int type = proto.friend_type;
				List<Proto.ProtoFriendInfo> list = proto.friend_list;
				List<object> fList = new List<object>();
				int length = list.Count;
				for(int i=0;i<length;i++)
				{
					if(list[i].role_id == 0 || string.IsNullOrEmpty(list[i].name))
						continue;
					fList.Add(CopyItemToVo(list[i]));
				}
				if(PlayerData.getInstance().data.friendList == null)
				{
					PlayerData.getInstance().data.friendList = new FriendList();
				}
				if(type == FriendUtil.TYPE_GOODFRIEND)
				{
					PlayerData.getInstance().data.friendList.friendList = fList;
					AppFacade.getInstance().SendNotification("rGoodFriendInfo");
				}
				else if(type == FriendUtil.TYPE_NEAR)
				{
					PlayerData.getInstance().data.friendList.nearList = fList;
					AppFacade.getInstance().SendNotification("rNearInfo");
				}
				else if(type == FriendUtil.TYPE_FOES)
				{
					PlayerData.getInstance().data.friendList.foesList = fList;
					AppFacade.getInstance().SendNotification("rFoesInfo");
				}
				else
				{
					PlayerData.getInstance().data.friendList.blackList = fList;
					AppFacade.getInstance().SendNotification("rBlackInfo");
				}
				
			}
			
		}
		
		/// <summary>
		/// Unlike rFriendInfo, this handler passes push entries on unfiltered and does not store
		/// them; they travel as the notification body.
		/// </summary>
		private void rFriendPushInfo(object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				Proto.Proto50100154 proto = MsgUtil.unSerialize(b.getBody(),typeof(Proto.Proto50100154)) as Proto.Proto50100154;
				List<Proto.ProtoFriendInfo> list = proto.friend_list;
				
				List<object> fList = new List<object>();
				for(int i=0,length = list.Count;i<length;i++)
				{
					fList.Add(CopyItemToVo(list[i]));
				}
				AppFacade.getInstance().SendNotification("rFriendPushInfo",fList);
			}
			
		}
		
		private void rOtherAddMeTips(object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				Proto.Proto80100101 proto = MsgUtil.unSerialize(b.getBody(),typeof(Proto.Proto80100101)) as Proto.Proto80100101;
				OperateAlert.getInstance().show(proto.name + LanUtil.getValue("100074"));//"已请求添加你为好友"
			}
		}
		
		/// <summary>
		/// The reply names a source and a destination list type. A good-friend destination fetches
		/// each role's details so that rLookAtFriendInfo can add them. A good-friend or blacklist
		/// source removes the ids from that list via FriendUtil, and the removed VOs are added to
		/// the destination list; for any other source, voList stays empty. A new good friend also
		/// triggers sGoodFriendInfo, the name FriendCommand turns into a fresh list request.
		/// </summary>
		private void rAddToList(object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				Proto.Proto50100151 proto = MsgUtil.unSerialize(b.getBody(),typeof(Proto.Proto50100151)) as Proto.Proto50100151;
				int src = proto.src_friend_type;//前台保存自己请求添加的类型,服务器未保存
				int des = proto.des_friend_type;
				List<Int64> list = proto.role_id;
				List<object> voList = new List<object>();
				if(des == FriendUtil.TYPE_GOODFRIEND)
				{
					FriendUtil.reqFriendInfoToAddFriend = true;
					for(int i=0,length = list.Count;i<length;i++)
					{
						sLookAtFriendInfo(list[i]);
					}
				}
				if(src == FriendUtil.TYPE_GOODFRIEND)
				{
					FriendUtil.delFriendList = list;
					voList = FriendUtil.delGoodFriend();
				}
				if(src == FriendUtil.TYPE_BLACK)
				{
					FriendUtil.delBlacklist = list;
					voList = FriendUtil.delBlack();
				}
				if(FriendUtil.currentFriendPushInfo != null)
				{
					AppFacade.getInstance().SendNotification("rDelPushFriend");
				}
				FriendUtil.addToList(voList,des);
				if(des == FriendUtil.TYPE_GOODFRIEND)
				{
					OperateAlert.getInstance().show(LanUtil.getValue("100073"));
					AppFacade.getInstance().SendNotification("sGoodFriendInfo");
				}
			}
		}
		
		/// <summary>
		/// Prunes using FriendUtil.delType and the delete list stored by sDel; the reply body is
		/// not read.
		/// </summary>
		private void rDelFromFriend(object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				if(FriendUtil.delType == FriendUtil.TYPE_GOODFRIEND)
				{
					FriendUtil.delGoodFriend();
				}
				if(FriendUtil.delType == FriendUtil.TYPE_BLACK)
				{
					FriendUtil.delBlack();
				}
				
			}
		}
		
		private void rFindFriendInfo(object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				Proto.Proto50100153 proto = MsgUtil.unSerialize(b.getBody(),typeof(Proto.Proto50100153)) as Proto.Proto50100153;
				Proto.ProtoFriendInfo info = proto.friend_info;
				FriendVO vo = CopyItemToVo(info);
				AppFacade.getInstance().SendNotification("rFindFriendInfo",vo);
			}
			
		}
		
		/// <summary>
		/// Returns null for a null entry. isOnline is true only when is_online equals 1, and the
		/// other fields are copied across under new names.
		/// </summary>
		private FriendVO CopyItemToVo(Proto.ProtoFriendInfo item)
		{
			if(item == null)
			{
				return null;
			}
			return new FriendVO()
			{
				id=item.role_id,
				factionId = item.league_id,
				priority=item.friend_type,
				vipLv=item.vip_status,
				isOnline=item.is_online == 1,	
				gender=item.sex,
				career=item.career,
				lvl=item.level,
				teamSign = item.team_status,
				name=item.name,
				intimacy=item.intimacy,
				posX=item.pixel_x,
				posY=item.pixel_y,
				distance=item.distance,
				name_color = item.name_color,
				sceneId = item.scene_id
			};
		}

		/////////////////////////transmit/////////////////////
		int cost;
		/// <summary>
		/// Starts the foe teleport. FoeId keeps the target for sGetFoesPos later in the chain, and
		/// flag 1 with the player's own role id asks for the cost and remaining uses, which arrive
		/// in rGetTransmitInfo.
		/// </summary>
		public void sGoToFoe (Int64 id)
		{
			Proto.Proto10401305 proto = new Proto.Proto10401305();
			FoeId = id;
			proto.flag = 1;
			proto.role_id = PlayerData.getInstance().data.roleId;
			
			con.sendMsg(proto);
		}
		
		/// <summary>
		/// Keeps the gold cost in cost for sTransmitFoe. With flag 1, a confirmation window whose
		/// accept calls sTransmitFoe opens while uses remain; otherwise an alert is shown. Flag 3
		/// opens the friend module menu instead, and other flags do nothing.
		/// </summary>
		void rGetTransmitInfo (object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				Proto.Proto50401305 proto = MsgUtil.unSerialize(b.getBody(),typeof(Proto.Proto50401305)) as Proto.Proto50401305;
				cost = proto.gold;
				if(proto.flag == 1)
				{
					if(proto.left_times > 0)
					{	//TIP：即将消耗由帮助提升获得的绑定银两X（X为1银 = 10绑定银两）传送至对方身边，预计还可使用X次
						MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100079"),proto.gold,proto.left_times),sTransmitFoe);
					}
					else
						OperateAlert.getInstance().show(LanUtil.getValue("100080"));//次数不足
				}
				else if(proto.flag == 3)
				{
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("friend",-1,2));
				}
			}
		}
		/// <summary>
		/// When bind gold is short, the popup still lets the player continue through sGetFoesPos.
		/// Example: bind_gold 57 rounds down to 50; with cost 80 the difference is 30, and the
		/// popup shows 3.
		/// </summary>
		public void sTransmitFoe ()
		{
			if(PlayerData.getInstance().data.moneyData.bind_gold < cost)
			{
				//当前您的绑定银两只有X（X为1银= 10绑定银两），为了达到效果请充值后再试。
				int bind_silver = PlayerData.getInstance().data.moneyData.bind_gold/10*10;//发到服务器必须是10的倍数
				int difference = DataUtils.absInt (cost - bind_silver);

				NoMoreTipsWindow.boxShow = false;
				NoMoreTipsWindow.showPopup("NoMoreBindGold",string.Format(LanUtil.getValue("100081"),difference/10,LanUtil.getValue("101912")),sGetFoesPos);
			}
			else
				sGetFoesPos();
		}
		
		/// <summary>
		/// Asks for the foe's position using the stored FoeId, then resets cost because this step
		/// ends its use.
		/// </summary>
		void sGetFoesPos ()
		{
			Proto.Proto10100157 proto = new Proto.Proto10100157();
			proto.role_id = FoeId;
			con.sendMsg(proto);
			cost = 0;
		}


		/// <summary>
		/// Target role id set by sGoToFoe, read by sGetFoesPos and cleared to 0 once rGetFoesPos
		/// sends the move request.
		/// </summary>
		Int64 FoeId;
		/// <summary>
		/// Completes the teleport by sending the same request type as sGoToFoe, now with flag 2
		/// plus the scene and pixel position from this reply.
		/// </summary>
		void rGetFoesPos (object bc)
		{
			ByteCode b = bc as ByteCode;
			if(b.getErrorCode() == 0)
			{
				Proto.Proto50100157 proto = MsgUtil.unSerialize(b.getBody(),typeof(Proto.Proto50100157)) as Proto.Proto50100157;

				Proto.Proto10401305 pro = new Proto.Proto10401305();
				pro.flag = 2;
				pro.role_id = PlayerData.getInstance().data.roleId;
				pro.scene_id = proto.scene_id;
				pro.pixel_x = proto.pixel_x;
				pro.pixel_y = proto.pixel_y;
				
				con.sendMsg(pro);
				FoeId = 0;
			}
		}
	}
}
