using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Requests to take goods out of the faction warehouse: opening asks for the apply list (page 1,
/// "sGetAskForGoodsList") and the records ("sGetFactionWarehouseRecords"). Replies 50100802 and
/// 50100807 carry no field the code reads, so the panels stay empty.
/// </summary>
public class AskForGoodsWindow : Window
{
	private static AskForGoodsWindow instance;

	public static AskForGoodsWindow getInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("AskForGoodsWindow").AddComponent<AskForGoodsWindow>();
		}
		return instance;
	}

	protected override void OnStart()
	{
		setSize(730, 450);
	}

	public void showWindow()
	{
		show();
		AppFacade.getInstance().SendNotification("sGetAskForGoodsList", 1);
		AppFacade.getInstance().SendNotification("sGetFactionWarehouseRecords");
	}

	public void setApplyListPanel(Proto.Proto50100802 data)
	{
	}

	public void setRecordPanel(Proto.Proto50100807 data)
	{
	}

	public override void destroy()
	{
		base.destroy();
		instance = null;
	}
}
