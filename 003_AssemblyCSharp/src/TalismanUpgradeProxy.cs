/*
 * Connects the server's talisman messages to the UI through the facade. The constructor takes the
 * default connection and registers one handler per incoming message id. Each public s-method
 * builds a request and sends it. Each r-handler acts only when the error code is 0: it
 * deserializes the body, converts it to a TalismanVo or a Hashtable, and sends the notification
 * that TalismanUpgradeMediator listens for. Nonzero error codes are dropped without any
 * notification. Both the list conversion and the upgrade reply can open the TalismanSoul function
 * once the rank grade reaches 10.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using System.Collections;
using Proto;
using UnityEngine;
public class TalismanUpgradeProxy : PureMVC.Patterns.Proxy
{
	public static string NAME = "TalismanUpgradeProxy";
        
	IConnection con;
	
	public TalismanUpgradeProxy ():base(NAME){
		con=ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51402501", rGetTalismanInfo);
		MsgUtil.addEventListener("51402502", rActivityTalisman);
		MsgUtil.addEventListener("51402503", rUpgradeTalisman);
		MsgUtil.addEventListener("51402505", rChangeTalisman);
		MsgUtil.addEventListener("80401305",IsOpenTalismanSoul);
	}

	public void sGetTalismanInfo(){
		BaseCmd bc=new BaseCmd(11402501);
		con.sendMsg<BaseCmd>(bc);
	}
	
	void rGetTalismanInfo(object bc){
		if(((ByteCode)bc).getErrorCode()==0){
			Proto51402501 msg=MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51402501)) as Proto51402501;
			List<object> list = new List<object>();
			// Server order is kept, so the window receives the list in the order the server sent
			// it.
			for(int i = 0 ;i < msg.mw_list.Count; i ++){
				ProtoMagicWeapon wp = msg.mw_list[i];
				TalismanVo vo = ProtoMagicWeaponToTalismanData(wp);
				list.Add(vo);
			}
			AppFacade.getInstance().SendNotification("rGetTalismanUpgradeInfo",list);
		}
	}
	
	public void sActivityTalisman(int id){
		Proto11402502 msg=new Proto11402502();
		msg.magicweapon_id=id;
		con.sendMsg<Proto11402502>(msg);
	}
	
	void rActivityTalisman(object bc){
		if(((ByteCode)bc).getErrorCode()==0){
			Proto51402502 msg=MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51402502)) as Proto51402502;
			// An inactive result sends no notification, so the view is left unchanged.
			if(msg.is_active){
				ProtoMagicWeapon wp = msg.mw_curr_id;
				TalismanVo vo = ProtoMagicWeaponToTalismanData(wp);
				AppFacade.getInstance().SendNotification("rActivityTalismanUpgrade",vo);
			}
		}
	}
	
	/// <summary>
	/// The Hashtable must hold an int under id and a bool under autoUse. A non-Hashtable argument,
	/// a missing key or a wrong type throws here, before anything is sent.
	/// </summary>
	public void sUpgradeTalisman(object obj){
		Proto11402503 msg=new Proto11402503();
		Hashtable ht = obj as Hashtable;
		msg.mw_id = (int)ht["id"];
		msg.auto_buy = (bool)ht["autoUse"];
		con.sendMsg<Proto11402503>(msg);
	}
	
	void rUpgradeTalisman(object bc){
		if(((ByteCode)bc).getErrorCode()==0){
			Proto51402503 msg=MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51402503)) as Proto51402503;
			Hashtable ht = new Hashtable();
			ht["id"] = msg.mw_id;
			ht["rankLvl"] = msg.rank_star_grade;
			// With no zero check, a grade of 23 gives rankGrade 3 and rankStar 3. A grade of 0
			// gives rankGrade 1 here but 0 in ProtoMagicWeaponToTalismanData.
			ht["rankGrade"] = msg.rank_star_grade / 10  + 1;
			ht["rankStar"] = msg.rank_star_grade % 10;
			ht["rankValue"] = msg.rank_star_progress;
			if(!MainWinUtil.IsOpenedFunction("TalismanSoul",false)){
				MainWinUtil.OpenFunction("TalismanSoul",(msg.rank_star_grade >= 10));
				// Button colours are reset only when the grade lands exactly on 10, the threshold
				// at which OpenFunction is passed true.
				if(msg.rank_star_grade == 10){
					if(ButtonList.instance != null)
						ButtonList.instance.ReSetBtnColor();
				}
			}
			AppFacade.getInstance().SendNotification("rUpgradeTalisman",ht);
		}
	}
	
	
	
	public void sChangeTalisman(object obj){
		Proto11402505 msg=new Proto11402505();
		Hashtable ht = obj as Hashtable;
		msg.mw_id = (int)ht["id"];
		msg.put_on = (bool)ht["isPut"];
		con.sendMsg<Proto11402505>(msg);
	}
	
	void rChangeTalisman(object bc){
		if(((ByteCode)bc).getErrorCode()==0){

			Proto51402505 msg=MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto51402505)) as Proto51402505;
			UserPlayer up=ThingUtil.getThingById(msg.role_id) as UserPlayer;
			// A role that is not found locally is skipped silently, and no notification is sent.
			if(up == null)
				return;
			up.usData.talismanId = msg.mw_id;

			// For example, mw_rank_level 10 gives talismanGrade 2.
			up.usData.talismanGrade = msg.mw_rank_level / 10+1;
			// Only the local player's own change updates PlayerData and notifies the window.
			// changeBody runs for any player found.
			if(up.data.roleId==PlayerData.getInstance().data.roleId)
			{
				PlayerData.getInstance().data.talismanGrade=up.usData.talismanGrade;
				if(PlayerInfoPanel.instance!=null)
					PlayerInfoPanel.instance.changeModel();
				PlayerData.getInstance().data.talismanId = up.usData.talismanId;
				AppFacade.getInstance().SendNotification("rChangeTalisman",msg.put_on);
			}
			up.changeBody();
		}
	}
	
	/// <summary>
	/// Rank and quality use the same scheme: tens give the grade (plus 1), units give the star, and
	/// 0 means grade 0. For example, 15 gives grade 2, star 5.
	/// </summary>
	TalismanVo ProtoMagicWeaponToTalismanData(ProtoMagicWeapon wp){
		TalismanVo vo = new TalismanVo();
		vo.id = wp.magicweapon_id;
		vo.activityState = wp.activate_state;
		vo.rankLvl = wp.rank_star_grade;
		if(wp.rank_star_grade > 0)
			vo.rankGrade = wp.rank_star_grade / 10 + 1;
		else 
			vo.rankGrade = 0;
		vo.rankStar = wp.rank_star_grade % 10;
		vo.rankValue = wp.rank_star_progress;
		vo.skillId = wp.skill_id;
		vo.skillLvl = wp.skill_level;
		vo.qualityLvl = wp.qua_star_grade;
		// The quality grade tests qua_star_grade, like the rank grade above.
		if(wp.qua_star_grade > 0)
			vo.qualityGrade = wp.qua_star_grade / 10 + 1;
		else
			vo.qualityGrade = 0;
		vo.qualityStar = wp.qua_star_grade % 10;
		vo.qualityValue = wp.qua_star_progress;
		vo.isUpgrade = true;
		// This runs once for each converted weapon, so a list reply can open TalismanSoul and
		// reset button colours several times.
		if(!MainWinUtil.IsOpenedFunction("TalismanSoul",false)){
			MainWinUtil.OpenFunction("TalismanSoul",(vo.rankLvl >= 10));
			if(ButtonList.instance != null)
				ButtonList.instance.ReSetBtnColor();
		}
		return vo;
	}
	
	/// <summary>
	/// The server flag is passed straight through, so the function can be opened or closed here
	/// regardless of rank.
	/// </summary>
	void IsOpenTalismanSoul(object bc){
		if(((ByteCode)bc).getErrorCode()==0){
			Proto80401305 msg=MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto80401305)) as Proto80401305;
			MainWinUtil.OpenFunction("TalismanSoul",msg.zhuling_open);
		}
	}
}
