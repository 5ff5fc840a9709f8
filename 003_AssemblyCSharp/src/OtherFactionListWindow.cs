using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The other factions, for a player who has one: a paged list on FactionListBase with
/// OtherFactionListItem rows, asked for with "sFactionList" [page, show_join].
/// </summary>
public class OtherFactionListWindow : FactionListBase
{
	private static OtherFactionListWindow instance;

	public static OtherFactionListWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("OtherFactionListWindow").AddComponent<OtherFactionListWindow>();
		}
		return instance;
	}

	protected override void OnStart()
	{
		base.OnStart();
		dragList.setCell<OtherFactionListItem>(70, 750, 1, 1, 0, 0);
		reqData();
	}

	public override void reqData()
	{
		AppFacade.getInstance().SendNotification("sFactionList", new List<int> { currentPageIndex, 0 });
	}

	public override void destroy()
	{
		base.destroy();
		instance = null;
	}
}
