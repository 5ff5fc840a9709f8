using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

/// <summary>
/// Faction war dungeon panel beside the task panel; shown and hidden by FubenRankUtil. Showing it
/// asks for the dungeon's first info ("sRequestInfoFirstTime") and its ranking
/// ("sGetInstanceRankingData"); each reply redraws one line a faction (rank, name, score), as
/// FubenRankPanel draws its rows.
/// </summary>
public class FactionWarInfoPanel : MonoBehaviour
{
	public static FactionWarInfoPanel thisInstance;

	private List<UILabel[]> rows = new List<UILabel[]>();

	public static FactionWarInfoPanel getInstance()
	{
		if (thisInstance == null)
		{
			thisInstance = UICreate.create<FactionWarInfoPanel>(DataUtils.getMainUIGo, -142, 112, 0);
			thisInstance.name = "FactionWarInfoPanel";
		}
		return thisInstance;
	}

	public void show(bool isShow)
	{
		gameObject.SetActive(isShow);
		if (isShow)
		{
			AppFacade.getInstance().SendNotification("sRequestInfoFirstTime");
			AppFacade.getInstance().SendNotification("sGetInstanceRankingData");
		}
	}

	public void setData(List<ProtoLWarItem> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (i == rows.Count)
			{
				UILabel[] row = new UILabel[3];
				for (int j = 0; j < 3; j++)
				{
					row[j] = UICreate.createLabel(gameObject, "", j * 100, -30 - i * 25, 100, 30, 18);
				}
				rows.Add(row);
			}
			rows[i][0].text = list[i].item_rank.ToString();
			rows[i][1].text = list[i].item_name;
			rows[i][2].text = list[i].item_resource.ToString();
		}
		for (int i = 0; i < rows.Count; i++)
		{
			for (int j = 0; j < 3; j++) rows[i][j].gameObject.SetActive(i < list.Count);
		}
	}

	void OnDestroy()
	{
		if (thisInstance == this) thisInstance = null;
	}
}
