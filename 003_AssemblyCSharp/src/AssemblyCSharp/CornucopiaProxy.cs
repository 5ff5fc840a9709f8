/*
 * Bridges the cornucopia mini-game to the server. The public s-methods build requests and send
 * them over the "default" connection. The private r-handlers, registered in the constructor,
 * deserialize each reply and copy its fields into the static state of CornucopiaUtil, then raise
 * PureMVC notifications for the views. Each handler does its work only when the reply's error code
 * is 0, so a failed reply leaves the shared state as it was. rChooseCor and rGamePro fill the
 * speed and value tables that rBeginGameCor reads when it turns falling items into CorVo objects,
 * so one of them has to run first for items to get a speed and value.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
class CornucopiaProxy : Proxy
{
    public static string NAME = "CornucopiaProxy";
	
	IConnection con;
	
	public CornucopiaProxy():base(NAME)
	{
		// The connection is fetched once here and reused by every send method.
		con = ConnectionManager.getConnection ("default");
		
		// Each reply handler is bound to its message key here, when the proxy is built, so replies
		// reach it only after construction.
		MsgUtil.addEventListener("51401501", rChooseCor);
        MsgUtil.addEventListener("51401502", rBeginGameCor);
		MsgUtil.addEventListener("51401503", rCorResult);
		MsgUtil.addEventListener("51401504", rGamePro);
		MsgUtil.addEventListener("51401505", rRewardCor);
		MsgUtil.addEventListener("51401506", rCorRank);
	}
	
	
	private void rCorRank(object bc)
	{
		ByteCode code = (ByteCode)bc;
		if (code.getErrorCode() == 0)
		{
			Proto51401506 msg = MsgUtil.unSerialize(code.getBody(), typeof(Proto51401506)) as Proto51401506;
		
			List<object> arr = new List<object>();
			int len = msg.rank_records.Count;
			
			
			
			ProtoCBRankRecord info;
			CorRankVo vo ;
			for(int i = 0; i < len; i++)
			{
				// Only the first 10 records reach the view; with 25 records, entries 10 to 24 are
				// dropped.
				if (i >= 10)
				{
					break;
				}	
				info = msg.rank_records[i];
				vo = new CorRankVo();
				vo.rank = info.rank;
				vo.roleId = info.role_id;
				vo.roleName = info.role_name;
				vo.score = info.score;
				vo.reward = info.reward;
			
				arr.Add(vo);
			}
			
			AppFacade.getInstance().SendNotification("rCorRank",arr);
		}
	}
	public void sCorRank()
	{
		BaseCmd cmd = new BaseCmd(11401506);
		
		con.sendMsg<BaseCmd>(cmd);
	}
	
	private void rChooseCor(object bc)
	{
		ByteCode code = (ByteCode)bc;
		if (code.getErrorCode() == 0)
		{
			Proto51401501 msg = MsgUtil.unSerialize(code.getBody(), typeof(Proto51401501)) as Proto51401501;
			
			Dictionary<int,float> speedDic = new Dictionary<int, float>();
			Dictionary<int,int> valueDic = new Dictionary<int, int>();
			int len = msg.goods_speed.Count;
			ProtoCBowlItemType info;
			// Speed and value are keyed by item type id; a repeated id overwrites the earlier
			// entry.
			for(int i = 0; i < len; i++)
			{
				info = msg.goods_speed[i];
				speedDic[info.id] = info.speed;
				valueDic[info.id] = info.value;
			}
			// Fresh dictionaries replace the shared tables outright, so nothing from an earlier
			// game is kept.
			CornucopiaUtil.isBeginGame = true;
			CornucopiaUtil.speedDic = speedDic;
			CornucopiaUtil.valueDic = valueDic;
			CornucopiaUtil.bowl_hp = msg.bowl_hp;
			CornucopiaUtil.bowl_type = msg.bowl_type;
			
			AppFacade.getInstance().SendNotification("showCorGamePanel");
		}
		
	}
	public void sChooseCor(int id)
	{
		Proto11401501 p = new Proto11401501();
		p.bowl_type = id;
		con.sendMsg<Proto11401501>(p);
	}
	
	public void sBeginGameCor()
	{
		BaseCmd cmd = new BaseCmd(11401502);
		
		con.sendMsg<BaseCmd>(cmd);
	}
	private void rBeginGameCor(object bc)
	{
		ByteCode code = (ByteCode)bc;
		if (code.getErrorCode() == 0)
		{
			Proto51401502 msg = MsgUtil.unSerialize(code.getBody(), typeof(Proto51401502)) as Proto51401502;		
			List<CorVo> arr = new List<CorVo>();
			int index = 0;
			int len = msg.goods_info.Count;
			ProtoCopperBowlItem info;
			for(int i = 0; i < len; i++)
			{
				info = msg.goods_info[i];
				
				CorVo vo = new CorVo();
				// index is the item's position in the reply list, and sCorResult sends it back to
				// name the item.
				vo.index = index;				
				vo.bowl_x = info.box_x;
				// Maps a column number to a local x between the margins. With 213, 737 and 20
				// columns each column is 26.2 wide, so box_x 5 gives 213 + 131 = 344.
				vo.x =  CornucopiaUtil.leftMargin + info.box_x * ((CornucopiaUtil.rightMargin - CornucopiaUtil.leftMargin)/CornucopiaUtil.geCounts);
				vo.time  = info.timeoffset;
				vo.type = info.goods_type;
				// A type missing from the speed table leaves speed and value at the CorVo
				// defaults.
				if (CornucopiaUtil.speedDic.ContainsKey(vo.type))
				{
					vo.speed  = CornucopiaUtil.speedDic[vo.type];
					
					
					vo.value  = CornucopiaUtil.valueDic[vo.type];
				}
				index ++ ;
				arr.Add(vo);
			}
			
			CornucopiaUtil.currentGameIndex = msg.round;
			CornucopiaUtil.totalGameIndex = msg.rounds_num;
			// Both flags are cleared for the new round before the views hear of it, and rCorInfo
			// goes out before the item list.
			CornucopiaUtil.round_over = false;
			CornucopiaUtil.game_over = false;
			
			
			AppFacade.getInstance().SendNotification("rCorInfo");
			AppFacade.getInstance().SendNotification("rGoodsInfoCor",arr);
		}
	}


	public void sCorResult(CorVo vo)
	{
		Proto11401503 p = new Proto11401503();
		// Each call reports one item, placed in the caught list or the lost list by its result.
		if (vo.result)
		{
			p.catch_index_list.Add(vo.index);
		}else
		{
			p.lost_index_list.Add(vo.index);
		}
		p.bowl_x = vo.bowl_x;
		con.sendMsg<Proto11401503>(p);
	}
	
	private void rCorResult(object bc)
	{
		ByteCode code = (ByteCode)bc;
		if (code.getErrorCode() == 0)
		{
			Proto51401503 msg = MsgUtil.unSerialize(code.getBody(), typeof(Proto51401503)) as Proto51401503;
			CornucopiaUtil.bowl_hp = msg.bowl_hp;
			CornucopiaUtil.copper = msg.copper;
			CornucopiaUtil.bind_copper = msg.bind_copper;
			CornucopiaUtil.bind_gold = msg.bind_gold;	
			// The server sends flags as integers; only 1 counts as true.
			CornucopiaUtil.round_over = msg.round_over == 1;	
			CornucopiaUtil.game_over = msg.game_over == 1;
			AppFacade.getInstance().SendNotification("rCorInfo");		
		}
	}
	
	public void sGamePro()
	{
		BaseCmd cmd = new BaseCmd(11401504);
		
		con.sendMsg<BaseCmd>(cmd);
	}
	
	private void rGamePro(object bc)
	{
		ByteCode code = (ByteCode)bc;
		if (code.getErrorCode() == 0)
		{
			Proto51401504 msg = MsgUtil.unSerialize(code.getBody(), typeof(Proto51401504)) as Proto51401504;
			
			CornucopiaUtil.bowl_type = msg.bowl_type;
			CornucopiaUtil.bowl_hp = msg.bowl_hp;
			CornucopiaUtil.copper = msg.copper;
			CornucopiaUtil.bind_copper = msg.bind_copper;
			CornucopiaUtil.bind_gold = msg.bind_gold;	
			CornucopiaUtil.currentGameIndex = msg.round;
			CornucopiaUtil.totalGameIndex = msg.rounds_num;
			CornucopiaUtil.has_prev_day_award =  msg.has_prev_day_award == 1;
			CornucopiaUtil.game_over = msg.game_over == 1;
			
			Dictionary<int,float> speedDic = new Dictionary<int, float>();
			Dictionary<int,int> valueDic = new Dictionary<int, int>();
			int len = msg.goods_speed.Count;
			ProtoCBowlItemType info;
			for(int i = 0; i < len; i++)
			{
				info = msg.goods_speed[i];
				speedDic[info.id] = info.speed;
				valueDic[info.id] = info.value;
			}
			CornucopiaUtil.speedDic = speedDic;
			CornucopiaUtil.valueDic = valueDic;
			
			Dictionary<int,int> moneyDic = new Dictionary<int, int>();
			len = msg.bowl_cost_list.Count;
			for(int i = 0; i < len; i++)
			{
				// Cost and hp lists are keyed by list position, so the first entry is key 0.
				moneyDic[i] = msg.bowl_cost_list[i];
			}
			Dictionary<int,int> naijiuDic = new Dictionary<int, int>();
			len = msg.bowl_hp_list.Count;
			for(int i = 0; i < len; i++)
			{
				naijiuDic[i] = msg.bowl_hp_list[i];
			}			
			CornucopiaUtil.moneyDic = moneyDic;
			CornucopiaUtil.naijiuDic = naijiuDic;
			if (msg.game_over == 1)
			{
				OperateAlert.getInstance().show(LanUtil.getValue(102710));
				// The reward request is raised only when a bowl type above 0 is set; it carries 0,
				// which sRewardCor sends as force_exit.
				if (CornucopiaUtil.bowl_type > 0)
				{
					AppFacade.getInstance().SendNotification("sRewardCor",0);
				}
			}else
			{
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenList", -1, 2, null));
				// isContinueGame is set between opening the list menu and opening the cornucopia
				// module, so it is in place when the latter opens.
				CornucopiaUtil.isContinueGame = true;
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fubenCornucopia", 1));
			}						
		}
		// This check sits outside the error-code test, so on a failed reply it acts on the flag
		// left from an earlier reply.
		if(CornucopiaUtil.has_prev_day_award)
		{
			RewardCorWindow.getInstance().callShow();
		}							
	}
	
	
	public void sRewardCor(int type)
	{
		Proto11401505 p =new Proto11401505();
		// The given type goes to the server as force_exit.
		p.force_exit = type;
		
		con.sendMsg<Proto11401505>(p);
	}
	
	private void rRewardCor(object bc)
	{
		ByteCode code = (ByteCode)bc;
		if (code.getErrorCode() == 0)
		{
			Proto51401505 msg = MsgUtil.unSerialize(code.getBody(), typeof(Proto51401505)) as Proto51401505;
			
			CornucopiaUtil.copper = msg.copper;
			CornucopiaUtil.bind_copper = msg.bind_copper;
			CornucopiaUtil.bind_gold = msg.bind_gold;
			CornucopiaUtil.vipcopper = msg.vip_extra_copper;
			CornucopiaUtil.vipbind_copper = msg.vip_extra_bind_copper;
			CornucopiaUtil.vipbind_gold = msg.vip_extra_bing_gold;
			
			// The totals and VIP extras are stored in CornucopiaUtil before the reward window is
			// shown.
			RewardCorWindow.getInstance().callShow();
			
		}	
	}
}
}
