using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Proxy for the faction war (玄器争夺), ids 104030xx. The factions' ranking (50403003) goes to the
/// open FactionWarWindow as RankInfoVO rows, as FactionProxy hands the guild-defence ranking on;
/// the dungeon's first info (50403005) and ranking (50403004) go to a shown FactionWarInfoPanel.
/// </summary>
public class FactionWarProxy : Proxy
{
	public static string NAME = "FactionWarProxy";
	private IConnection con;

	public FactionWarProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("50403003", rGetFactionWarRank);
		MsgUtil.addEventListener("50403004", rGetInstanceRankingData);
		MsgUtil.addEventListener("50403005", rRequestInfoFirstTime);
	}

	//参加: the scene change follows as the usual scene pushes
	public void sJoinFactionWar()
	{
		con.sendMsg(new BaseCmd(10403001));
	}

	public void sExitFactionWar()
	{
		con.sendMsg(new BaseCmd(10403002));
	}

	//帮派排行
	public void sGetFactionWarRank()
	{
		con.sendMsg(new BaseCmd(10403003));
	}

	//副本内排行
	public void sGetInstanceRankingData()
	{
		con.sendMsg(new Proto10403004());
	}

	public void sRequestInfoFirstTime()
	{
		con.sendMsg(new BaseCmd(10403005));
	}

	private void rGetFactionWarRank(object bc)
	{
		if (((ByteCode)bc).getErrorCode() != 0) return;
		Proto50403003 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50403003)) as Proto50403003;
		List<object> list = rankRows(pt.rank_list);
		FactionWarWindow window = ModuleConfig.getInstance().getModule("factionWarWindow", false) as FactionWarWindow;
		if (window != null)
			window.setRankingData(list);
	}

	/// <summary>A ranking's rows as the ranking windows list them (rank, name, score).</summary>
	public static List<object> rankRows(List<ProtoLWarItem> items)
	{
		List<object> list = new List<object>();
		foreach (ProtoLWarItem item in items)
		{
			RankInfoVO vo = new RankInfoVO();
			vo.lastRankHang = item.item_rank;
			vo.rankName = item.item_name;
			vo.rankFighting = item.item_resource;
			list.Add(vo);
		}
		return list;
	}

	private void rGetInstanceRankingData(object bc)
	{
		if (((ByteCode)bc).getErrorCode() != 0) return;
		Proto50403004 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50403004)) as Proto50403004;
		if (FactionWarInfoPanel.thisInstance != null)
			FactionWarInfoPanel.thisInstance.setData(pt.rank_list);
	}

	private void rRequestInfoFirstTime(object bc)
	{
		if (((ByteCode)bc).getErrorCode() != 0) return;
		Proto50403005 pt = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50403005)) as Proto50403005;
		if (FactionWarInfoPanel.thisInstance != null)
			FactionWarInfoPanel.thisInstance.setData(pt.rank_list);
	}
}
