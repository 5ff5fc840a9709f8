using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Daily top-up: one DR_IngotCell per ingot tier of DayRechargeUtil and the DR_BottomBar with
/// today's progress toward the selected tier. Opening asks for the reward info
/// ("DRSGetRewardInfo"); selecting a tier whose reward can be taken takes it ("DRSGetReward").
/// </summary>
public class DayRechargeWindow : Window
{
	private DR_IngotCell[] cells = new DR_IngotCell[0];
	private DR_BottomBar bottomBar;
	private int selectedIndex;

	protected override void OnStart()
	{
		setSize(830, 535);
		bottomBar = UICreate.create<DR_BottomBar>(content);
		bottomBar.CreateSubviews();
		AppFacade.getInstance().RegisterMediator(new DayRechargeMediator(this));
		Refresh();
		AppFacade.getInstance().SendNotification("DRSGetRewardInfo");
	}

	public void Refresh()
	{
		DayRechargeUtil util = DayRechargeUtil.GetInstance();
		if (cells.Length != util.ingotList.Count)
		{
			for (int i = 0; i < cells.Length; i++)
			{
				cells[i].DestroySubviews();
				Destroy(cells[i].gameObject);
			}
			cells = new DR_IngotCell[util.ingotList.Count];
			for (int i = 0; i < cells.Length; i++)
			{
				cells[i] = UICreate.create<DR_IngotCell>(content, 130 + (i % 4) * 185, -120 - (i / 4) * 160, 0);
				cells[i].name = "ingotCell" + i;
				cells[i].CreateSubviews();
				cells[i].index = i;
			}
		}
		for (int i = 0; i < cells.Length; i++)
		{
			cells[i].ingotCount = util.ingotList[i];
			cells[i].isSelected = i == selectedIndex;
		}
		if (selectedIndex < util.ingotList.Count)
		{
			bottomBar.UpdateProgressBar(util.todayAccount, util.ingotList[selectedIndex]);
		}
	}

	public void SelectIngotItem(int index)
	{
		selectedIndex = index;
		Refresh();
		if (index < DayRechargeUtil.GetInstance().rewardStates.Count && DayRechargeUtil.GetInstance().rewardStates[index] == 1)
		{
			AppFacade.getInstance().SendNotification("DRSGetReward", index);
		}
	}

	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(DayRechargeMediator.NAME);
		for (int i = 0; i < cells.Length; i++)
		{
			cells[i].DestroySubviews();
		}
		if (bottomBar != null) bottomBar.DestroySubviews();
		base.destroy();
	}
}
