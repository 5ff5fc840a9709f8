/*
 * Builds the magic tower window once on start: two labels for the power and level a floor needs, a
 * vertical DragList of MagicItem award cells, a team button and the left floor panel, then
 * registers a MagicTowerMediator with this window as its view. SetData refills the labels and the
 * award list from a TowerVO. The team button only sends "sFuBenTeam". The static Instance is set
 * in OnStart and cleared at the end of destroy, after the mediator is removed, so it points at the
 * window only while it is open.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Magic tower: the floor chooser on the left, and for the chosen floor the power and level it
/// needs and its awards (MagicItem cells); the button forms a dungeon team ("sFuBenTeam").
/// </summary>
public class MagicTowerWindow : Window
{
	public static MagicTowerWindow Instance;

	public MagicLeftPanel magicLeftPanel;

	private UILabel powerLabel;
	private UILabel levelLabel;
	private DragList awardList;

	protected override void OnStart()
	{
		Instance = this;
		setSize(974, 535);
		AppFacade.getInstance().RegisterMediator(new MagicTowerMediator(this));
		powerLabel = UICreate.createLabel(content, "", 420, -60, 300, 30, 22);
		powerLabel.name = "powerLabel";
		levelLabel = UICreate.createLabel(content, "", 420, -100, 300, 30, 22);
		levelLabel.name = "levelLabel";
		awardList = new DragList(gameObject, new Vector4(600, -300, 500, 120), DragList.Vertical, "dragList");
		awardList.setCell<MagicItem>(90, 90, 5, 1, 0, 0);
		awardList.setLocation(380, -260, 0);
		awardList.depth = getParentDepth() + 1;
		Button btnTeam = UICreate.createButton(content, LanUtil.getValue(101122), 780, -420, 125, 60, 24);
		btnTeam.name = "btnTeam";
		btnTeam.onClick = onTeam;
		magicLeftPanel = UICreate.create<MagicLeftPanel>(content, 200, -250, 0);
	}

	public void SetData(TowerVO vo)
	{
		// A null TowerVO leaves the labels and cells showing the previous floor.
		if (vo == null) return;
		powerLabel.text = vo.power.ToString();
		levelLabel.text = vo.needLevel;
		// Each award id becomes an ItemVO with only its ID set. With a null awardList an empty
		// list is still handed to setListData.
		List<object> items = new List<object>();
		if (vo.awardList != null)
		{
			for (int i = 0; i < vo.awardList.Count; i++)
			{
				ItemVO item = new ItemVO();
				item.ID = vo.awardList[i].ToString();
				items.Add(item);
			}
		}
		awardList.setListData(items);
	}

	private void onTeam(GameObject go)
	{
		AppFacade.getInstance().SendNotification("sFuBenTeam");
	}

	public override void destroy()
	{
		// The mediator is removed before base.destroy, and Instance is cleared last.
		AppFacade.getInstance().RemoveMediator(MagicTowerMediator.NAME);
		base.destroy();
		Instance = null;
	}
}
