/*
 * Sends TopWar requests over the default connection and turns the server's replies and pushes into
 * panel updates, notifications or alerts. The constructor registers one handler for each incoming
 * message id. Every handler acts only when the message's error code is 0 and otherwise ignores the
 * message. Rank requests share state with TopWarRankWindow: sGetTopWarRank sets that window's
 * static isAddNewData flag, and setDatas reads it when the reply comes back.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using Proto;
using ProtoBuf;
using AssemblyCSharp;

public class TopWarProxy : Proxy
{
	public static string NAME = "TopWarProxy";
	private IConnection con;
	
	public TopWarProxy() : base (NAME)
	{
		con = ConnectionManager.getConnection ("default");

		MsgUtil.addEventListener("50401301",rEnterTopWar);
		MsgUtil.addEventListener("50401302",rGetTopWarInfo);
		MsgUtil.addEventListener("50401303",rGetTopWarRank);
		MsgUtil.addEventListener("80401302",ReadGoNextFloor);
		MsgUtil.addEventListener("80401303",BackLastFloor);
	}

	public void sEnterTopWar()
	{
		BaseCmd code = new BaseCmd(10401301);
		con.sendMsg<BaseCmd> (code);
	}
	
	private void rEnterTopWar(object bc)
	{

	}

	public void sGetTopWarInfo()
	{
		BaseCmd code = new BaseCmd(10401302);
		con.sendMsg<BaseCmd> (code);
	}
	
	private void rGetTopWarInfo(object bc)
	{
		if (((ByteCode)bc).getErrorCode () == 0) {
			Proto50401302 Info = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto.Proto50401302)) as Proto.Proto50401302;
			// The info is dropped when no TopWarPanel instance exists.
			if(TopWarPanel.instance != null)TopWarPanel.instance.SetData(Info);

		}
	}

	public void sGetTopWarRank(int is_fresh)
	{
		Proto10401303 Info = new Proto10401303();
		Info.is_fresh = is_fresh;
		// XOR swaps 0 and 1. A fresh request (1) sets the flag to 0, so the reply replaces the
		// list. A paging request (0) sets it to 1, so the reply is appended. The flag is set
		// before sending so that it is in place when the reply arrives.
		TopWarRankWindow.isAddNewData = is_fresh ^ 1;
		con.sendMsg<Proto10401303> (Info);
	}

	private void rGetTopWarRank(object bc)
	{
		if (((ByteCode)bc).getErrorCode () == 0) {
			Proto50401303 Info = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto.Proto50401303)) as Proto.Proto50401303;
			// Copies each entry into a new ProtoPeakWarRank and packs the list with my_rank under
			// the keys "myRank" and "list", which is the shape TopWarRankWindow.setDatas reads.
			Hashtable ht = new Hashtable();
			ht["myRank"] = Info.my_rank;
			int len = Info.peak_war_list.Count;
			System.Collections.Generic.List<object> arr = new System.Collections.Generic.List<object>() ;
			for (int i=0;i<len;i++) 
			{	
				ProtoPeakWarRank vo = new ProtoPeakWarRank();
				vo.rank = Info.peak_war_list[i].rank;
				vo.role_id = Info.peak_war_list[i].role_id;
				vo.role_name = Info.peak_war_list[i].role_name;
				vo.kill_amount = Info.peak_war_list[i].kill_amount;
				vo.floor = Info.peak_war_list[i].floor;
				vo.exploit = Info.peak_war_list[i].exploit;
				arr.Add(vo);
			}
			ht["list"] = arr;
			AppFacade.getInstance().SendNotification("rGetTopWarRank",ht);
		
		}
	}

	public void sExitTopWar()
	{
		BaseCmd code = new BaseCmd(10401304);
		con.sendMsg<BaseCmd> (code);
	}

	private void ReadGoNextFloor(object bc)
	{
		if (((ByteCode)bc).getErrorCode () == 0) {
			Proto80401302 Info = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto.Proto80401302)) as Proto.Proto80401302;
			if(TopWarPanel.instance != null)TopWarPanel.instance.GoNextFloorTip(Info.left_sec);
		}
	}

	private void BackLastFloor(object bc)
	{
		if (((ByteCode)bc).getErrorCode () == 0) {
			Proto80401303 Info = MsgUtil.unSerialize(((ByteCode)bc).getBody(),typeof(Proto.Proto80401303)) as Proto.Proto80401303;
			OperateAlert.getInstance().show(string.Format(LanUtil.getValue(107262),Info.floor));
		}
	}
}
