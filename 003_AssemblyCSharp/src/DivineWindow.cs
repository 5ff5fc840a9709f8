/*
 * The window builds its widgets, registers DivineMediator and then requests the panel data and the
 * award record. DivineMediator calls back into the public methods, which read DivineUtil and fill
 * the widgets. The once, all and PK buttons only send notifications. Closing sends
 * "sDivineClosePanel" before the mediator is removed and both panels are disposed.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Divination window: the prize board with the prizes won (ProductPanel), the rare prizes
/// (UnusualPanel), the latest records and the times and costs, all read from DivineUtil when
/// DivineMediator says they changed. It asks for the board and the records on opening; its PK
/// button opens the PK, whose board the prize board then shows.
/// </summary>
public class DivineWindow : Window
{
	private ProductPanel productPanel;
	private UnusualPanel unusualPanel;
	private UILabel timesLabel;
	private UILabel costLabel;
	private UILabel messageLabel;
	private Button btnOnce;
	private Button btnAll;
	private Button btnPk;

	protected override void OnStart()
	{
		setSize(974, 535);
		productPanel = UICreate.create<ProductPanel>(content);
		unusualPanel = UICreate.create<UnusualPanel>(content, 0, -300, 0);
		timesLabel = UICreate.createLabel(content, "", 620, -360, 300, 30, 22);
		timesLabel.name = "timesLabel";
		costLabel = UICreate.createLabel(content, "", 620, -390, 300, 30, 22);
		costLabel.name = "costLabel";
		messageLabel = UICreate.createLabel(content, "", 300, -330, 300, 120, 20);
		messageLabel.name = "messageLabel";
		messageLabel.pivot = UIWidget.Pivot.TopLeft;
		btnOnce = UICreate.createButton(content, LanUtil.getValue(101207), 620, -420, 125, 60, 24);
		btnOnce.name = "btnOnce";
		btnOnce.onClick = onOnce;
		btnAll = UICreate.createButton(content, LanUtil.getValue(101207), 780, -420, 125, 60, 24);
		btnAll.name = "btnAll";
		btnAll.onClick = onAll;
		btnPk = UICreate.createButton(content, "PK", 460, -420, 125, 60, 24);
		btnPk.name = "btnPk";
		btnPk.onClick = onPk;
		// The mediator is registered before the two requests go out, so it is in place when their
		// replies come back.
		AppFacade.getInstance().RegisterMediator(new DivineMediator(this));
		AppFacade.getInstance().SendNotification("sDivineOpenPanel");
		AppFacade.getInstance().SendNotification("sGetAwardRecord");
	}

	public void InitUIByMode()
	{
		setPanelData();
		setPanelCostData();
		setUnusualPanelData();
		refreshMessageList();
		DivineUtil.ShowAwardItemsTips();
	}

	public void setPanelData()
	{
		// Passing null here, and DivineUtil.itemListDic in setChallengeData, is what separates the
		// normal prize board from the PK board.
		productPanel.setData(null);
	}

	public void setPanelCostData()
	{
		// Shows left over max, e.g. 3 left of 10 reads "3/10".
		timesLabel.text = DivineUtil.divineLeftTimes + "/" + DivineUtil.divineMaxTimes;
		// The single-draw cost and the all-draws cost, separated by two spaces.
		costLabel.text = DivineUtil.currentMoneyCost.obj_value + "  " + DivineUtil.allMoneyCost.obj_value;
		btnAll.setText(LanUtil.getValue(101207) + "*" + DivineUtil.divineLeftTimes); // all the draws left at once
	}

	public void setChallengeData()
	{
		productPanel.setData(DivineUtil.itemListDic);
	}

	public void setUnusualPanelData()
	{
		unusualPanel.setData(null);
	}

	public void refreshMessageList()
	{
		string text = "";
		// Uses the same line format as DivineNoticeWindow: role name, item name (blank when PackVo
		// finds none), "*" and the amount, one record per line.
		for (int i = 0; i < DivineUtil.messageListDic.Count; i++)
		{
			ToolVO vo = MoreUtil.PackVo(DivineUtil.messageListDic[i].item_id.ToString());
			text += DivineUtil.messageListDic[i].role_name + " " + (vo != null ? vo.name : "") + "*" + DivineUtil.messageListDic[i].item_amount + "\n";
		}
		messageLabel.text = text;
	}

	public void showOwnItemEffect(int index)
	{
		productPanel.playitemEffects(index);
	}

	public void showOwnItemEffectFirstTime()
	{
		productPanel.showDivineEffects();
	}

	/// <summary>
	/// Both draw buttons switch together; the PK button is left as it is.
	/// </summary>
	public void disableDivineButtons()
	{
		btnOnce.enable = false;
		btnAll.enable = false;
	}

	public void enableDivineButtons()
	{
		btnOnce.enable = true;
		btnAll.enable = true;
	}

	private void onOnce(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sDivineOnce");
	}

	private void onAll(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sDivineAll");
	}

	private void onPk(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sOpenPk");
	}

	public override void destroy()
	{
		// The close notice goes out while the mediator is still registered; the panels are
		// disposed before base.destroy.
		AppFacade.getInstance().SendNotification("sDivineClosePanel");
		AppFacade.getInstance().RemoveMediator(DivineMediator.NAME);
		productPanel.dispose();
		unusualPanel.dispose();
		base.destroy();
	}
}
