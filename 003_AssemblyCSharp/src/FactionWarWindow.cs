using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Faction war ranking window; opening it sends "sGetFactionWarRank" (FactionWarCommand). The
/// reply's factions are drawn as FactionProtectRank draws the guild-defence ranking: the rank,
/// name and score heads over a list of FactionProtectRankCellItem rows (RankInfoVO).
/// </summary>
public class FactionWarWindow : Window
{
	private DragList dragList;

	protected override void OnStart()
	{
		setSize(677, 474);
		setBGStyle("defaultBaseboard7");
		UICreate.createLabel(gameObject, LanUtil.getValue("110560"), 42, -65, 100, 30, 20).depth = 1;
		UICreate.createLabel(gameObject, LanUtil.getValue("104802"), 300, -65, 100, 30, 20).depth = 1;
		UICreate.createLabel(gameObject, LanUtil.getValue("104803"), 570, -65, 100, 30, 20).depth = 1;
		dragList = new DragList(content, new Vector4(310, (-210 + 28), 640, 360), DragList.Horizontal, "dragList");
		dragList.setCell<FactionProtectRankCellItem>(37, 630, 1, 1, 315, -18);
		dragList.setLocation(25, -30, -1);
		dragList.setBarLocation(650, -210, -2);
		dragList.depth = getParentDepth() + 1;
		AppFacade.getInstance().SendNotification("sGetFactionWarRank");
	}

	public void setRankingData(List<object> data)
	{
		dragList.setListData(data);
	}
}
