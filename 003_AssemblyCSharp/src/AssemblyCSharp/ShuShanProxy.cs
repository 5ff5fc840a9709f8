/*
 * Sends the ShuShan requests over the "default" connection and turns the server's replies into
 * notifications. Boss data from the floor push is stored in ShuShanUtil and announced as
 * "rGetShushanBossInfo". It is also pushed straight into ShuShanInfoPanel when one is open. The
 * vendetta record reply is repacked into a Hashtable.
 */
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Proto;
using ProtoBuf;

namespace AssemblyCSharp
{
	public class ShuShanProxy : Proxy
	{
		public static string NAME = "ShuShanProxy";
		private IConnection con = null;
		
		public ShuShanProxy() : base(NAME)
		{
			con = ConnectionManager.getConnection("default");
			// The floors' bosses come in the push 80401101 (the reply 50401102 to the same request is
			// the boss window's list, whose floors 0 to 5 are not ShuShan's 1 to 3).
			MsgUtil.addEventListener("80401101",OnShuShanInfoNoti);
			MsgUtil.addEventListener("50401103",rVendettaRecordInfo);
		}

		private void OnShuShanInfoNoti(object evt)
		{
			if(((ByteCode)evt).getErrorCode() == 0)
			{
				Proto80401101 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto80401101)) as Proto80401101;
				// Stored before the notification and the panel refresh, because both of them read
				// ShuShanUtil.
				ShuShanUtil.SetBossInfo(msg.boss_info);
                SendNotification("rGetShushanBossInfo");

                if(ShuShanInfoPanel.instance != null)
                {
                    ShuShanInfoPanel.instance.updateBossInfo();
                    // Shows the killer of the boss currently selected in fighting, or hides it
                    // when that id is 0.
                    ShuShanInfoPanel.instance.updateBossKillerInfoByBossID(FightConfig.selectedId);
                }
			}
		}
		
		public void sEnterShushan(int floor)
		{
			Proto10401101 msg = new Proto10401101();
			msg.floor = floor;
			con.sendMsg<Proto10401101>(msg);
		}

		public void sGetBossInfo()
		{
			// This only sends the request; the floors' data comes back through OnShuShanInfoNoti.
			BaseCmd msg = new BaseCmd(10401102);
			con.sendMsg<BaseCmd>(msg);
		}

		public void sGetVendettaRecordInfo()
		{
			BaseCmd msg = new BaseCmd(10401103);
			con.sendMsg<BaseCmd>(msg);
		}

		private void rVendettaRecordInfo(object evt){
			if(((ByteCode)evt).getErrorCode() == 0){
				Proto50401103 pro  = MsgUtil.unSerialize(((ByteCode)evt).getBody(),
				                                              typeof(Proto50401103)) as Proto50401103;
				// Listeners of "rGetVendettaRecordInfo" read the two killer lists under these
				// keys.
				Hashtable _obj  = new Hashtable();
				_obj["kill_myself_list"] = pro.kill_myself_list;
				_obj["killed_player_list"] = pro.killed_player_list;
				SendNotification("rGetVendettaRecordInfo",_obj);
			}
		}
	}
}
