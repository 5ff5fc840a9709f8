/*
 * Runs a board game on a loop of 32 cells, with a pet marker that walks or flies between cells,
 * four reward slots, and labels for vitality, cooldown and gold cost. Game state lives in static
 * fields on DragonRoadUtil: the position index, the current and next cell lists, pet hp, cd time
 * and several flags. A roll enters through beginRoll or rDice. go then either walks the marker
 * (moveToTarget fills a step queue that the repeating move timer drains) or flies it
 * (showFlyToTarget, then showTargetEffect, then showPet). checkNext resolves the landing cell; it
 * may chain another move or finish with endUpdate. Crossing cell 0 sends a request for next-round
 * data, and rNewRoundData then resumes the walk or the jump. Timers run through Unity
 * Invoke/InvokeRepeating by method name, so renaming those methods silently breaks them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp{
public class DragonCenter : BasePanel
{
    private UISprite bg;
    private UIAtlasImage petImage;
	private Button getWardBtn;
	private List<LockImage> rewardList;
	private List<DragonBoatCellItem> cellItemList;
	private List<DragonBoatCellItem> bgCellItemList;
    private UIAtlasImage pet;
	
	/// <summary>
	/// Index of a cell that checkNext converted into a random type 4 or 5 cell; -1 means none.
	/// changeSimpleAfterRandom turns that cell back to plain type 3 after the move and resets this
	/// to -1.
	/// </summary>
	private int randomIndex=-1;

	/// <summary>
	/// Queue of steps for the walk. x and y are board coordinates and z holds the cell index, which
	/// move reads back with a cast.
	/// </summary>
	List<Vector3> walkingArr;

	/// <summary>
	/// Lifetime of a footprint, counted in onSecond ticks; onSecond runs every 0.1 s, so 20 ticks
	/// is about two seconds.
	/// </summary>
	private int GE_TIMEOUT_TIME = 20;
	/// <summary>
	/// Last step taken from walkingArr. Zero x and y mean no step was taken, which move checks once
	/// the queue is empty; rNewRoundData resets it.
	/// </summary>
	private Vector3 lastPos;


	
	private DragonStepVo currentStepVo;
	/// <summary>
	/// Set by moveToTarget. It decides whether move refreshes the cells behind the pet and on which
	/// side of the step a footprint is dropped.
	/// </summary>
	private bool isForward;
	
	private DragonRollPanel rollPanel;
	private DragonToutianPanel toutianPanel;

	/// <summary>
	/// Pool of hidden footprint sprites that showGeEffect reuses before creating new ones.
	/// </summary>
	List<UIAtlasSimpleBg> geEffectList;
	/// <summary>
	/// Footprints currently shown; each keeps its remaining tick count in its data field.
	/// </summary>
	List<UIAtlasSimpleBg> geCountArr;
	private int geCount=0;
	private UILabel tips;
	private UILabel huoliTips;
	private UILabel huoliCoolTime;
	private Button huoliCoolTimeBtn;
	private UIAtlasSimpleBg  petVitality;
	private UISprite line ;
	private UIAtlasSimpleBg myBg2;
	private GameObject trapEffectGo;
	private LockImage flyImage;
	/// <summary>
	/// Several widgets are created only when their field is null, while the line, backgrounds,
	/// sub-panels and cell grids are created on every call. The method ends by starting the
	/// footprint ticker and resuming a pending cooldown.
	/// </summary>
	protected override void OnStart() {
		walkingArr= new List<Vector3>();

        geEffectList = new List<UIAtlasSimpleBg>();
		geCountArr = new List<UIAtlasSimpleBg>();
		if(bg==null)
		{
			bg =  UICreate.createUISprite(gameObject,"defaultBaseboard5",-7,-7,null,null,0);
			bg.SetDimensions(770,290);
			bg.depth = 2;
			bg.name = "bg";
		}
		myBg2 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("dragonRoad", "di", "uiatlas"), -7, 14, 798, 353, 0f);
		myBg2.setDepth(1);
		if(petImage == null) {
            petImage = UICreate.createUIAtlasImage(this.gameObject, "", -311, 94, 73, 73);
            petImage.setDepth(3);
			petImage.name = "petImage";
		}
		line = UICreate.createUISprite(gameObject,"cutoffRule",10,-9,null,null,0);
		line.depth = 3;
		line.SetDimensions(277,4);
		line.transform.localEulerAngles = new Vector3(0,0,90);
		petVitality =  UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("dragonRoad", "petVitality", "uiatlas"),-201,108,103,23,0f);
		petVitality.setDepth(3);
			
		if(getWardBtn == null) {
		   getWardBtn  = UICreate.createButton(gameObject,"button",0,0,125,60,24);
			getWardBtn.setText(LanUtil.getValue(102700));
			getWardBtn.setSize(110, 50);
				getWardBtn.name = "getWardBtn";
				getWardBtn.onClick =  onWardBtnClick;
				getWardBtn.setLocation(-160,-114,-10);
				getWardBtn.setDepth(3);
		}
		if(huoliTips == null) {
			huoliTips = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30,20);
			huoliTips.depth = 1;
			huoliTips.name = "huoliTips";
			
			huoliTips.lineWidth = 300;
			huoliTips.pivot = UIWidget.Pivot.Left;
			huoliTips.text = LanUtil.getValue(102701);
			huoliTips.depth = 5;
			huoliTips.fontSize = 20;
			huoliTips.transform.localPosition = new Vector3(-253,81,0);
		}
		if(huoliCoolTime == null) {
			huoliCoolTime = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30,20);
			huoliCoolTime.depth = 1;
			huoliCoolTime.name = "huoliCoolTime";
			huoliCoolTime.overflowMethod = UILabel.Overflow.ClampContent;
			huoliCoolTime.lineWidth = 210;
			
			huoliCoolTime.pivot = UIWidget.Pivot.Left;
			huoliCoolTime.text = "";
			huoliCoolTime.depth = 5;
			huoliCoolTime.fontSize = 18;
			huoliCoolTime.SetDimensions(210,50);

			huoliCoolTime.transform.localPosition = new Vector3(-324,33.5f,0);
		}
		if(huoliCoolTimeBtn==null)
		{
			huoliCoolTimeBtn  = UICreate.createButton(gameObject,"button",0,0,125,60,24);
			huoliCoolTimeBtn.setText(LanUtil.getValue(102702));
			huoliCoolTimeBtn.setSize(110, 50);
			
			huoliCoolTimeBtn.name = "huoliCoolTimeBtn";
			huoliCoolTimeBtn.onClick =  onCoolTimeBtnClick;
			huoliCoolTimeBtn.setLocation(-55,30,-10);
			huoliCoolTimeBtn.setDepth(3);
			huoliCoolTimeBtn.enable = false;
		}
		if(tips==null)
		{
			tips = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30,20);
			tips.depth = 1;
			tips.name = "tips";

			tips.lineWidth = 300;
			tips.pivot = UIWidget.Pivot.Center;
			tips.text = "";
			tips.depth = 5;
			tips.transform.localPosition = new Vector3(0,-173,0);
		}

		// The roll panel starts visible and the toutian panel hidden; showToutianPanel swaps the
		// two.
		GameObject go = new GameObject();
		rollPanel = go.AddComponent<DragonRollPanel>();
		go.transform.parent = this.gameObject.transform;
		go.transform.localPosition = Vector3.zero;
		rollPanel.name = "rollPanel";
		rollPanel.transform.localScale = new Vector3(1, 1, 1);
		rollPanel.gameObject.SetActive(true);
		rollPanel.setLocation(-414,210,0);

		GameObject go2 = new GameObject();
		toutianPanel = go2.AddComponent<DragonToutianPanel>();
		go2.transform.parent = this.gameObject.transform;
		toutianPanel.name = "toutianPanel";
		toutianPanel.transform.localScale = new Vector3(1, 1, 1);
		toutianPanel.transform.localPosition = new Vector3(207, -47, 0);
		toutianPanel.gameObject.SetActive(false);
		toutianPanel.setLocation(-272,212,-1);

		rewardList = new List<LockImage>();

		UISlicedSprite imageGrid;
		GameObject rewardGo;
		LockImage rewardImage;

		// Four reward slots at x = -336 + i*92 (-336, -244, -152, -60). showFlyPackGood uses the
		// same formula to aim the flying icon at a slot.
		for(int i = 0; i < 4; i++)
		{
			imageGrid = UICreate.createImageGrid(this.gameObject, -336 + i * 92, -44f);
			imageGrid.depth = 4;
			rewardGo = new GameObject();
			rewardImage = rewardGo.AddComponent<LockImage>();
			rewardGo.name = "equipImage";
			rewardGo.layer = this.gameObject.layer;
			rewardGo.transform.parent = this.gameObject.transform;
			rewardImage.setSize( PackUtil.packImageWidth, PackUtil.packImageHeight);
			rewardImage.setLocation(-336 + i * 92, -44,-0.1f);
			rewardImage.cellType = PackCellSlotType.reward;
			rewardList.Add(rewardImage);
			rewardImage.Value = null;
			rewardImage.setPackImageDepth(5);
		}

		
		bgCellItemList = new List<DragonBoatCellItem>();
        Vector2 iPos = new Vector2();
		// Background layer of 32 cells at depth 1; its index matches the content layer built
		// below, so both share getPosByIndex.
		for(int i = 0; i < 32; i++)
		{
			rewardGo = new GameObject();
			DragonBoatCellItem item= rewardGo.AddComponent<DragonBoatCellItem>();
			rewardGo.layer = this.gameObject.layer;
			rewardGo.transform.parent = this.gameObject.transform;
			item.name = "bgImage" + i;
			iPos =getPosByIndex(i);
			item.setLocation( (int)iPos.x,(int) iPos.y,0);
			item.setDepth(1);
			bgCellItemList.Add(item);
		}

		
		// Content layer that holds each cell's DragonVo. It sits at depth 2 and z -0.1, in front
		// of the backgrounds, and getItemByIndex reads from it.
		cellItemList = new List<DragonBoatCellItem>();
		for(int i = 0; i < 32; i++)
		{
			rewardGo = new GameObject();
			DragonBoatCellItem item= rewardGo.AddComponent<DragonBoatCellItem>();
			rewardGo.layer = this.gameObject.layer;
			rewardGo.transform.parent = this.gameObject.transform;
			item.name = "geImage" + i;
			iPos =getPosByIndex(i);
			item.setLocation((int) iPos.x,(int) iPos.y,-0.1f);
			item.setDepth(2);
			cellItemList.Add(item);
		}
		if(pet==null)
		{
            pet = UICreate.createUIAtlasImage(this.gameObject, "", 224, -125, 73, 73);
            pet.setLocation(110,-420,-0.2f);
            pet.setDepth(4);
		}
		
		// In spite of its name, onSecond ticks every 0.1 s to age the footprints.
		InvokeRepeating("onSecond", 0.1f, 0.1f);

		
		if(DragonRoadUtil.isUpdateCd)
		{
			rUpdateCd();
		}
	}

	/// <summary>
	/// Clears the resume flag, then restarts the one-second cooldown ticker while time remains.
	/// CancelInvoke comes first so that repeated calls never stack a second ticker.
	/// </summary>
	public void rUpdateCd()
	{
		DragonRoadUtil.isUpdateCd = false;
		if(DragonRoadUtil.cdTime > 0 )
		{

			CancelInvoke("onCoolTime");
			InvokeRepeating("onCoolTime", 1, 1);
		}
        if (rollPanel == null)
            return;
        // Entered only when cdTime is not above -1; a cdTime of exactly 0 leaves the button and
        // label as they are.
        if (!(DragonRoadUtil.cdTime > -1))
        {
            if (huoliCoolTimeBtn != null)
                huoliCoolTimeBtn.enable = false;
            if (huoliCoolTime != null)
                huoliCoolTime.text = "";
        }
        if (DragonRoadUtil.petHp > 0)
        {
            if (rollPanel.glodCostLabel != null)
                rollPanel.glodCostLabel.text = "";
        }
        else
        {
            updateGlodLabel();
        }
	}
	/// <summary>
	/// Recomputes the cost, then shows it only when the pet has no vitality, the cost is positive
	/// and cdTime is not negative.
	/// </summary>
	private void updateGlodLabel()
	{
		updateMoney();
	
        if (rollPanel == null)
            return;
        if (DragonRoadUtil.petHp == 0 && DragonRoadUtil.cdMoney > 0 && DragonRoadUtil.cdTime >=0)
		{
            if (rollPanel.glodCostLabel != null)
                rollPanel.glodCostLabel.text = string.Format(LanUtil.getValue(102703), DragonRoadUtil.cdMoney);
		
		}else{
            if (rollPanel.glodCostLabel != null)
                rollPanel.glodCostLabel.text = "";
		}
	}

	private void updateMoney()
	{
		// The cost is the remaining time rounded up to whole cdBase units, times cdRate. Example:
		// cdTime 125, cdBase 60, cdRate 2 gives Ceil(2.08) = 3, so the cost is 6.
		DragonRoadUtil.cdMoney = (int)(Mathf.Ceil((float)DragonRoadUtil.cdTime / DragonRoadUtil.cdBase) * DragonRoadUtil.cdRate);
	}
	/// <summary>
	/// Runs each second. When time reaches zero or below, it stops itself and adds cdHp to the pet
	/// once. The label shows remaining time clamped at 0 and is blanked once time runs out.
	/// </summary>
	private void onCoolTime()
	{
		DragonRoadUtil.cdTime--;
		if(DragonRoadUtil.cdTime <=0 )
		{
			CancelInvoke("onCoolTime");
			DragonRoadUtil.petHp += DragonRoadUtil.cdHp;
			updateHp();
		}

		if(huoliCoolTime!=null)
		{
            huoliCoolTime.text = string.Format(LanUtil.getValue(102704), TimeTransform.getInstance().transSeconds6(DragonRoadUtil.cdTime <= 0 ? 0 : DragonRoadUtil.cdTime), DragonRoadUtil.cdHp);
			if(huoliCoolTimeBtn!=null)
			{

				// The speed-up button is clickable only while cooldown time remains.
				huoliCoolTimeBtn.enable = DragonRoadUtil.cdTime > 0;
			}
			if(DragonRoadUtil.cdTime<=0)
			{
				huoliCoolTime.text = "";
			}
		}
		updateGlodLabel();
	}
	/// <summary>
	/// Decrements every visible footprint's counter and returns the first expired one to the pool.
	/// The break stops iteration after the Remove changes the list; a second footprint expiring in
	/// the same tick is still at or below zero on the next tick and is removed then.
	/// </summary>
	private void onSecond()
	{
		geCount = geCountArr.Count;
		for(int i = 0; i < geCount;i++)
		{
			UIAtlasSimpleBg vo = geCountArr[i];
			vo.data = (int)vo.data - 1;
			if((int)vo.data <=0)
			{
				geCountArr.Remove(vo);
				vo.gameObject.SetActive(false);
				geEffectList.Add(vo);
				break;
			}
		}
	}
	public void rGetReward()
	{
		updateRewardPanel();
	}

	public void rNewBieClick()
	{
		rollPanel.rNewBieClick();
	}
	/// <summary>
	/// A value of 1 shows the toutian panel in place of the roll panel; any other value restores
	/// the roll panel. The cost labels are refreshed either way.
	/// </summary>
	public void showToutianPanel(int isShowToutian)
	{
		if(isShowToutian == 1)
		{
			toutianPanel.gameObject.SetActive(true);
			rollPanel.gameObject.SetActive(false);
			toutianPanel.setCostTip();

		}else{

			toutianPanel.gameObject.SetActive(false);
			rollPanel.gameObject.SetActive(true);
		}
		updateCoseTxt();
	}

	/// <summary>
	/// Maps a cell index onto a rectangle. Cells 0-10 form the bottom row from x -458 to 362 in
	/// steps of 82; 11-16 the right column at x 444, rising by 89 from y -205 to 240; 17-26 the top
	/// row, going left from 362 to -376; 27-31 the left column, falling from y 239 to -117.
	/// Example: index 13 gives (444, -27). Any other index returns (0,0), which showGeEffect and
	/// move treat as no position.
	/// </summary>
	private Vector2 getPosByIndex(int index)
	{
		Vector2 vec = new Vector2();
		if (index  >= 0 && index  <= 10)
		{
			vec.x =  -458 + index * 82;
			vec.y =  -205;
		}
		if (index >= 11 && index <= 16)
		{
			vec.x = 444;
			vec.y = -205 + (index - 11) * 89;
		}
		if (index >= 17 && index <= 26)
		{
			vec.x = 362 - (index - 17) * 82;
			vec.y = 240;
		}
		if (index >= 27 && index <= 31)
		{
			vec.x = -458;
			vec.y = 239 - (index - 27) * 89;
		}
		return vec;
	}

	/// <summary>
	/// Refused while the pet is moving. Otherwise the price is recomputed just before the popup so
	/// that it matches the current cdTime; confirming sends sClearCoolTimeRoad.
	/// </summary>
	private void onCoolTimeBtnClick(GameObject btn)
	{
        if (DragonRoadUtil.isMoving)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(102705));
            return;
        }
        if (DragonRoadUtil.cdTime > 0)
        {

            NoMoreTipsWindow.boxShow = true;
            updateMoney();
            NoMoreTipsWindow.showPopup("dragonRoad", string.Format(LanUtil.getValue(102706), DragonRoadUtil.cdMoney), new NoMoreTipsWindow.OKCallback(okCallBack), null, LanUtil.getValue(102707), "");

        }
	}

	private void okCallBack()
	{
		AppFacade.getInstance().SendNotification("sClearCoolTimeRoad");
	}
	/// <summary>
	/// Sends the claim only when rewards are waiting; otherwise an alert is shown.
	/// </summary>
	private void onWardBtnClick(GameObject btn)
	{
		if(DragonRoadUtil.rewardList.Count > 0)
		{
			AppFacade.getInstance().SendNotification("sGetWardDragonroad");
		}else{
            OperateAlert.getInstance().show(LanUtil.getValue(102708));
		}
	}

	/// <summary>
	/// petIndex 0 selects pet1, 1 selects pet2 and any other value pet3; the same atlas is given to
	/// both the panel icon and the board marker. The method then places the marker and shows the
	/// trap tip when the current cell is a trap. It marks the game over when both cell lists are
	/// empty, and otherwise draws the board.
	/// </summary>
	public void setData()
	{
        if (petImage != null)
        {
            string url;
            if (DragonRoadUtil.petIndex == 0)
            {
                url = petImage.Url = pet.Url = UrlManager.ModuleAtlasPath("dragonRoad", "pet1", "uiatlas");
            }
            else if (DragonRoadUtil.petIndex == 1)
            {
                url = petImage.Url = pet.Url = UrlManager.ModuleAtlasPath("dragonRoad", "pet2", "uiatlas");
            }
            else
            {
                url = petImage.Url = pet.Url = UrlManager.ModuleAtlasPath("dragonRoad", "pet3", "uiatlas");
            }
        }


		updateRewardPanel();
		Vector2 po = getPosByIndex(DragonRoadUtil.currentPosIndex);
		pet.setLocation(po.x,po.y,-0.2f);
		updateHp();
		updateCoseTxt();
		
		
		if(DragonRoadUtil.currentPosIndex < DragonRoadUtil.currentList.Count && DragonRoadUtil.currentPosIndex >= 0)
		{
			DragonVo vo = DragonRoadUtil.currentList[DragonRoadUtil.currentPosIndex];
			if(vo.type == 6 || (vo.type == 9 && vo.randomType == 6))
			{
                tips.text = string.Format(LanUtil.getValue(102709), DragonRoadUtil.currentList[DragonRoadUtil.currentPosIndex].value);
				showEffect(false, 6);
			}
		}
		if(DragonRoadUtil.currentList.Count == 0 && DragonRoadUtil.nextList.Count == 0)
		{
            OperateAlert.getInstance().show(LanUtil.getValue(102710));
			DragonRoadUtil.isGameOver = true;
		}else{
			updateAllRoundData(true, DragonRoadUtil.currentPosIndex);
			// Away from the start, cells already passed are overwritten with next-round data, as
			// during a walk.
			if(DragonRoadUtil.currentPosIndex != 0)
			{
				updateAllRoundData(false, DragonRoadUtil.currentPosIndex);
			}
			}
	}
	/// <summary>
	/// Fills the four slots in order from DragonRoadUtil.rewardList. Entries beyond the fourth are
	/// not displayed, unused slots are emptied, and the claim button is hidden when nothing is
	/// waiting.
	/// </summary>
	private void updateRewardPanel()
	{
		int count = DragonRoadUtil.rewardList.Count;
		for(int i =0; i < rewardList.Count; i++)
		{
			if(i < count)
			{
				ToolVO vo =   DragonRoadUtil.rewardList[i];
				LockImage  image = rewardList[i];
				image.Value = vo;
				
			}else{
				LockImage  image = rewardList[i];
				image.Value = null;
			}
		}
		getWardBtn.gameObject.SetActive(!(count == 0));
	}
	/// <summary>
	/// With isUpdateAll set, copies currentList into the cells and marks their backgrounds as
	/// current. Otherwise it copies nextList into cells 1 through index-7, so only cells well
	/// behind the pet switch to the next round. Example: index 10 updates cells 1-3, and an index
	/// of 7 or less updates none. Cell 0 is never taken from nextList.
	/// </summary>
	private void updateAllRoundData(bool isUpdateAll, int index)
	{
		if(isUpdateAll)
		{
			int i = DragonRoadUtil.currentList.Count;
			for( int j = 0; j < i; j++)
			{
				if(j < cellItemList.Count)
				{
					(cellItemList[j]).setMyData( DragonRoadUtil.currentList[j]);
					if(j < bgCellItemList.Count) (bgCellItemList[j]).changTo(RoundType.current);
				}
				
			}
		}else{
			for( int j = 1; j < index - 6; j++)
			{
				if(j < DragonRoadUtil.nextList.Count)
				{
					if(j < cellItemList.Count) (cellItemList[j]).setMyData( DragonRoadUtil.nextList[j]);
					if(j < bgCellItemList.Count) (bgCellItemList[j]).changTo(RoundType.next);
				}
			}
		}
	}
		
	/// <summary>
	/// Handles the reply to the next-round request. Empty lists end the game through setData and
	/// release the moving flag. Otherwise the board is redrawn, the request flag cleared, and the
	/// interrupted jump or walk resumed.
	/// </summary>
	public void rNewRoundData()
	{
		if(DragonRoadUtil.currentList.Count == 0 && DragonRoadUtil.nextList.Count == 0)
		{
			setData();
			DragonRoadUtil.isMoving = false;
			return;
		}
		lastPos = new Vector3(0, 0, 0);
		updateRewardPanel();
		updateAllRoundData(true, DragonRoadUtil.currentPosIndex);
		DragonRoadUtil.reqNextRoundData = false;
		if(DragonRoadUtil.isJumpToNextRound)
		{
			DragonRoadUtil.isJumpToNextRound = false;
			continueJump();
		}else{
			// Restarts the move ticker; the steps left after move stopped at cell 0 are still
			// queued in walkingArr.
			continueMove();
		}
	}

	/// <summary>
	/// By now showTargetEffect has wrapped the position into 0-31. The wrapped index is stored as
	/// the jump distance and the position is reset to 0, so the next fly lands on that same cell.
	/// Example: at 28 a jump of 6 gives 34, which becomes 2, so point is 2 and the fly goes from 0
	/// to 2.
	/// </summary>
	private void continueJump()
	{
		if(currentStepVo == null)
        {
            currentStepVo = new DragonStepVo();
		}
		currentStepVo.point = DragonRoadUtil.currentPosIndex;
		DragonRoadUtil.currentPosIndex = 0;
		showFlyToTarget();
	}
	private void continueMove()
	{
		InvokeRepeating("move", 0.4f, 0.4f);
	}
	/// <summary>
	/// The fly button is enabled only while the pet has vitality.
	/// </summary>
	private void updateHp()
	{
        huoliTips.text = string.Format(LanUtil.getValue(102711), DragonRoadUtil.petHp);

        if (rollPanel.toutianImage != null)
        {
            rollPanel.toutianImage.enable = DragonRoadUtil.petHp > 0;
        }

	}

	/// <summary>
	/// The gold cost is shown only when vitality is 0 and the cost is positive; otherwise the label
	/// is cleared and the free effect played. A toutianCost of 0 or -1 selects a fixed text, and
	/// any other value leaves that label untouched.
	/// </summary>
	private void updateCoseTxt()
	{
		updateMoney();
		if(DragonRoadUtil.cdMoney > 0 && DragonRoadUtil.petHp == 0)
		{
            rollPanel.glodCostLabel.text = string.Format(LanUtil.getValue(102712), DragonRoadUtil.cdMoney);
		}else{
			rollPanel.glodCostLabel.text = "";
			rollPanel.showFreeEffect();
		}
		if(DragonRoadUtil.toutianCost == 0)
		{
            rollPanel.toutianCostLabel.text = LanUtil.getValue(102713);
		}else if(DragonRoadUtil.toutianCost == -1)
		{
            rollPanel.toutianCostLabel.text = LanUtil.getValue(102714);
		}
	}
	
	/// <summary>
	/// Stores the step, plays the dice animation, and calls go after one second. rDice below skips
	/// the animation and is what checkNext uses for chained moves.
	/// </summary>
	public void beginRoll(DragonStepVo vo)
	{
		currentStepVo = vo;
		rollPanel.beginRoll(vo.point);
		AudioManager.play("lsmj_radom");
        Invoke("go", 1);
	}
	public void rDice(DragonStepVo vo)
	{
		currentStepVo = vo;
		go();
	}
	private void go()
	{
		updateCoseTxt();
		updateHp();
		
		// The pet moves unless it already stands on the step's endPos and that cell is a trap; in
		// that case the step just finishes.
		if(DragonRoadUtil.currentPosIndex != currentStepVo.endPos || !isInTrap())
		{
			showEffect(true);
			if(currentStepVo.point > 0)
			{
                OperateAlert.getInstance().show(string.Format(LanUtil.getValue(102715), currentStepVo.point));
			}
			if(DragonRoadUtil.isToutian)
			{
				DragonRoadUtil.isToutian = false;
				showFlyToTarget();
				tips.text ="";
			}else{
				// The cell being left becomes plain before the walk. changeToSimple skips cells 0
				// and 31 and cells of type 4 or 5.
				changeToSimple(DragonRoadUtil.currentPosIndex, 3, 0);
				moveToTarget(currentStepVo.point);
			}
		}else{
			endUpdate();
		}
	}

	/// <summary>
	/// Hides the marker and resets the cell it leaves; after one second showTargetEffect moves the
	/// index.
	/// </summary>
	private void showFlyToTarget()
	{
		changeToSimple(DragonRoadUtil.currentPosIndex, 3, 0);
		showEffect(false);
		AudioManager.play("lsmj_move");
		pet.gameObject.SetActive(false);
		Invoke("showTargetEffect", 1f);
	}

	private void showTargetEffect()
	{
		CancelInvoke("showTargetEffect");
		// Marks that cell 31 was reached or crossed. Example: 29 + 4 = 33 sets the flag, and the
		// index then wraps to 1.
		if(DragonRoadUtil.currentPosIndex <= 30 && DragonRoadUtil.currentPosIndex + currentStepVo.point >= 31)
		{
			DragonRoadUtil.isPass31 = true;
		}
		DragonRoadUtil.currentPosIndex += currentStepVo.point;
		// A negative jump from a type 5 cell can go below the start and is clamped to cell 0.
		if (DragonRoadUtil.currentPosIndex < 0)
		{
			DragonRoadUtil.currentPosIndex = 0;
		}
		// Wrapping past the end flags a pending next round only while rounds remain; on the last
		// round the flag stays clear and showPet ends the game.
		if (DragonRoadUtil.currentPosIndex >= 32)
		{
			DragonRoadUtil.currentPosIndex = DragonRoadUtil.currentPosIndex % 32;
			if(DragonRoadUtil.currentRound < DragonRoadUtil.totalRound)
			{
				DragonRoadUtil.isJumpToNextRound = true;
			}
		}
		showEffect(false);
		AudioManager.play("lsmj_move");
		
		Invoke("showPet", 0.5f);
	}
	/// <summary>
	/// Places the marker at the new index and grants the cell-31 reward if it was crossed. When a
	/// next round is pending, landing is not resolved here; changeSimpleAfterRandom sends the data
	/// request instead, and rNewRoundData later calls continueJump.
	/// </summary>
	private void showPet()
	{
		showEffect(true);
		CancelInvoke("showPet");
		Vector2 po = getPosByIndex(DragonRoadUtil.currentPosIndex);
		pet.gameObject.transform.localPosition = new Vector3(po.x, po.y, -0.2f);
		pet.gameObject.SetActive(true);
		updateAllRoundData(false, DragonRoadUtil.currentPosIndex);
		if(DragonRoadUtil.isPass31)
		{
			DragonRoadUtil.isPass31 = false;
			addReward(getItemByIndex(31).getMydata().vo, 31);
			if(DragonRoadUtil.currentRound >= DragonRoadUtil.totalRound)
			{
				gameOver();
				return;
			}
		}
		
		
		if(!DragonRoadUtil.isJumpToNextRound)
		{
			checkNext();
		}
		changeSimpleAfterRandom();


	}
	/// <summary>
	/// True for a type 6 cell, or for a type 9 cell whose randomType is 6; false when the index has
	/// no cell.
	/// </summary>
	private bool isInTrap()
	{
        DragonBoatCellItem item = getItemByIndex(DragonRoadUtil.currentPosIndex);
        if (item == null)
            return false;
        return (item.getMydata().type == 6 || (item.getMydata().type == 9 && item.getMydata().randomType == 6));
	}
	/// <summary>
	/// Rewrites the cell's data in place. Start cell 0, cell 31 and type 4 or 5 cells are left as
	/// they are.
	/// </summary>
	private void changeToSimple(int index,int type = 3,int value = 0)
	{
		if(index == 0 || index == 31) return;
        DragonBoatCellItem item = getItemByIndex(index);
        if (item == null)
            return;
		DragonVo vo = item.getMydata();
		if(vo == null || vo.type == 4 || vo.type == 5) return;

		vo.type = type;
		vo.value = value;
		item.setMyData(vo);
	}

	/// <summary>
	/// Builds the step queue. Forward indices wrap by subtracting 32, so passing the end yields a 0
	/// step, at which move pauses for the next round. Example: from 29 with 5 points the queue is
	/// 30, 31, 0, 1, 2. Backward indices are not wrapped, and 0 points leaves the queue empty.
	/// </summary>
	private void moveToTarget(int point)
	{
		int _endIndex = DragonRoadUtil.currentPosIndex + point;
		Vector3 po;
		walkingArr.Clear();
		if(_endIndex > DragonRoadUtil.currentPosIndex)
		{
			isForward = true;
			int targetIndex = 0;
			
			for(int i = DragonRoadUtil.currentPosIndex + 1; i <= _endIndex ; i++)
			{
				targetIndex = i;
				if (targetIndex >= 32)
				{
					targetIndex -= 32;
				}
				po =  getPosByIndex(targetIndex);
				po.z = targetIndex;
				walkingArr.Add(po);
			}
		}
		
		if( _endIndex < DragonRoadUtil.currentPosIndex)
		{
			
			isForward = false;
			for(int i = DragonRoadUtil.currentPosIndex - 1; i >= _endIndex ; i--)
			{
				po =  getPosByIndex(i);
				po.z = i;
				walkingArr.Add(po);
			}
		}
		tips.text = "";
		changeSimpleAfterRandom();
	
		CancelInvoke("move");
		// CancelInvoke keeps a second move ticker from running alongside the new one.
		InvokeRepeating("move", 0.1f, 0.3f);
	}

	/// <summary>
	/// Turns the cell remembered in randomIndex back to plain type 3. When a next round is pending,
	/// it sets the request flag and sends sBeginDragonRoad with 2; that reply arrives in
	/// rNewRoundData.
	/// </summary>
	private void changeSimpleAfterRandom()
	{
		if(randomIndex != -1)
		{

            DragonBoatCellItem item = getItemByIndex(randomIndex);
            if (item == null)
                return;
            DragonVo vo = item.getMydata();
            vo.type = 3;
			vo.value = 0;
			item.setMyData(vo);
			randomIndex = -1;
		}
        if (DragonRoadUtil.isJumpToNextRound)
        {
            DragonRoadUtil.reqNextRoundData = true;
            AppFacade.getInstance().SendNotification("sBeginDragonRoad", 2);
        }
	}
	/// <summary>
	/// Returns null for an index at or past the end of the cell list.
	/// </summary>
	private DragonBoatCellItem getItemByIndex(int index)
	{
		if(index >=cellItemList.Count ) return null; else
			return cellItemList[index];
	}
	/// <summary>
	/// Each tick takes one step from the queue. Every valid board position has nonzero x and y, so
	/// steps mapped to (0,0) are skipped. Once the queue is empty, the pet's index becomes the last
	/// step's index and the landing cell is resolved; if no step was taken, the move just ends.
	/// </summary>
	private void move()
	{

		if(walkingArr.Count > 0 )
		{
			Vector3 obj = walkingArr[0];
			lastPos = obj;
			walkingArr.RemoveAt(0);
			if(obj.x != 0 && obj.y != 0)
			{
				// While walking forward, cells left behind switch to next-round data.
				if(isForward)  updateAllRoundData(false, (int)obj.z);
				if(obj.z == 31)
				{
					addReward(getItemByIndex( 31).getMydata().vo,31);
                    if (DragonRoadUtil.currentRound >= DragonRoadUtil.totalRound)
                    {
                        gameOver();
                    }
				}
				// Reaching cell 0 stops the ticker and requests the next round; the remaining
				// steps stay queued. The tween for this step still plays.
				if(obj.z == 0)
				{
					CancelInvoke("move");
					DragonRoadUtil.currentPosIndex = 0;
						DragonRoadUtil.reqNextRoundData = true;
					AppFacade.getInstance().SendNotification("sBeginDragonRoad", 2);
				}

				AudioManager.play("lsmj_move");
				iTween.MoveTo(pet.gameObject, iTween.Hash("position", new Vector3( obj.x, obj.y , -0.2f), "time", 0.1, "islocal", true));
				if(isForward)
				{
					// The footprint goes on the cell just left. A forward step onto 0 asks for
					// index -1, which maps to (0,0), so showGeEffect draws nothing.
					showGeEffect((int)obj.z - 1);
				}else{
					showGeEffect((int)obj.z + 1);
				}

			}
		}else{
			CancelInvoke("move");
			if(lastPos.x != 0 && lastPos.y != 0 )
			{
				DragonRoadUtil.currentPosIndex = (int)lastPos.z;
				checkNext();
			}else{
				endUpdate();
			}
		}
	}

	/// <summary>
	/// Stops the walk and empties both cell lists, so later calls to setData or rNewRoundData find
	/// an empty board.
	/// </summary>
	private void gameOver()
	{
		CancelInvoke("move");
		walkingArr.Clear();
		DragonRoadUtil.currentList.Clear();
		DragonRoadUtil.nextList.Clear();
		endUpdate();
        OperateAlert.getInstance().show(LanUtil.getValue(102710));
		DragonRoadUtil.isGameOver = true;
	}
		
	/// <summary>
	/// Reuses a pooled footprint or creates one, then hands it to onSecond with a fresh countdown.
	/// </summary>
	private void showGeEffect(int index)
	{
		Vector2 po =  getPosByIndex(index);
		if(po.x == 0 && po.y == 0) return;

		UIAtlasSimpleBg vo = null;
		
		if(geEffectList.Count > 0)
		{
			vo = geEffectList[0];
			geEffectList.RemoveAt(0);
		}else{
			vo = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("dragonRoad", "foot", "uiatlas"), 0, 0, 38, 40, 0f);
			vo.setDepth(3);
		}
		vo.setLocation( po.x, po.y,-0.1f);
		vo.data = GE_TIMEOUT_TIME;
		geCountArr.Add(vo);
		vo.gameObject.SetActive(true);
	}



	/// <summary>
	/// Resolves the landing cell. Types 1-3 end the move. Type 4 flies forward by value and type 5
	/// backward. Type 6, or type 9 resolving to 6, is a trap. Type 7 adds vitality and type 8
	/// grants its reward. Any other type 9 converts the cell to its randomType and value, then
	/// resolves it again.
	/// </summary>
	private void checkNext()
	{
        DragonBoatCellItem item = getItemByIndex(DragonRoadUtil.currentPosIndex);
        if (item == null)
        {
            endUpdate();
            return;
        }
		DragonVo vo = item.getMydata();
		if(vo.type == 1)
		{
			endUpdate();
		}else if(vo.type == 2)
		{
			endUpdate();
		}else if(vo.type == 3)
		{
			endUpdate();
		}else if(vo.type == 4)
		{
            // Sets a fly of vo.value cells and re-enters go through rDice; isToutian makes go fly
            // instead of walk.
            OperateAlert.getInstance().show(string.Format(LanUtil.getValue(102716), Mathf.Abs(vo.value)));
			currentStepVo.point = vo.value;
			DragonRoadUtil.isToutian = true;

			rDice(currentStepVo);
		}else if(vo.type == 5)
		{
            OperateAlert.getInstance().show(string.Format(LanUtil.getValue(102717), Mathf.Abs(vo.value)));
			// The value is negated, so showTargetEffect moves the pet backward.
			currentStepVo.point = -vo.value ;
			DragonRoadUtil.isToutian = true;
			rDice(currentStepVo);
		
		}else if(vo.type == 6 || (vo.type == 9 && vo.randomType == 6))
		{
			tips.text = string.Format(LanUtil.getValue(102709), vo.value);
			showEffect(false, vo.type);
			endUpdate();
			AudioManager.play("lsmj_trap");
		}else if(vo.type == 7)
		{

			showEffect(false, vo.type);

			DragonRoadUtil.petHp += vo.value;
			updateHp();
            OperateAlert.getInstance().show(string.Format(LanUtil.getValue(102718), vo.value));
			changeToSimple(DragonRoadUtil.currentPosIndex, 3);
			endUpdate();
		}else if(vo.type == 8)
		{
			addReward(vo.vo, DragonRoadUtil.currentPosIndex);
			changeToSimple(DragonRoadUtil.currentPosIndex, 3);
			endUpdate();
		}else if(vo.type == 9)
		{
			OperateAlert.getInstance().show(LanUtil.getValue(102719));
			// A random cell that became a fling cell is remembered, so it can be reset after the
			// fly that follows.
			if(vo.randomType == 4 || vo.randomType == 5)
			{
				randomIndex = DragonRoadUtil.currentPosIndex;
			}
			changeToSimple(DragonRoadUtil.currentPosIndex, vo.randomType, vo.value);
			checkNext();
		}

	}
	
	/// <summary>
	/// With isDispose set, destroys the current effect. Otherwise it loads an asset chosen by type:
	/// 6 trap, 7 recover, anything else shadow. The type travels as the load's custom parameter.
	/// </summary>
	private void showEffect(bool isDispose, int type = 0)
	{
		if(isDispose)
		{
			if(trapEffectGo!=null)
			{
				UnityEngine.Object.Destroy(trapEffectGo);
				trapEffectGo = null;
			}
		}else{
			if(type == 6)
            {
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("lsmj_trap", "effects"), loadLightComplete, type, null, null, 2);
			}else if(type == 7)
			{
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("lsmj_recover", "effects"), loadLightComplete, type, null, null, 2);
			}
			else{
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("lsmj_shadow", "effects"), loadLightComplete, type, null, null, 2);
			}
		}
	}

	/// <summary>
	/// Removes any earlier effect, then instantiates the prefab matching the type, which is
	/// compared as the text "6" or "7". It places the effect 23 units below the current cell and
	/// releases the loaded resource.
	/// </summary>
	private void loadLightComplete(LoadParam param)
	{
		showEffect(true);
		Vector2 po =  getPosByIndex(DragonRoadUtil.currentPosIndex);

		if(param.customParam.ToString() == "6")
		{

			trapEffectGo = Instantiate(param.assetbundle.Load("lsmj_trap")) as GameObject;

		}else if(param.customParam.ToString() == "7"){

			trapEffectGo = Instantiate(param.assetbundle.Load("lsmj_recover")) as GameObject;
		}else{
			trapEffectGo = Instantiate(param.assetbundle.Load("lsmj_shadow")) as GameObject;
		}
		trapEffectGo.transform.parent = this.gameObject.transform;
		trapEffectGo.transform.localScale = Vector3.one;
		trapEffectGo.transform.localPosition = new Vector3(po.x, po.y - 23, 0);
		trapEffectGo.name = "trapEffectGo";
		// Reset the shader for each transform child under this GameObject.
		EffectUitl.resetShader(trapEffectGo.transform);

		LoadManager.getInstance().removeResource(param.url);
	}
	
	/// <summary>
	/// Ends a move. Vitality is taken from the step's endHp rather than computed here, and clearing
	/// isMoving allows the next roll.
	/// </summary>
	private void endUpdate()
	{
		DragonRoadUtil.petHp = currentStepVo.endHp;
		updateHp();
		DragonRoadUtil.isMoving = false;
	}
	/// <summary>
	/// A single flying icon is created once and reused. It tweens from the cell to the slot over
	/// 0.5 s, and a frame timer is also registered to call flyImageOver.
	/// </summary>
	private void showFlyPackGood(ToolVO vo, int index, int targetIndex)
	{
		if(flyImage == null)
		{
			GameObject go = new GameObject();
			flyImage = go.AddComponent<LockImage>();
			 go.name = "equipImage";
			 go.layer = this.gameObject.layer;
			 go.transform.parent = this.gameObject.transform;
			 flyImage.setSize( PackUtil.packImageWidth, PackUtil.packImageHeight);
			 flyImage.cellType = PackCellSlotType.reward;
			 flyImage.setPackImageDepth(5);
			
		}

		flyImage.Value = vo;
		
		Vector2 po = getPosByIndex(index);
	

		 flyImage.setLocation(po.x, po.y,-0.1f);
		 flyImage.gameObject.SetActive(true);
		iTween.MoveTo(flyImage.gameObject, iTween.Hash("position", new Vector3( -336 + targetIndex * 92, -44, -0.1f), "time", 0.5f, "islocal", true, "oncomplete", "flyImageOver"));


		 FrameTimerManager.getInstance("default").add( 15, 1, flyImageOver, null, -1);
	}
	/// <summary>
	/// Unregisters the frame timer, stops the tween, and hides the icon.
	/// </summary>
	private void flyImageOver()
	{
		FrameTimerManager.getInstance("default").remove(flyImageOver);
		if(flyImage != null)
		{
			iTween.Stop(flyImage.gameObject);
			flyImage.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Converts the pack update into a ToolVO and does nothing when that fails. An item matching an
	/// existing entry's id and bind is merged by adding counts; otherwise targetIndex reaches the
	/// list length and the item is appended. Example: with rewards [A, B], a new B flies to slot 1
	/// and adds to B's count, while a new C flies to slot 2 and is appended.
	/// </summary>
	private void addReward(PackUpdateVO packVo, int index = 0)
	{
        ToolVO vo = (ToolVO)PackListUtil.getInstance().getVoByPackUpdateVO(packVo);

		if(vo == null) return;
		
		AudioManager.play("lsmj_award");
		int idsLength = DragonRoadUtil.rewardList.Count;
		int targetIndex = 0;
		ToolVO  rVo;
				
		for(int i =0; i <DragonRoadUtil.rewardList.Count; i++ ) {
			
			rVo = DragonRoadUtil.rewardList[i];
			if(rVo == null) continue;			
			if(rVo.id == vo.id && rVo.bind == vo.bind)
			{
				rVo.counts += vo.counts;
				break;
			}else{
				targetIndex ++;
			}
		}
		showFlyPackGood(vo, index,targetIndex);
		if (targetIndex == idsLength) {
            DragonRoadUtil.rewardList.Add(vo);
		}

		updateRewardPanel();
		// The cell-31 reward uses its own message showing only the name; other rewards show the
		// name and count.
		if(index == 31)
		{
            OperateAlert.getInstance().show(string.Format(LanUtil.getValue(102720), vo.name));
		}else{

            OperateAlert.getInstance().show(string.Format(LanUtil.getValue(102721), vo.name, vo.counts));
		}
	}


	public void disposeBallEfect()
	{
		if(rollPanel != null)
		{
			rollPanel.disposeBallEfect();
		}
	}

	/// <summary>
	/// Releases the widgets, footprint pools, cell layers and sub-panels, and cancels the onSecond
	/// and move tickers before the base dispose.
	/// </summary>
	public override void dispose ()
	{
		if(petImage!=null)
		{
			petImage.Clean();
			petImage = null;
		}
		if(pet!=null)
		{
			pet.Clean();
			pet = null;
		}
		
		if(petVitality!=null)
		{
			petVitality.Clean();
			petVitality = null;
		}
		if(geCountArr!=null)
		{
			DestoryUtil.disposeUIAtlasSimpleBg(geCountArr);
			geCountArr =null;
		}
		if(geEffectList!=null)
		{
			DestoryUtil.disposeUIAtlasSimpleBg(geEffectList);
			geEffectList =null;
		}
		
		if(rewardList != null)
		{
			LockImage image;
			int len = rewardList.Count;
			for(int i = 0; i <len; i++)
			{
				image = rewardList[i];
				image.Clean();
			}
			rewardList.Clear();
			rewardList = null;
		}
		if(cellItemList!=null)
		{
			DestoryUtil.disposeDragonBoatCellItem(cellItemList);
			cellItemList = null;
		}
		
		if(bgCellItemList!=null)
		{
			DestoryUtil.disposeDragonBoatCellItem(bgCellItemList);
			bgCellItemList = null;
		}
		if(rollPanel!=null){
			rollPanel.dispose();
			rollPanel = null;
		}
		if(toutianPanel!=null){
			toutianPanel.dispose();
			toutianPanel = null;
		}
		CancelInvoke("onSecond");
		CancelInvoke("move");
		if(myBg2!=null)
		{
			myBg2.Clean();
			myBg2 = null;
		}
		base.dispose ();

	}




	}
}
