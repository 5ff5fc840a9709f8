using System;
using System.Collections.Generic;
using System.Collections;
/// <summary>
/// 队伍操作类
/// </summary>
namespace AssemblyCSharp
{
	/// <summary>
	/// Static helpers. iconList is shared by the whole client and holds one Hashtable per pending
	/// invite or request shown behind the team icon.
	/// </summary>
	public class TeamUtil
	{
		public static List<Hashtable> iconList = new List<Hashtable>();

		public TeamUtil()
		{
		}
		/// <summary>
		/// 创建组队
		/// </summary>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public static void createTeam(Int64 id){
			// A blocked scene returns before any message is sent. Otherwise sJoinTeam is sent
			// whether or not a team exists, and only the alert text differs.
			if(!canTeam()){
				OperateAlert.getInstance().show(LanUtil.getValue("106127"));
				return;
			}
			if(PlayerData.getInstance().data.teamVo.hasTeam){
				OperateAlert.getInstance().show(LanUtil.getValue("106128"));
				
			}else{
				OperateAlert.getInstance().show(LanUtil.getValue("106129"));
				
			}
			AppFacade.getInstance().SendNotification("sJoinTeam",id);
		}
		/// <summary>
		/// 现在几何世界不能组队
		/// </summary>
		/// <returns>
		/// 是否可以组队.
		/// </returns>
		private static bool canTeam(){
			if(PlayerData.getInstance().data.sceneId == 30201){//现在几何世界不能队队
				return false;
			}
			return true;
		}
		/// <summary>
		/// 指调入队,并提示面板显示
		/// </summary>
		/// <param name='type'>
		/// 类型 0是邀请 1是申请.
		/// </param>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		/// <param name='name'>
		/// 名字.
		/// </param>
		public static void addToTeam(int type,Int64 id,string name,int lvl = 0,int fighting = 0){
			// Every call adds a new entry, even for an id already queued. removeTip removes one
			// entry per call.
			Hashtable obj = new Hashtable();
			obj["type"] = type;
			obj["id"] = id;
			obj["name"] = name;
			obj["lvl"] = lvl;
			obj["fighting"] = fighting;
			iconList.Add(obj);
			IconVo iVo = new IconVo();
			iVo.type = IconPanel.ICON_TEAM;
			iVo.isRemove = false;
			
			AppFacade.getInstance().SendNotification("sShowIcon",iVo);
		}
		/// <summary>
		/// 移除佩戴面板上的对应的图标
		/// </summary>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public static void removeTip(Int64 id){
			// The break must stay: removing from iconList and then continuing the foreach throws
			// InvalidOperationException. The icon is removed whenever the list ends up empty, even
			// if no id matched.
			foreach(Hashtable obj in iconList){
				if((Int64)obj["id"]==id){
					iconList.Remove(obj);
					break;
				}
			}
			if(iconList.Count == 0){
				AppFacade.getInstance().SendNotification("sRemoveIcon",IconPanel.ICON_TEAM);
			}
		}
		/// <summary>
		/// 身份检查,指id是否为自己队伍的成员
		/// </summary>
		/// <returns>
		/// true是,false否.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public static bool isInMyTeam(Int64 id){
			bool flag = false;
			TeamVo teamData=PlayerData.getInstance().data.teamVo;
			// Returns false without a team, even if mems still holds entries.
			if(!teamData.hasTeam)return false;
			TeamMemVo _teamMem;
			int _length2 = teamData.mems.Count;
			for(int j=0;j<_length2;j++){
			 	_teamMem = teamData.mems[j];
				if(_teamMem.id == id){
					flag = true;
					break;
				}
			}
			return flag;
		}
	}
}
