/*
 * Renders one boss cell with a head icon, a name and a respawn countdown. setData loads the name
 * from the "robot" config and the head from the bossSort. It then either shows the boss as live or
 * greys it and runs OnSecondTimer on each timer call until bornTime runs out. Clicking a live boss
 * selects it and moves the player to fight it.
 */
using UnityEngine;
using AssemblyCSharp;

public class ShuShanBossItem : DragListCell
{
	private UISprite bg;
	private UILabel bossInfoLbl;
	private Image headImage;
	
	private string bossName = null;
	private ShuShanBossItemVo itemVO = null;

	protected override void createChildren()
	{
		base.createChildren();
		this.bg = UICreate.createUISprite(gameObject, "hangBtnNormal1", 0, 16, null, null); 
		bg.SetDimensions(80,80);
		bg.depth = 1;

		this.headImage = UICreate.createImage(gameObject, "", 1, 17, 80, 80);
		headImage.gameObject.AddComponent<UIDragPanelContents>();
		headImage.setDepth(2);
		headImage.onClick = OnBossHeadClick;

		//boss基本信息
		this.bossInfoLbl = UICreate.createLabel(gameObject, "", 0, 0, 100);
		this.bossInfoLbl.pivot = UIWidget.Pivot.Center;
		this.bossInfoLbl.transform.localPosition = new Vector3(0, -40, 0);
		this.bossInfoLbl.fontSize = 16;

		// Fills the label only when setData has already stored a boss.
		if(bossName != null && itemVO != null)
		{
			this.bossInfoLbl.text = bossName + "\n" + TimeTransform.getInstance().transSeconds6(itemVO.bornTime);
		}
	}

	public override void clean()
	{
		// Stops the countdown so it cannot tick on a disposed cell.
		FrameTimerManager.getTimer("default").remove(OnSecondTimer);
		if(headImage != null)
		{
			headImage.dispose();
			headImage = null;
		}

		base.clean();
	}

	protected override void setData(object data)
	{
		itemVO = data as ShuShanBossItemVo;
		if(itemVO == null)
			return;

		// Cells are reused, so the previous boss's countdown is removed before a new one may
		// start.
		FrameTimerManager.getTimer("default").remove(OnSecondTimer);

		bossName = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("robot"), itemVO.bossSort + ".name");
		ThingData tempThingData = new ThingData();
		tempThingData.cid = itemVO.bossSort.ToString();
		this.headImage.Url = UrlManager.GetImagesPath("icon/headIcon/" + tempThingData.srcCid + "_s.png");

		if(itemVO.bornTime == 0)
			OnSecondTimer();
		else
		{
			this.headImage.setGray(true);
			this.bossInfoLbl.text = bossName + "\n" + TimeTransform.getInstance().transSeconds6(itemVO.bornTime);
			FrameTimerManager.getTimer("default").add(1, 0, OnSecondTimer);
		}
	}

	private void OnSecondTimer()
	{
		if(this.bossInfoLbl == null)
			return;

		// Each call lowers bornTime by one. Starting at 3, the label shows 2, then 1, and the
		// third call clears it.
		if(--itemVO.bornTime < 1)
		{
			itemVO.bornTime = 0;
			this.bossInfoLbl.text = bossName;
			this.headImage.setGray(false);
			FrameTimerManager.getTimer("default").remove(OnSecondTimer);
		}
		else
			this.bossInfoLbl.text = bossName + "\n" + TimeTransform.getInstance().transSeconds6(itemVO.bornTime);
	}

	private void OnBossHeadClick(GameObject go)
	{
		AudioUtil.playClickBtnSound();

		if(itemVO.bornTime > 0)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(101812));
		}
		else
		{
			ThingPlayer player = ThingUtil.getThingById(itemVO.bossID);
			if(player == null)
				OperateAlert.getInstance().show(LanUtil.getValue(101813));
			else
			{
				GameWorld.isAutoSelectThing = false;
				GlobalVar.player.clickThing(player);
				RolePlayer.getInstance().moveToObject(player, RolePlayer.FIGHT);
			}
		}
	}
}
