/*
 * Sends level-award requests over the shared connection and turns server replies into
 * notifications. The reply listeners are registered in the constructor, and any reply with a
 * nonzero error code is dropped silently. OpenIcon also toggles the LevelAward function, reports
 * the award count and can open the window.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class LevelAwardProxy : PureMVC.Patterns.Proxy
{
	public static string NAME = "LevelAwardProxy";
	private IConnection con;
	
	
	public LevelAwardProxy():base(NAME)
	{
		con = ConnectionManager.getConnection();
		MsgUtil.addEventListener("51401451",rGetLvAwardInfo);
		MsgUtil.addEventListener("51401452",rGetAward);
		MsgUtil.addEventListener("81401406",OpenIcon);
	}
	
	public void sGetLvAwardInfo()
	{
		BaseCmd cmd = new BaseCmd(11401451);
		con.sendMsg(cmd);
	}
	
	/// <summary>
	/// Copies rewards_info into a new list before sending it as the "r_GetLvAwardInfo" body.
	/// </summary>
	private void rGetLvAwardInfo(object bc)
	{
		if( (bc as AssemblyCSharp.ByteCode).getErrorCode () == 0)
		{
			Proto51401451 pro = MsgUtil.unSerialize((bc as AssemblyCSharp.ByteCode).getBody(),typeof(Proto51401451)) as Proto51401451;
			List<ProtoLvlReward> list = new List<ProtoLvlReward>();
			for (int i = 0,len = pro.rewards_info.Count; i < len; i++) 
			{
				list.Add(pro.rewards_info[i]);
			}
			AppFacade.getInstance().SendNotification("r_GetLvAwardInfo",list);
		}
	}
	
	/// <summary>
	/// Sends the level to claim; the reply's level is later used to find the matching cell.
	/// </summary>
	public void sGetAward(int lv)
	{
		Proto11401452 cmd = new Proto11401452();
		cmd.level = lv;
		con.sendMsg(cmd);
	}
	
	private void rGetAward(object bc)
	{
		if( (bc as AssemblyCSharp.ByteCode).getErrorCode () == 0)
		{
			Proto51401452 pro = MsgUtil.unSerialize((bc as AssemblyCSharp.ByteCode).getBody(),typeof(Proto51401452)) as Proto51401452;
			AppFacade.getInstance().SendNotification("r_GetLvAward",pro.level);
		}
	}

	/// <summary>
	/// enable 0 turns the function off and anything else turns it on. The window opens by itself
	/// only when pop_up is set and the newbie icon window is not showing.
	/// </summary>
	private void OpenIcon(object bc)
	{
		if((bc as AssemblyCSharp.ByteCode).getErrorCode() == 0)
		{
			Proto81401406 pro = MsgUtil.unSerialize((bc as AssemblyCSharp.ByteCode).getBody(),typeof(Proto81401406)) as Proto81401406;
			if(pro.enable == 0)
			{
				MainWinUtil.OpenFunction("LevelAward",false);
			}
			else
			{
				MainWinUtil.OpenFunction("LevelAward",true);
			}
			AppFacade.getInstance().SendNotification("OpenLvAwardIcon",pro.awrds_num);

			if(pro.pop_up && !NewBieOpenIconWindow.isShow)
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("LevelAward",0,0,null));
		}
	}
}
