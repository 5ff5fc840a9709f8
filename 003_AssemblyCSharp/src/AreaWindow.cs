/*
 * Runs a full-screen arena panel that shows the player's rank, stats, countdowns, reward and
 * recent records, plus a scrolling list of opponents. OnStart registers an AreaMediator and starts
 * the initUI coroutine, which builds every widget, waits one frame and then sends the
 * "sGetAreaInfo" request. The public r-prefixed methods redraw from the static fields on AreaUtil,
 * which this class also changes: onTime counts its cool time and next-reward time down. Once
 * rAreaInfo has run, onTime ticks through TimeManager. destroy undoes OnStart: it removes the
 * timer, the repeating invoke and the mediator, turns the main camera back on and clears AreaUtil.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
public class AreaWindow:Window
{
	private UISprite closeBtn;

	UISprite headImage;

	UILabel goldText;
	UILabel bindGoldText;
	UISprite lingliIcon;
	UISprite bindCopperIcon;

	UILabel rankText;
	UILabel fightingText;
	UILabel leftTimeText;
	UILabel coolTimeLabel;

	UILabel rewardLabel;
	UILabel rewardTimeLabel;

	UILabel leftTimeLabel;
	UILabel coolTimeText;
	UILabel reward1Text;
	UILabel reward2Text;
	UILabel nextrewardTimeText;

	Button addTimeBtn;

	Button clearCoolTimeBtn;
	Button rewardBtn;

	AssemblyCSharp.DragList dragList;

	UILabel topTipText;
	UILabel bottomTipText;

	/// <summary>
	/// Queue of formatted messages, oldest first: rDoubleKillInfo appends to the end and
	/// showDoubleKillInfo takes from the front.
	/// </summary>
	List<string> doubleWinList;

	UIAtlasSimpleBg leftBg;
	UISprite bottomBg;
	UISprite topBg;
	UIAtlasSimpleBg bottomRecord;
	UISprite infoBg;

	SimpleBg myBg;
	UIAtlasSimpleBg infoTitle;
	UISprite blackBg;
	SimpleBg centerBg;
	UISprite bg1;

	UISprite geBg;

	UILabel bottomLabel;

	UISprite separatorSprite1;
	UISprite separatorSprite2;
	UISprite separatorSprite3;

	SimpleBg allBg;
	SimpleBg theBg;

	UISprite moneybg1;
	UISprite lingbg1;
	
	/// <summary>
	/// Effect shown while a reward is available; freeLoad destroys any earlier instance before
	/// making a new one, so at most one exists.
	/// </summary>
	GameObject freeEffect;
	/// <summary>
	/// Static so other code can check whether the panel is open without a reference to it; set in
	/// OnStart and cleared in destroy.
	/// </summary>
	public static bool isWindowShow=false;

	protected override void OnStart()
	{		
		isWindowShow = true;
		doubleWinList = new List<string>();
		setWidgetsAreStatic(false);
		// The mediator is registered before the coroutine starts, so it already exists when initUI
		// sends its requests a frame later.
		AppFacade.getInstance().RegisterMediator(new AreaMediator(this));

		setSize((int)GlobalVar.fullScreenWidth,(int)GlobalVar.fullScreenHeight);
		
		this.isScale = false;

		this.StartCoroutine(initUI());

		// The scene camera is switched off while this full-screen panel covers it; destroy
		// switches it back on.
		GameWorld.main_camera.enabled = false;

		base.z = 16;
	}
	protected override void OnLaterStart()
	{
		base.OnLaterStart();
		setLocation(-GlobalVar.fullScreenWidth/2,GlobalVar.fullScreenHeight/2,-10);
		this.SetBGLocation(-GlobalVar.fullScreenWidth/2,GlobalVar.fullScreenHeight/2,-10);

			setCloseBtnDepth(getParentDepth()+1);
			// Stretches the 1136x640 design layout to the real screen, e.g. a 1920x1080 screen
			// gives a scale of about (1.690, 1.6875, 1).
			gameObject.transform.localScale = new Vector3(GlobalVar.fullScreenWidth / 1136f, GlobalVar.fullScreenHeight / 640f, 1f);
			// The close button's x of 1123 design units is multiplied by the horizontal scale,
			// while its y of -63 is not scaled.
			btnClose.gameObject.transform.localPosition = new Vector3(1123 * gameObject.transform.localScale.x,  -63,0);
	}
	IEnumerator initUI(){
		// Guarded so an existing background is kept rather than created a second time.
		if (allBg == null) {
			allBg = UICreate.createSimpleBg(this.gameObject, UrlManager.GetImagesPath("area/allBg.png"), 568, -319, 1138, 640,0);
			allBg.setLocation(568,-319,0);
			allBg.depth = 2;
		}
		
		// The window origin is its top-left corner, so the screen centre sits at (+w/2, -h/2),
		// e.g. (568, -320) on a 1136x640 screen.
		int x = (int)GlobalVar.fullScreenWidth / 2;
		int y = (int)-GlobalVar.fullScreenHeight / 2;
		blackBg = UICreate.createUISprite(this.gameObject, "black_bg",x,y);
		blackBg.SetDimensions((int)GlobalVar.fullScreenWidth, (int)GlobalVar.fullScreenHeight);
		// A half-transparent layer at depth -2 dims everything behind the panel.
		blackBg.color = new Color(1f, 1f, 1f, 0.5f);
		blackBg.depth = -2;
		blackBg.transform.localPosition = new Vector3(x, y,0);

		if (theBg == null) {
			int thecareer = PlayerData.getInstance().data.career;
			// The picture depends on the player's career value, e.g. career 2 loads area/my_2.png.
			theBg = UICreate.createSimpleBg(this.gameObject, UrlManager.GetImagesPath("area/my_" + thecareer + ".png"), 163, -267, 316, 432,0);
			theBg.setLocation(163,-267,0);
			theBg.depth = 3;
		}
		
		geBg = UICreate.createUISprite(this.gameObject, "single_grid",(int)(124 / 2.0f) + 9, -133 - 52);
		geBg.depth = 2;
		geBg.SetDimensions(72,72);		
		goldText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		goldText.name = "goldText";
		goldText.pivot = UIWidget.Pivot.TopLeft;
		goldText.transform.localPosition = new Vector3(120, -502, 0);
		goldText.depth = 4;
		// Both currency labels are created hidden and are never shown in this class.
		goldText.gameObject.SetActive(false);
		
		
		bindGoldText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		bindGoldText.name = "bindGoldText";
		bindGoldText.pivot = UIWidget.Pivot.TopLeft;
		bindGoldText.transform.localPosition = new Vector3(251, -502, 0);
		bindGoldText.depth = 4;
		bindGoldText.gameObject.SetActive(false);
	
		lingliIcon = UICreate.createUISprite(this.content, "lingli", 399, -534);
		lingliIcon.depth = 4;
		lingliIcon.SetDimensions(32,26);
		bindCopperIcon = UICreate.createUISprite(this.content, "money_0", 402, -494);
		bindCopperIcon.depth = 4;
		moneybg1 = UICreate.createUISprite(this.content, "ComboBox_defaultImage", 460, -494);
		moneybg1.depth = 3;
		moneybg1.SetDimensions(158,32);
		lingbg1 = UICreate.createUISprite(this.content, "ComboBox_defaultImage", 460, -534);
		lingbg1.depth = 3;
		lingbg1.SetDimensions(158,32);

		UILabel buttomLabelTip=UICreate.createHyLabel(this.content,LanUtil.getValue("101629"),969,13,new UIEventListener.VoidDelegate(onTipClick));
		buttomLabelTip.effectStyle=UILabel.Effect.None;
		
		rankText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		rankText.name = "rankText";
		rankText.pivot = UIWidget.Pivot.TopLeft;
		rankText.transform.localPosition = new Vector3(50, -447, 0);
		rankText.depth = 3;
		rankText.text = "";
		rankText.fontSize = 23;
		rankText.overflowMethod = UILabel.Overflow.ResizeFreely;
		
		fightingText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		fightingText.name = "fightingText";
		fightingText.pivot = UIWidget.Pivot.TopLeft;
		fightingText.transform.localPosition =new Vector3(50, -500, 0);
		fightingText.depth = 3;
		fightingText.text = "";
		fightingText.overflowMethod = UILabel.Overflow.ClampContent;
		fightingText.SetDimensions(195,40);
		fightingText.fontSize = 23;
		
		leftTimeText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		leftTimeText.name = "leftTimeText";
		leftTimeText.pivot = UIWidget.Pivot.TopLeft;
		leftTimeText.transform.localPosition = new Vector3(245, -500, 0);
		leftTimeText.depth = 3;
		leftTimeText.text = "";
		leftTimeText.color = Color.white;
		leftTimeText.fontSize = 23;
		leftTimeText.overflowMethod = UILabel.Overflow.ResizeFreely;
		
		coolTimeText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		coolTimeText.name = "coolTimeText";
		coolTimeText.pivot = UIWidget.Pivot.TopLeft;
		coolTimeText.transform.localPosition = new Vector3(203, -447, 0);
		coolTimeText.depth = 3;
		coolTimeText.text = "00:00";
		coolTimeText.text = "";
		coolTimeText.color = Color.white;
		coolTimeText.fontSize = 23;
		coolTimeText.overflowMethod = UILabel.Overflow.ResizeFreely;
		
		reward1Text = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		reward1Text.name = "reward1Text";
		reward1Text.pivot = UIWidget.Pivot.TopLeft;
		reward1Text.transform.localPosition = new Vector3(421, -526, 0);
		reward1Text.depth = 4;
		reward1Text.text = "";
		reward1Text.fontSize = 20;
		
		reward2Text = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		reward2Text.name = "reward2Text";
		reward2Text.pivot = UIWidget.Pivot.TopLeft;
		reward2Text.transform.localPosition = new Vector3(421, -484, 0);
		reward2Text.depth = 4;
		reward2Text.text = "";
		reward2Text.fontSize = 22;
		
		nextrewardTimeText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		nextrewardTimeText.name = "nextrewardTimeText";
		nextrewardTimeText.pivot = UIWidget.Pivot.TopLeft;
		nextrewardTimeText.transform.localPosition = new Vector3(384, -452, 0);
		nextrewardTimeText.depth = 3;
		nextrewardTimeText.text = "00:00";
		nextrewardTimeText.color = Color.white;
		nextrewardTimeText.fontSize = 22;
		nextrewardTimeText.overflowMethod = UILabel.Overflow.ResizeFreely;
		
		topTipText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		topTipText.name = "topTipText";
		topTipText.pivot = UIWidget.Pivot.Center;
		topTipText.transform.localPosition = new Vector3(651, -20, 0);
		topTipText.depth = 3;
		topTipText.SetDimensions(800,30);
		topTipText.text = "";
		topTipText.fontSize = 20;
		
		bottomTipText = UICreate.createNormalLabel(this.content, "label", 0, 0, 100, 30, 20);
		bottomTipText.name = "bottomTipText";
		bottomTipText.pivot = UIWidget.Pivot.TopLeft;
		bottomTipText.alignment = NGUIText.Alignment.Left;
		bottomTipText.transform.localPosition = new Vector3(686, -445, 0);
		bottomTipText.overflowMethod = UILabel.Overflow.ClampContent;
		bottomTipText.SetDimensions(394,84);
		bottomTipText.depth = 3;
		bottomTipText.spacingY = 10;
		bottomTipText.text = "";
		bottomTipText.fontSize = 17;

		if (clearCoolTimeBtn == null) {
			clearCoolTimeBtn = UICreate.createButton(this.content,"button",0,0,125,60,24);
			clearCoolTimeBtn.setText(LanUtil.getValue("101617"));
			clearCoolTimeBtn.name = "clearCoolTimeBtn";
			clearCoolTimeBtn.setSize(95,53);
			clearCoolTimeBtn.setLocation(239, -338, -10);
			clearCoolTimeBtn.onClick = onclearCoolTimeBtnClick;
			clearCoolTimeBtn.effectStyle(UILabel.Effect.None,new Color(0x60 /255.0f, 0x24 /255.0f, 0x00,1));
			clearCoolTimeBtn.setDepth(3);
			clearCoolTimeBtn.FontSize = 24;
			// The button starts disabled; onTime sets it each tick so it is enabled only while
			// cool time remains.
			clearCoolTimeBtn.enabled = false;
		}
		
		if (rewardBtn == null) {
			rewardBtn = UICreate.createButton(this.content,"button",0,0,125,60,24);
			rewardBtn.setText(LanUtil.getValue("101618"));
			rewardBtn.name = "rewardBtn";
			rewardBtn.setSize(95,53);
			rewardBtn.setLocation(596, -521, -10);
			rewardBtn.onClick = onRewardClick;
			rewardBtn.effectStyle(UILabel.Effect.None,new Color(0x60 /255.0f, 0x24 /255.0f, 0x00,1));
			rewardBtn.setDepth(3);
			rewardBtn.FontSize = 24;
		}
		
		if (dragList == null) {
			// Rows are AreaListItem cells; rAreaInfo fills them from AreaUtil.listData.
			dragList = new AssemblyCSharp.DragList(this.content, new Vector4(346, -81, 945, 442), AssemblyCSharp.DragList.Vertical, "dragList");
			dragList.setCell<AssemblyCSharp.AreaListItem>(417, 228, 1, 1, -7f, -82);
			dragList.setLocation(336,-141,0);
			dragList.setBarVisible(false);
			dragList.depth = getParentDepth()+1;
		}

		// Everything below this yield runs one frame later.
		yield return 0;

		AppFacade.getInstance().SendNotification("lRefreshAreaMainIcon",false);
		AppFacade.getInstance().SendNotification("sGetAreaInfo");

		this.gameObject.transform.localScale = new Vector3(GlobalVar.fullScreenWidth / 1136f, GlobalVar.fullScreenHeight / 640f, 1f);
		// The first queued message appears after 2 seconds, then one more every 5 seconds.
		InvokeRepeating("showDoubleKillInfo", 2, 5);
		
		// An event stored in AreaUtil before the window opened is queued now, so it is also shown.
		if (AreaUtil.doubleSkillVo != null) {
			rDoubleKillInfo(AreaUtil.doubleSkillVo);	
		}
		PopupUtil.hideBg();
	}
	private void showDoubleKillInfo()
	{
		// With an empty queue the last message stays on screen.
		if (doubleWinList.Count > 0) {
			
			string infoStr = doubleWinList[0];
			
			doubleWinList.RemoveAt(0);
			
			this.topTipText.text = HtmlUtil.blod(infoStr);
		}
	}
	
	void onRewardClick (GameObject go )
	{
		//领取奖励
		this.rewardBtn.enable = false;

		// Disabling the button and removing the effect both happen before the request is sent, so
		// a second click does nothing.
		if (freeEffect != null) {
			Destroy (freeEffect);
			freeEffect = null;
		}

		AppFacade.getInstance().SendNotification("sAreaReward");
	}
	/// <summary>
	/// Redraws every stat from AreaUtil, pads the opponent list to four entries, reverses it and
	/// binds it, then starts the countdown through onTime.
	/// </summary>
	public void rAreaInfo(){
		
		this.rankText.text = LanUtil.getValue("110500") + AreaUtil.rank;
		this.fightingText.text =LanUtil.getValue("110501") + AreaUtil.fighting;
		
		this.leftTimeText.text = LanUtil.getValue("110502") + AreaUtil.left_times;
		this.coolTimeText.text = LanUtil.getValue("110503") + TimeTransform.getInstance().transSeconds5(AreaUtil.left_coolTime);
		
		this.reward1Text.text = AreaUtil.anima+"";
		this.reward2Text.text = AreaUtil.bind_copper+"";
		this.nextrewardTimeText.text = LanUtil.getValue("110504") + "[ff0000]" + TimeTransform.getInstance().transSeconds6(AreaUtil.next_time)+"[-]";
		this.rewardBtn.enable = AreaUtil.have_reward;
		if (AreaUtil.have_reward) {
			// The effect loads asynchronously; freeLoad places it once the download completes.
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_tianDiBaoKu","effects"), new LoadRequest.DownCompleteDelegate(freeLoad), null, null, null, 2);
		}
		
		AreaVo theVo = null; 
		int i = 0;
		int num = AreaUtil.listData.Count;
		if (NewBieUtil.IsGuiding()) {//为新手竞技场做判断		
			int len = num;
			// The loop overwrites the id on each match, so the last entry that is not the player
			// becomes the guide target.
			for (i = 0; i < len; i++) {
				theVo = AreaUtil.listData[i] as AreaVo;
				if (theVo != null && PlayerData.getInstance().data.roleId != theVo.data.roleId) {
					NewBieUtil.curGuideThingID = theVo.data.roleId.ToString();
				}
			}
			// If no target id is set, the guided step ends here.
			if (NewBieUtil.curGuideThingID == null)
				NewBieUtil.GuideOver();			
		}
		
		// Example: two real entries get two placeholders with ranks 3 and 4, because Count grows
		// after each Add.
		if (num < 4) {
			for (i = 1; i <= (4 - num); i++) {
				theVo = new AreaVo();
				theVo.data = new UsData();
				theVo.rank = AreaUtil.listData.Count + 1;
				theVo.isEmptyData = true;
				AreaUtil.listData.Add(theVo);
			}
		}
		
		// Reverses the shared list in place, e.g. ranks [1,2,3,4] become [4,3,2,1], so any
		// placeholders come first.
		AreaUtil.listData.Reverse();
		dragList.setListData(AreaUtil.listData);
		updateBottomData();
		// Each call to onTime takes one unit off both countdowns.
		TimeManager.add(new TimeVo.TimeFunc(onTime));
	}

	public void freeLoad(LoadParam param){
		
		if (freeEffect != null) {
			Destroy (freeEffect);
		}
		// The asset is instantiated from the loaded bundle; the bundle is released at the end once
		// the copy exists.
		freeEffect = GameObject.Instantiate(param.assetbundle.Load("GUI_tianDiBaoKu")) as GameObject;

		freeEffect.transform.parent = gameObject.transform;
		freeEffect.transform.localPosition = new Vector3(615, -561, -10);
		freeEffect.transform.localScale = new Vector3(0.14f,0.08f,1);
		EffectUitl.resetShader(freeEffect.transform);
		int count=freeEffect.transform.childCount;
		// Every child of the effect gets the same render queue value.
		for(int i=0;i<count;i++){
			freeEffect.transform.GetChild(i).renderer.material.renderQueue=3500;
		}
		// Assumes the effect has at least one child; the first child is repositioned and rescaled
		// separately.
		Transform paChild = freeEffect.transform.GetChild(0);
		paChild.localPosition = new Vector3(-142, -114, 0);
		paChild.localScale = new Vector3(143, 139, 100);
		LoadManager.getInstance().removeResource(param.url);
	}

	/// <summary>
	/// Builds one line of text for each of the first three records and writes them all to the
	/// bottom label. If there are no records, the previous text stays.
	/// </summary>
	void updateBottomData()
	{
		if (AreaUtil.bottomData.Count > 0) {
			
			AreaBottomVo vo=null;
			string str="";
			string tipStr="";
			
			for (int i=0; i < AreaUtil.bottomData.Count && i < 3; i++) {
				
				vo = AreaUtil.bottomData[i];
				
				// Elapsed time for the record, formatted once and used as the first format
				// argument.
				string passTimeStr = TimeTransform.getInstance().transSeconds2(vo.passTime);
				
				// Eight texts are chosen from three flags: type 0 or any other type, win or loss,
				// and whether the rank changed. Each text receives time, name and rank.
				if (vo.type == 0) {
					if (vo.isWin) {
						if (vo.rankChange) {
							str = string.Format(LanUtil.getValue("101604"), passTimeStr, vo.name, vo.rank);
						}else
						{
							str = string.Format(LanUtil.getValue("101607"), passTimeStr, vo.name, vo.rank);
						}
					}else
					{
						if (vo.rankChange) {
							str = string.Format(LanUtil.getValue("101605"), passTimeStr, vo.name, vo.rank);
						}else
						{
							str = string.Format(LanUtil.getValue("101608"), passTimeStr, vo.name, vo.rank);
						}
					}
				}else
				{
					if (vo.isWin) {
						if (vo.rankChange) {
							str = string.Format(LanUtil.getValue("101606"), passTimeStr, vo.name, vo.rank);
						}else
						{
							str = string.Format(LanUtil.getValue("101610"), passTimeStr, vo.name, vo.rank);
						}
					}else
					{
						if (vo.rankChange) {
							str = string.Format(LanUtil.getValue("101603"), passTimeStr, vo.name, vo.rank);
						}else
						{
							str = string.Format(LanUtil.getValue("101609"), passTimeStr, vo.name, vo.rank);
						}
					}
				}
				// Every line ends with a newline, so three records give three lines plus a
				// trailing break.
				tipStr +=( str + "\n");
			}
			
			this.bottomTipText.text = tipStr;
		}
	}
	/// <summary>
	/// Each call takes one unit off the cool time until it reaches 0, and updates the label and the
	/// clear button.
	/// </summary>
	void onTime()
	{
		if (AreaUtil.left_coolTime > 0) {
			AreaUtil.left_coolTime--;
			this.coolTimeText.text = LanUtil.getValue("110505") + TimeTransform.getInstance().transSeconds5(AreaUtil.left_coolTime);
		}
		
		this.clearCoolTimeBtn.enable = AreaUtil.left_coolTime > 0;
		
		// When next_time is 0, every tick asks for fresh info until new data sets the time above 0
		// again.
		if (AreaUtil.next_time > 0) {
			AreaUtil.next_time--;
			this.nextrewardTimeText.text = LanUtil.getValue("110506") + "[ff0000]" + TimeTransform.getInstance().transSeconds6(AreaUtil.next_time)+"[-]";
		}else
		{
			AppFacade.getInstance().SendNotification("sGetAreaInfo");
		}
	}
	/// <summary>
	/// Shows a confirm popup with the gold cost, unless tipsDic2 holds true for "arealefttime"; in
	/// that case it buys straight away. A missing key counts as not set, so the popup appears.
	/// </summary>
	public void rByTimeMoneyInfo(int glod){
		bool tipresult = true;

		if (!NoMoreTipsWindow.tipsDic2.TryGetValue("arealefttime",out tipresult) || tipresult == false) {
			NoMoreTipsWindow.boxShow = true;
			NoMoreTipsWindow.showPopup("arealefttime", string.Format(LanUtil.getValue("110507") , glod),onBuyCallBack,null,LanUtil.getValue("110508"),LanUtil.getValue("110509"));
		}else
		{
			onBuyCallBack();
		}
	}
	void onBuyCallBack(){
		AppFacade.getInstance().SendNotification("sGetAreaTime");
	}
	/// <summary>
	/// After buying, refreshes the count. If cool time remains it prompts to clear it (or clears it
	/// at once when the tip is set to true); otherwise it starts the fight.
	/// </summary>
	public void rByTime(){
		leftTimeText.text = LanUtil.getValue("110502") + AreaUtil.left_times;

		if (AreaUtil.left_coolTime > 0) {
			bool tipresult = true;

			if (!NoMoreTipsWindow.tipsDic2.TryGetValue("cooltime",out tipresult) || tipresult == false) {
				NoMoreTipsWindow.boxShow = true;
				NoMoreTipsWindow.showPopup("cooltime", LanUtil.getValue("101620"),onClearCallBack,null,LanUtil.getValue("110508"),"");
			}else
			{
				onClearCallBack();
			}
		}else{
			AreaUtil.autoFight();
		}
	}
	void onClearCallBack()
	{		
		AppFacade.getInstance().SendNotification("sGetAreaCoolTime");
	}
	/// <summary>
	/// The cool time shown comes from AreaUtil; the fight starts right after clearing.
	/// </summary>
	public void rClearCoolTime(){
		coolTimeText.text = LanUtil.getValue("110503") + TimeTransform.getInstance().transSeconds5(AreaUtil.left_coolTime);
		AreaUtil.autoFight();
	}
	/// <summary>
	/// Same prompt as rByTime, but does nothing when no cool time remains.
	/// </summary>
	public void judgeTime(){
		if (AreaUtil.left_coolTime > 0)
		{
			bool tipresult = true;

			if (!NoMoreTipsWindow.tipsDic2.TryGetValue("cooltime",out tipresult) || tipresult == false) {
				NoMoreTipsWindow.boxShow = true;
				NoMoreTipsWindow.showPopup("cooltime", LanUtil.getValue("101620"),onClearCallBack,null,LanUtil.getValue("110508"),"");
			}else
			{
				onClearCallBack();
			}
		}
	}
	/// <summary>
	/// A count of 1 uses a text with two arguments; any other count uses a text that also shows the
	/// count.
	/// </summary>
	public void rDoubleKillInfo(DoubleKillVo vo){
		string info="";
		if (vo.count == 1) {
			info = string.Format(LanUtil.getValue("101601"), vo.winNmae, vo.loseName);
		}else
		{
			info = string.Format(LanUtil.getValue("101600"), vo.winNmae, vo.loseName,vo.count);
		}
		// Clearing the stored event stops initUI from queueing it a second time.
		AreaUtil.doubleSkillVo = null;

		doubleWinList.Add(info);
	}
	void onclearCoolTimeBtnClick (GameObject go )
	{
		// Ignored during the guide.
		if(NewBieUtil.IsGuiding())return;
		if (AreaUtil.left_coolTime > 0) {
			//清除冷却时间
			if ((PlayerData.getInstance().data.moneyData.bind_gold + PlayerData.getInstance().data.moneyData.gold) < 5) {
				OperateAlert.getInstance().show(LanUtil.getValue("101619"));
				AreaUtil.isAutoBuy = false;
			}else
			{
				MyAlert.getInstance().showWindow(LanUtil.getValue("101620"), onClearCallBack, "",null,0,false,24,400,250);	
			}			
		}
	}

	/// <summary>
	/// Lets outside code run the same checks as a click on the button.
	/// </summary>
	public void clickCoolTimeBtn()
	{
		onclearCoolTimeBtnClick (this.clearCoolTimeBtn.gameObject);
	}

	private void onTipClick(GameObject go)
	{
		// The help text comes from the "areaDesc" entry in FactionUtil.config.
		IntroduceWindow.getInstance ( FactionUtil.config["areaDesc"].ToString(),-1).show ();
	}

	private void onCloseBtnClick(GameObject btn)
	{
		destroy();
	}

	/// <summary>
	/// Tears the panel down in reverse of OnStart, releases backgrounds, the list and the atlas,
	/// then shows the minimap and the task panel again.
	/// </summary>
	public override void destroy(){
		isWindowShow=false;
		GameWorld.main_camera.enabled = true;
		CancelInvoke("showDoubleKillInfo");

		// Delegates made from the same method on the same instance compare equal, so a fresh
		// delegate can stand for the one added in rAreaInfo.
		TimeManager.remove(new TimeVo.TimeFunc(onTime));
		AppFacade.getInstance().SendNotification("sCloseArea");
		AppFacade.getInstance().RemoveMediator("AreaMediator");

		if (myBg != null) {
			
			myBg.Unload();
			myBg=null;
		}

		if (centerBg != null) {
			
			centerBg.Unload();
			centerBg=null;
		}

		if (infoTitle != null) {
			
			infoTitle.Unload();
			infoTitle=null;
		}

		if(dragList != null)
		{
			dragList.dispose();
			dragList = null;
		}

		if (leftBg != null) {
			leftBg.Clean();
		}
		if (bottomRecord != null) {
			bottomRecord.Clean();
		}
		if (infoTitle != null) {
			infoTitle.Clean();
		}
		
		// Shared arena data is reset after the list that displayed it has been disposed.
		AreaUtil.clear();
		if (closeBtn != null)
			UnityEngine.Object.Destroy(closeBtn.gameObject);
		closeBtn = null;

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("area", "uiatlas"));
		base.destroy();

		AppFacade.getInstance().SendNotification("showMiniMap",true);

		TaskAndTeamPanel.instance.Hide(false);
	}

}
