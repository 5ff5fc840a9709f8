using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Requests to take goods out of the faction warehouse: opening asks for the apply list (page 1,
/// "sGetAskForGoodsList") and the records ("sGetFactionWarehouseRecords"). Each reply redraws its
/// panel, one line a request (who, which item, how many); a leader's lines carry the button that
/// grants the request ("sApplyGoods" with its id).
/// </summary>
public class AskForGoodsWindow : Window
{
	private static AskForGoodsWindow instance;
	private GameObject applyPanel;
	private GameObject recordPanel;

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
		applyPanel = newPanel(applyPanel, "applyPanel", 20);
		for (int i = 0; i < data.apply_list.Count; i++)
		{
			Proto.ProtoLeagueStoreApply apply = data.apply_list[i];
			UICreate.createLabel(applyPanel, line(apply.role_name, apply.item_id, apply.item_num), 0, -40 * i, 230, 30, 20);
			if (FactionWarehouseUtil.leaderType != (int)FactionWarehouseUtil.LEADER_OR_SUB_LEADER.NORMAL_MEMBER)
			{
				Button grant = UICreate.createButton(applyPanel, "button", 240, -40 * i, 100, 36, 20);
				grant.name = "grantBtn";
				grant.setText(LanUtil.getValue(108034));
				long applyId = apply.apply_id;
				grant.onClick = (go) => AppFacade.getInstance().SendNotification("sApplyGoods", applyId);
			}
		}
	}

	public void setRecordPanel(Proto.Proto50100807 data)
	{
		recordPanel = newPanel(recordPanel, "recordPanel", 380);
		for (int i = 0; i < data.record_list.Count; i++)
		{
			Proto.ProtoLeagueStoreApplyHis record = data.record_list[i];
			UICreate.createLabel(recordPanel, line(record.role_name, record.item_id, record.item_num), 0, -40 * i, 330, 30, 20);
		}
	}

	private GameObject newPanel(GameObject old, string name, float x)
	{
		if (old != null)
			Destroy(old);
		GameObject panel = UICreate.createGameObject(content, x, -30, 0);
		panel.name = name;
		return panel;
	}

	private static string line(string roleName, int itemId, int num)
	{
		return roleName + "  " + MoreUtil.PackVo(itemId.ToString()).name + "x" + num;
	}

	public override void destroy()
	{
		base.destroy();
		instance = null;
	}
}
