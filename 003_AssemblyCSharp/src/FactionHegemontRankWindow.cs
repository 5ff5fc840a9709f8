using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Faction hegemony ranking; opening it asks for the whole ranking ("sHegemontAllRank",
/// HegemontCommand), which HegemontProxy hands on as RankInfoVO rows, drawn as FactionWarWindow
/// draws its ranking (rank, name and score heads over FactionProtectRankCellItem rows).
/// </summary>
public class FactionHegemontRankWindow : Window
{
	public static FactionHegemontRankWindow instance;
	private DragList dragList;

	public static FactionHegemontRankWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("FactionHegemontRankWindow").AddComponent<FactionHegemontRankWindow>();
		}
		return instance;
	}

	protected override void OnStart()
	{
		setSize(974, 535);
		UICreate.createLabel(gameObject, LanUtil.getValue("110560"), 192, -110, 100, 30, 20).depth = 1;
		UICreate.createLabel(gameObject, LanUtil.getValue("104802"), 450, -110, 100, 30, 20).depth = 1;
		UICreate.createLabel(gameObject, LanUtil.getValue("104803"), 720, -110, 100, 30, 20).depth = 1;
		dragList = new DragList(content, new Vector4(310, (-210 + 28), 640, 360), DragList.Horizontal, "dragList");
		dragList.setCell<FactionProtectRankCellItem>(37, 630, 1, 1, 315, -18);
		dragList.setLocation(175, -75, -1);
		dragList.setBarLocation(800, -255, -2);
		dragList.depth = getParentDepth() + 1;
		AppFacade.getInstance().SendNotification("sHegemontAllRank");
	}

	public void setRankingData(List<object> data)
	{
		dragList.setListData(data);
	}

	public override void destroy()
	{
		base.destroy();
		instance = null;
	}
}
