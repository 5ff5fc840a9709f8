using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Faction list on FactionListBase: pages come from "sFactionList" [page, show_join] and arrive
/// through FactionListMediaor as setData; each row (FactionListItem) applies or cancels.
/// </summary>
public class FactionListWindow : FactionListBase
{
	public static bool is_open = false;

	protected override void OnStart()
	{
		gameObject.name = "factionListWindow";
		base.OnStart();
		is_open = true;
		dragList.setCell<FactionListItem>(70, 750, 1, 1, 0, 0);
		AppFacade.getInstance().RegisterMediator(new FactionListMediaor(this));
		reqData();
	}

	public override void reqData()
	{
		AppFacade.getInstance().SendNotification("sFactionList", new List<int> { currentPageIndex, 0 });
	}

	/// <summary>
	/// After a join reply the application states changed on the server: the list is read again
	/// from page 1.
	/// </summary>
	public void unapply()
	{
		currentPageIndex = 1;
		reqData();
	}

	public override void destroy()
	{
		is_open = false;
		AppFacade.getInstance().RemoveMediator(FactionListMediaor.NAME);
		base.destroy();
	}
}
