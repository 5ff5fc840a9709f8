/*
 * Handles team messages for the client and sends team requests to the server. The constructor
 * subscribes one private handler per server message id, and the public s-methods send requests
 * over the "default" connection. Most handlers check the ByteCode error code and deserialize the
 * body into the matching Proto type. They then update the shared PlayerData teamVo (hasTeam,
 * isLeager, mems, requestList) and send a facade notification so views can refresh. The proxy must
 * be constructed before team messages arrive, because listeners are registered only there.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 功能说明:组队代理类
/// </summary>
namespace AssemblyCSharp
{
	class TeamProxy:Proxy
	{
		//协议监听类
		IConnection con;

		/// <summary>
		/// Key under which the facade registers and looks up this proxy; it is passed to the base
		/// constructor.
		/// </summary>
		public static string NAME = "TeamProxy";
		
		public TeamProxy():base(NAME)
		{
			// The connection is fetched once here and reused by every s-method; later changes to
			// the "default" connection are not picked up.
			con = ConnectionManager.getConnection("default");
			//添加事件监听
			MsgUtil.addEventListener("80400306", rTeamInfo);
			// Each id maps to exactly one handler, and every handler receives the raw ByteCode as
			// object and casts it itself.
			MsgUtil.addEventListener("80400308", rExitTeamInitiative);
			MsgUtil.addEventListener("80400309", rAddToTeam);
			MsgUtil.addEventListener("80400310", rAddToTeamTip);
			MsgUtil.addEventListener("80100402", rRequestList);
			MsgUtil.addEventListener("80400311", rTimeOutTeam);
			MsgUtil.addEventListener("80400403", rChangeMemberId);
			MsgUtil.addEventListener("50100301", rOpenTeam);					//队长创建队伍
			MsgUtil.addEventListener("50100302", rCreateTeam);					//玩家创建队伍
			MsgUtil.addEventListener("50100303", rChangeToLeager);				//转让队长
			MsgUtil.addEventListener("50100304", rTeamOut);						//踢出队伍
			MsgUtil.addEventListener("50100306", rExitTeam);						//退出队伍
			MsgUtil.addEventListener("80400401", rUpdateTeamer);				//队友信息更新
			MsgUtil.addEventListener("80400404", rUpdateTeamerApper);				//队友信息出现
			MsgUtil.addEventListener("80400406", rUpdateTeamerMove);				//队友信息移动
			MsgUtil.addEventListener("80400405", rUpdateTeamerDisapper);				//队友信息消失
			MsgUtil.addEventListener("50100406", rApplyInTeam);					//申请归队成功返回
			MsgUtil.addEventListener("50100408", rInviterBack);					//申请归队请求响应成功返回
		}
		/// <summary>
		/// The TeamMemVo carries only id, hp and maxHp, so receivers of "updateTeammerBlood" must
		/// match the member by id; the cached mems list is not changed here.
		/// </summary>
		private void rUpdateTeamer(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				Proto.Proto80400401 Proto80400401 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400401)) as Proto.Proto80400401;
				
				TeamMemVo teamMem = new TeamMemVo();
				teamMem.id = Proto80400401.fighter_id;
				teamMem.hp = Proto80400401.blood;
				teamMem.maxHp = Proto80400401.max_blood;
				AppFacade.getInstance().SendNotification("updateTeammerBlood", teamMem);
			}
		}
		/**
		 * 申请列表,这个消息可能返回多次
		 * */
		private void rRequestList(object bc){
			// Each message appends one applicant to requestList, so the list grows across repeated
			// messages; nothing here filters duplicates, so the same role id can be added twice.
			Proto.Proto80100402 Proto80100402 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80100402)) as Proto.Proto80100402;
			
			Proto.ProtoTeamer requestTeamer = Proto80100402.applicant;
			TeamMemVo teamMem = new TeamMemVo();
			teamMem.name = requestTeamer.role_name;
			teamMem.id = requestTeamer.role_id;
			teamMem.lv = requestTeamer.role_level;
			teamMem.fighting = requestTeamer.role_force;
			teamMem.career = requestTeamer.role_career;
			teamMem.gender = requestTeamer.role_sex;
			
			PlayerData.getInstance().data.teamVo.requestList.Add(teamMem);
			SendNotification("teamRequestUpdate");	
		}
		/**
		 * 接收队伍信息
		 * */
		private void rTeamInfo(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				Proto.Proto80400306 Proto80400306 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400306)) as Proto.Proto80400306;
				int no_team = Proto80400306.no_team;
				// A no_team value of 0 means the player is in a team; any other value takes the
				// reset branch below.
				if(no_team==0){
					List<Proto.ProtoTeamer> teamers = Proto80400306.teamer_set;
					Int64 leaderId = Proto80400306.leader_id;
					int team_state = Proto80400306.team_state;
				
					int _length = teamers.Count;
					Proto.ProtoTeamer _teamer = null;
					TeamMemVo _teamMem = null;
					List<TeamMemVo> _mems = new List<TeamMemVo>();
					// The local leader flag comes from comparing role ids: roleId 42 with
					// leader_id 42 sets isLeager true, and any other leader_id sets it false.
					if(PlayerData.getInstance().data.roleId == leaderId){
						PlayerData.getInstance().data.teamVo.isLeager = true;
					}else{
						PlayerData.getInstance().data.teamVo.isLeager = false;
					}
					for(int i=0;i<_length;i++){
						_teamer = teamers[i];
						_teamMem = new TeamMemVo();
						_teamMem.name = _teamer.role_name;
						_teamMem.id = _teamer.role_id;
						_teamMem.lv = _teamer.role_level;
						_teamMem.fighting = _teamer.role_force;
						_teamMem.career = _teamer.role_career;
						_teamMem.gender = _teamer.role_sex;
						_teamMem.onLine = _teamer.online_flag;
						// Each member gets its own leader flag from the same leader_id comparison,
						// so exactly the member whose id matches is marked.
						_teamMem.isLeader = leaderId == _teamMem.id;
						_mems.Add(_teamMem);
					}
					PlayerData.getInstance().data.teamVo.hasTeam = true;
					PlayerData.getInstance().data.teamVo.team_state = team_state;
					// mems is replaced with a new list, so code holding the old list no longer
					// sees the team; the same new list is also the payload of "rTeamInfo".
					PlayerData.getInstance().data.teamVo.mems = _mems;
					AppFacade.getInstance().SendNotification("rTeamInfo",_mems);
				}else{
					PlayerData.getInstance().data.teamVo.hasTeam = false;
					PlayerData.getInstance().data.teamVo.isLeager = false;
					// Clear empties the existing list in place, unlike the branch above, which
					// swaps in a new list.
					PlayerData.getInstance().data.teamVo.mems.Clear();
					AppFacade.getInstance().SendNotification("rNoTeam",true);
				}
				
			}
		}
		/**
		 * 队友信息出现
		 * **/
		private void rUpdateTeamerApper(object bc){
			// Appearance and movement both publish "sMiniMapTeamerMove"; appearance also fills
			// nickname and career, while the move handler sends only id and position.
			Proto.Proto80400404 Proto80400404 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400404)) as Proto.Proto80400404;
			UsData messageVo = new UsData();
			messageVo.roleId = Proto80400404.role_id;
			messageVo.nickname = Proto80400404.role_name;
			messageVo.career = Proto80400404.career;
			messageVo.px = Proto80400404.pixel_x;
			messageVo.py = Proto80400404.pixel_y;
			SendNotification("sMiniMapTeamerMove",messageVo);
		}
		/**
		 * 队友信息消失
		 * **/
		private void rUpdateTeamerDisapper(object bc){
			Proto.Proto80400405 Proto80400405 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400405)) as Proto.Proto80400405;
			// Only the role id is published, so the minimap side must track teammates by role id
			// to remove the right one.
			SendNotification("sMiniMapTeamerDisapper",Proto80400405.role_id);
		}
		/**
		 * 队友信息移动
		 * **/
		private void rUpdateTeamerMove(object bc){
			Proto.Proto80400406 Proto80400406 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400406)) as Proto.Proto80400406;
			UsData messageVo = new UsData();
			messageVo.roleId = Proto80400406.role_id;
			messageVo.px = Proto80400406.pixel_x;
			messageVo.py = Proto80400406.pixel_y;
			SendNotification("sMiniMapTeamerMove",messageVo);
		}
		
		/**
		 * 获取组队信息
		 * type=0 不更新列表,type =1 更新列表
		 * */
		public void sTeamInfo(int type){
			// Any type other than 0, not only 1, takes the else branch and sends 10100301.
			BaseCmd HeadVo;
			if(type == 0){
				HeadVo = new BaseCmd(10100316);
				con.sendMsg(HeadVo);
			}else{
				HeadVo = new BaseCmd(10100301);
				con.sendMsg(HeadVo);
			}
		}
		public void sCreateTeam(){
			BaseCmd HeadVo = new BaseCmd(10100302);
			con.sendMsg(HeadVo);
		}
		
		/// <summary>
		/// Open and close are separate header-only commands with no payload, and nothing here
		/// records whether the minimap is open.
		/// </summary>
		public void sMiniMapOpen(){
			BaseCmd HeadVo = new BaseCmd(10400008);
			con.sendMsg(HeadVo);
		}
		
		public void sMiniMapClose(){
			BaseCmd HeadVo = new BaseCmd(10400009);
			con.sendMsg(HeadVo);
		}
		
		/**
		 * 队长转让
		 * **/
		public void sChangeToLeager(Int64 id){
			// Only the target role id is sent; rChangeToLeager just shows a message and leaves
			// teamVo, including isLeager, unchanged.
			Proto.Proto10100303 _proto = new Proto.Proto10100303();
			_proto.role_id = id;
			con.sendMsg<Proto.Proto10100303>(_proto);
			
		}
		private void rChangeToLeager(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				OperateAlert.getInstance().show(LanUtil.getValue("106120"));
			}
		}
		/**
		 * 踢出队伍
		 * **/
		public void sTeamOut(Int64 id){
			// rTeamOut also only shows a message, so mems keeps listing the removed member until
			// rTeamInfo replaces the list.
			Proto.Proto10100304 _proto = new Proto.Proto10100304();
			_proto.role_id = id;
			con.sendMsg<Proto.Proto10100304>(_proto);
		}
		private void rTeamOut(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				OperateAlert.getInstance().show(LanUtil.getValue("106121"));
				
			}
		}
		/**
		 * 退出队伍
		 * **/
		public void sExitTeam(){
			BaseCmd _head = new BaseCmd(10100306);
			con.sendMsg(_head);
		}
		/// <summary>
		/// On success the local state is reset to no team, just as in the other reset handlers, and
		/// views get "rNoTeam" with true.
		/// </summary>
		private void rExitTeam(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				OperateAlert.getInstance().show(LanUtil.getValue("106122"));
				PlayerData.getInstance().data.teamVo.hasTeam = false;
				PlayerData.getInstance().data.teamVo.isLeager = false;
				PlayerData.getInstance().data.teamVo.mems.Clear();
				AppFacade.getInstance().SendNotification("rNoTeam",true);
			}
		}
		/**
		 * 申请入队
		 * **/
		public void sJoinTeam(Int64 id){
			Proto.Proto10100307 _proto = new Proto.Proto10100307();
			_proto.role_id = id;
			con.sendMsg<Proto.Proto10100307>(_proto);
			
		}
		/**
		 * 申请归队
		 * **/
		public void sApplyIn(string id){
			// Nothing is sent when the id is the local player's own role id, read through
			// RolePlayer. A non-numeric id makes Int64.Parse throw before anything is sent.
			if(RolePlayer.getInstance().data.roleId == Int64.Parse(id)){
					return;
			}
			
			Proto.Proto10100406 _proto = new Proto.Proto10100406();
			_proto.leader_id = Int64.Parse(id);
			con.sendMsg<Proto.Proto10100406>(_proto);
			
		}
		/**
		 * 队长邀请,申请, 
		 * **/
		public void sApplyTeam(Hashtable data){
			// data must hold "type", whose ToString parses as an int, and "id" boxed as Int64. A
			// boxed int under "id" makes the cast throw. This matches the Hashtable shape that
			// TeamUtil.addToTeam stores in iconList.
			Proto.Proto10100310 _proto = new Proto.Proto10100310();
			_proto.respone_type = int.Parse(data["type"].ToString());
			_proto.role_id.Add((Int64)data["id"]);
			con.sendMsg<Proto.Proto10100310>(_proto);
		}
		/**
		 * 玩家邀请或同意,
		 * **/
		public void sInviteTeam(Hashtable data){
			// Takes the same Hashtable shape as sApplyTeam but sends a different Proto type.
			Proto.Proto10100309 _proto = new Proto.Proto10100309();
			_proto.respone_type = int.Parse(data["type"].ToString());
			_proto.role_id.Add((Int64)data["id"]);
			con.sendMsg<Proto.Proto10100309>(_proto);
		}
		/**
		 * 打开队伍响应
		 * **/
		private void rOpenTeam(object bc){
			// Only a failure code has an effect, resetting the state to no team; a success leaves
			// teamVo unchanged.
			if(((ByteCode)bc).getErrorCode() != 0){
			PlayerData.getInstance().data.teamVo.hasTeam = false;
			PlayerData.getInstance().data.teamVo.isLeager = false;
			PlayerData.getInstance().data.teamVo.mems.Clear();
			AppFacade.getInstance().SendNotification("rNoTeam",true);
			}
		}
		/**
		 * 创建队伍响应
		 * **/
		private void rCreateTeam(object bc){
			// A new team starts with this player as leader and an empty mems list; "rNoTeam" is
			// sent with false to signal that a team now exists.
			if(((ByteCode)bc).getErrorCode() == 0){
				OperateAlert.getInstance().show(LanUtil.getValue("106123"));
				PlayerData.getInstance().data.teamVo.hasTeam = true;
				PlayerData.getInstance().data.teamVo.isLeager = true;
				PlayerData.getInstance().data.teamVo.mems.Clear();
				AppFacade.getInstance().SendNotification("rNoTeam",false);
			}
		}
		/**
		 * 玩家离队响应
		 * **/
		private void rExitTeamInitiative(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
			// The body is deserialized only on success, and the local team state is cleared
			// whatever quit_type says.
			Proto.Proto80400308 Proto80400308 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400308)) as Proto.Proto80400308;
				
				PlayerData.getInstance().data.teamVo.hasTeam = false;
				PlayerData.getInstance().data.teamVo.isLeager = false;
				PlayerData.getInstance().data.teamVo.mems.Clear();
				AppFacade.getInstance().SendNotification("rNoTeam",true);

				// Opens the "fuBenTeam" module with -1 as its second argument, while rAddToTeamTip
				// opens the same module with 0.
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("fuBenTeam", -1, 0, null));
					
				int quit_type = Proto80400308.quit_type;
				// Only quit_type 0 shows a message; other values clear the state without any
				// alert.
				if(quit_type==0){//自行离队
					OperateAlert.getInstance().show(LanUtil.getValue("106124"));
				}
			}
		}
		/**
		 * 玩家成功加入队伍响应,用于刷新面板显示
		 * **/
		private void rAddToTeam(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				Proto.Proto80400309 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400309)) as Proto.Proto80400309;
			
				int type = proto.oper_type;
				Int64 id = proto.role_id;
				string name = proto.role_name;
				// Hands off to TeamUtil.addToTeam, which queues the entry in iconList and asks for
				// the team icon to be shown.
				TeamUtil.addToTeam(type,id,name,proto.role_level,proto.fight_force);
			}
		}
		/**
		 * 对方提示接受或拒绝组队响应消息
		 * **/
		private void rAddToTeamTip(object bc){
			
			if(((ByteCode)bc).getErrorCode() == 0){
				Proto.Proto80400310 Proto80400310 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400310)) as Proto.Proto80400310;
			
				// Types 1 and 0 with result 0 show the same text prefixed by oper_name; other
				// results for those types show nothing.
				int type = Proto80400310.oper_type;
				int result = Proto80400310.oper_result;
				string name = Proto80400310.oper_name;
				//如果是邀请
				if(type == 1 && result == 0){
					OperateAlert.getInstance().show(name+LanUtil.getValue("106125"));
				}
				//如果是申请
				if(type == 0 && result == 0){
					OperateAlert.getInstance().show(name+LanUtil.getValue("106125"));
				}
				
				// Type 2 opens the "fuBenTeam" module whatever oper_result is.
				if(type == 2){
					SendNotification("menuOpen",new ModuleParam("fuBenTeam", 0, 0, null));
				}
		
			}
		}
		/// <summary>
		/// Rewrites the id of every member whose id equals src_id. No notification is sent, and
		/// requestList and TeamUtil.iconList keep the old id.
		/// </summary>
		private void rChangeMemberId(object bc){
			Proto.Proto80400403 Proto80400403 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400403)) as Proto.Proto80400403;
			Int64 src_id = Proto80400403.src_id;
			TeamVo teamData=PlayerData.getInstance().data.teamVo;
			TeamMemVo _teamMem;
			int _length2 = teamData.mems.Count;
			for(int j=0;j<_length2;j++){
			 	_teamMem = teamData.mems[j];
				if(_teamMem!=null && _teamMem.id == src_id)
					_teamMem.id = Proto80400403.new_id;
			}
		}
		/**
		 * 申请超时
		 * **/
		private void rTimeOutTeam(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				Proto.Proto80400311 Proto80400311 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto80400311)) as Proto.Proto80400311;
				Int64 _roleId = Proto80400311.role_id;
				// The pending tip is removed from TeamUtil.iconList first. This can hide the team
				// icon when that list becomes empty, even if the role is not in requestList.
				TeamUtil.removeTip(_roleId);
				List<TeamMemVo> __requestList =PlayerData.getInstance().data.teamVo.requestList;
				if(__requestList!=null)
				{
					TeamMemVo _teamMem;
					int i = 0;
					int _length2 = __requestList.Count;
					for(i=0;i<_length2;i++)
					{
			 			_teamMem = __requestList[i];
						if(_teamMem!=null && _teamMem.id == _roleId)
						{
							// Only the first match is removed, and the break stops the loop from
							// indexing past the shortened list. The reassignment below writes back
							// the same list object.
							__requestList.RemoveAt(i);
							PlayerData.getInstance().data.teamVo.requestList  = __requestList;
							AppFacade.getInstance().SendNotification("teamRequestUpdate");	
							break;
						}
					}
				}
			}
		}
		/**
		 * 申请归队响应
		 * */
		private void rApplyInTeam(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				OperateAlert.getInstance().show(LanUtil.getValue("106126"));
			}
		}
		/**
		 * 申请归队请求响应
		 * */
		private void rInviterBack(object bc){
			if(((ByteCode)bc).getErrorCode() == 0){
				Proto.Proto50100408 Proto50100408 = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto.Proto50100408)) as Proto.Proto50100408;
			
				Int64 _roleId;
				int i=0;
			 	// For each returned role id, the first matching request is removed. The inner
			 	// count is read again for each id, so earlier removals are accounted for. Example:
			 	// requestList [A, B, C] with role_id [B, C] leaves [A].
			 	int _length1 = Proto50100408.role_id.Count;
				List<TeamMemVo> __requestList =PlayerData.getInstance().data.teamVo.requestList;
			 	 for(i=0;i<_length1;i++){
					 _roleId = Proto50100408.role_id[i];
					 if(__requestList!=null)
					 {
						TeamMemVo _teamMem;
						int j = 0;
						int _length2 = __requestList.Count;
						for(j=0;j<_length2;j++)
						{
			 				_teamMem = __requestList[j];
							if(_teamMem!=null && _teamMem.id == _roleId)
							{
								__requestList.RemoveAt(j);
								break;
							}
						}
					 }
				 }
				// The update is sent once after all removals, even when no id matched.
				PlayerData.getInstance().data.teamVo.requestList  = __requestList;
				AppFacade.getInstance().SendNotification("teamRequestUpdate");	
			}
		}
	}
}
