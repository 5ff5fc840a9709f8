/*
 * Builds and drives the player's status block on the main UI. It shows the portrait, level and
 * name, HP and energy bars with numeric labels, the VIP icon and the combat power number, plus
 * optional contract and red-dot markers. The constructor creates every widget under one UIPanel
 * root and then calls refreshData, which reads PlayerData and pushes the values into the labels,
 * bars and NumberImage. Outside code calls the public methods to reposition the panel, slide it in
 * or out, or react to VIP, contract and data changes. A pending-upgrade flag and upgradevipType
 * hold a VIP change that arrives while the panel is hidden, and showEverything(true) replays it.
 */
using UnityEngine;
using ty.game.events;
namespace AssemblyCSharp
{
	public class PlayerPanel
	{
		public GameObject content;
		private BattleMode battleMode;
		
		public Image headImage;
		private UISprite headBg;
		private UILabel lvLabel;
		private UILabel nameLabel;
		private UILabel bloodLabel;//血值
		private UILabel energyLabel;//怒气能量
		private VIPSprite vipSprite;
		private GameObject vipLevelUpEffectGo;
		private UISprite vipTips;
		/// <summary>
		/// Contract expiry, read by onContractClick as seconds after the Unix epoch; zero or
		/// negative means no active contract.
		/// </summary>
		private int leftTicks=0;
		/// <summary>
		/// Stays true when upgradeVIPType runs while the panel is hidden (isThisShow false), so
		/// showEverything(true) can replay changeVIPtype(upgradevipType) and upgradeVIPType.
		/// </summary>
		private bool isUpgradeVip = false;
		private bool isThisShow = true;
		private int upgradevipType =0;
		/// <summary>
		/// Home position recorded by setLocation; showEverything slides to it or to a fixed offset
		/// from it.
		/// </summary>
		private int px = 0;
		private int py = 0;
		private int pz = 0;
		
		private UISprite tipsSprite;//人物和宠物的红色tip
		
		private UILabel fightingLabel;
		private NumberImage fightingImage;
		/// <summary>
		/// curFighting is the last combat power refreshData saw; addFighting is the difference it
		/// shows as a floating change.
		/// </summary>
		private int curFighting;
		private int addFighting;
		private UISprite contractSprite;
		public GameObject playinfofabs;
		private PlayerInfoPrefab playerInfoScript;
		private UIPanel uipanel;
		private UISprite vip_bg;


		/// <summary>
		/// At construction none of these fields has been assigned, so each if-block below runs
		/// once.
		/// </summary>
		public PlayerPanel(GameObject parent)
		{
			content = UICreate.createGameObject(parent,0,0,0);
			content.name = "playerPanel";
			content.gameObject.transform.localScale = new Vector3(1,1,1);
			uipanel = content.AddComponent<UIPanel>();
			// Panel depth orders this panel among other UIPanels; the widget depths set below only
			// order widgets inside it.
			uipanel.depth = 12;
		
			// The bar block is built in code: a background, HP and energy filled sprites and a
			// highlight, plus the PlayerInfoPrefab component that updatePlayerHp and
			// updatePlayerMp look up later.
			if(playinfofabs == null){
				playinfofabs = new GameObject();;

				UISprite bgSprite = UICreate.createUISprite(playinfofabs,"user_bg",0,0,null,MyUISettings.atlas2);
				bgSprite.SetDimensions(324, 114, 1);
				bgSprite.name = "bg";
				bgSprite.pivot = UIWidget.Pivot.Left;
				bgSprite.transform.localPosition = new Vector3(5,-65,1);
				 
				UIFilledSprite bloodSprite = UICreate.createUIFilledSprite(playinfofabs,"playerBlood",0,0,null,MyUISettings.atlas2);
				// Both bars start full and fill horizontally from a top-left pivot until
				// updatePlayerHp and updatePlayerMp pass real values to PlayerInfoPrefab.
				bloodSprite.fillAmount = 1;
				bloodSprite.name = "playerBlood";
				bloodSprite.pivot = UIWidget.Pivot.TopLeft;
				bloodSprite.transform.localPosition = new Vector3(130,-53,1);
				bloodSprite.depth = 2;
				bloodSprite.fillDirection = UISprite.FillDirection.Horizontal;
				
				UIFilledSprite energySprite = UICreate.createUIFilledSprite(playinfofabs,"playerEnergy",0,0,null,MyUISettings.atlas2);
				energySprite.fillAmount = 1;
				energySprite.name = "playerEnergy";
				energySprite.pivot = UIWidget.Pivot.TopLeft;
				energySprite.transform.localPosition = new Vector3(127,-70,1);
				energySprite.depth = 2;
				energySprite.fillDirection = UISprite.FillDirection.Horizontal;

				UISprite uispriteLight = UICreate.createUISprite(bgSprite.gameObject,"blood_light",203,-4,null,null,0);
				uispriteLight.depth = 3;
				PlayerInfoPrefab playerScript = playinfofabs.AddComponent<PlayerInfoPrefab>();
				playerScript.isLoadChild = false;
				playinfofabs.transform.parent = content.transform;
				playinfofabs.transform.localPosition = new Vector3(0,0,0.2f);
				playinfofabs.transform.localScale = Vector3.one;
				playerScript.SetMaxWidth(70,12);
			}
			if(headImage==null){
				headImage = UICreate.createImage(content,"",75,-64,120,114); 
				headImage.transform.localPosition = new Vector3(75,-64,-10);//手动设置层级
				headImage.setDepth(-1);
				headImage.onClick = onHeadImageClick;
				headImage.enable = true;
				headImage.name="playerHeadImage";
			}
			if(vip_bg==null){
				vip_bg = UICreate.createUISprite(content,"vip_bg", 311, -66, null,null,0);
				vip_bg.SetDimensions(52, 52);
				vip_bg.depth = 0;
			}
			if(headBg == null){
				headBg = UICreate.createUISprite(content, "headBg", 78, -60, null);
				headBg.depth = -2;
				headBg.SetDimensions(100, 100);
				headBg.name = "headBg";
			}
			if( battleMode == null ){
				battleMode = UICreate.create<BattleMode>(content,0,0,0);
				battleMode.name = "BattleMode";
			}
			if(lvLabel==null){
				
				// CalculateNextDepth returns one above the highest widget depth under content, so
				// each label created here draws above everything added before it.
				lvLabel = UICreate.createLabel(content,"label",0,0,100,30,20);
				lvLabel.depth = NGUITools.CalculateNextDepth(content);
				lvLabel.name="lvLabel";
				lvLabel.pivot = UIWidget.Pivot.Left;
				lvLabel.transform.localPosition = new Vector3(130,-40,-1);
				lvLabel.text="";
				lvLabel.fontSize = 18;
			}
			if(nameLabel==null){
				nameLabel = UICreate.createLabel(content,"label",0,0,100,30,20);
				nameLabel.depth = NGUITools.CalculateNextDepth(content);
				// With encoding off, bracket sequences in a nickname are shown as text instead of
				// being parsed as NGUI color codes.
				nameLabel.supportEncoding = false;
				nameLabel.name="nameLabel";
				nameLabel.fontSize = 18;
				nameLabel.transform.localPosition = new Vector3(188,-40,-1);
				nameLabel.text = "";
			}
			if(bloodLabel==null){
				bloodLabel = UICreate.createLabel(content,"label",0,0,100,30,20);
				// ShrinkContent scales the text down to fit the 125x20 box, so long values such as
				// 123456/123456 stay inside the bar.
				bloodLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
				bloodLabel.SetDimensions(125,20);
				bloodLabel.depth = NGUITools.CalculateNextDepth(content);
				bloodLabel.name="bloodLabel";
				bloodLabel.pivot = UIWidget.Pivot.Center;
				bloodLabel.effectStyle = UILabel.Effect.None;
				bloodLabel.transform.localPosition = new Vector3(134+76,-62,-1);
				bloodLabel.text="";
				bloodLabel.fontSize = 15;
			}
			if(energyLabel==null){
				energyLabel = UICreate.createLabel(content,"label",0,0,100,30,20);
				energyLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
				energyLabel.SetDimensions(125,20);
				energyLabel.depth = NGUITools.CalculateNextDepth(content);
				energyLabel.name="energyLabel";
				energyLabel.pivot = UIWidget.Pivot.Center;
				energyLabel.effectStyle = UILabel.Effect.None;
				energyLabel.transform.localPosition = new Vector3(134+76,-80,-1);
				energyLabel.text = "";
				energyLabel.fontSize = 15;
			}
			if(vipSprite==null){
				// The icon starts at the current vipType and changeVIPtype updates it later. The
				// 45x60 collider gives a larger tap area than the 32x32 sprite and sends clicks to
				// onVipClick.
				vipSprite = UICreate.CreateVIPSprite(content, PlayerData.getInstance().data.vipType,311, -68, 32, 32);
				vipSprite.setDepth(3);
				
				BoxCollider vipbc = vipSprite.gameObject.AddComponent<BoxCollider>();
				vipbc.size = new Vector3(45f, 60f, 0);
				vipbc.center = Vector3.zero;
				UIEventListener vipel = vipSprite.gameObject.AddComponent<UIEventListener>();
				vipel.onClick = onVipClick;

			}
/// 显示战斗力
			
			if(fightingLabel==null){
				fightingLabel = UICreate.createColorLabel(content, LanUtil.getValue(105452), 123, -5-95, 100, 30, 20);
				fightingLabel.name = "fightingText";
				fightingLabel.effectStyle = UILabel.Effect.Outline;
				fightingLabel.depth = NGUITools.CalculateNextDepth(content);
			}

			if(fightingImage==null){
				fightingImage = UICreate.create<NumberImage>(content,196,-5-95,0);
				fightingImage._depth = NGUITools.CalculateNextDepth(content);
				fightingImage.name = "fightingImage";
				fightingImage.numWidth = 12;
				fightingImage.prefix = "f_";
				// A curFighting of 0 means no baseline yet, so the first refreshData only records
				// the value and shows no change.
				curFighting = 0;
				addFighting = 0;
			}
			// Must come last: refreshData uses every widget created above, as well as
			// playinfofabs.
			refreshData();
		}
		/// <summary>
		/// Builds the blood-pool tip. Non-VIP players see currentHp / MaxBloodCap, with ToMoneyForm
		/// applied to currentHp only when it is above 10; VIP players get text 106402 instead. The
		/// cost grows with level: lvl 30 gives 500 + 30*90 = 3200, which is passed with the
		/// constant 10 into format 106401.
		/// </summary>
		private void OnBloodClick(GameObject go)
		{
			AudioUtil.biaoqianClickBtnSound();
			string str = null;
			int cost  = 0;
			if (PlayerData.getInstance().data.vipType==0) {
				if(PlayerData.getInstance().data.currentHp>10)
					str = DataUtils.ToMoneyForm(PlayerData.getInstance().data.currentHp) + " / " +
							DataUtils.ToMoneyForm( PlayerData.getInstance().data.MaxBloodCap);
				else str = PlayerData.getInstance().data.currentHp + " / " +
					DataUtils.ToMoneyForm( PlayerData.getInstance().data.MaxBloodCap);
			}
			else str = LanUtil.getValue(106402);
			cost = 500 + PlayerData.getInstance().data.lvl*90;
			string strBuild = string.Format(LanUtil.getValue(106401), str, 10, cost);
			TipsPanel.getInstance().ShowWindow(strBuild, LanUtil.getValue(106400), 350, 230, 20, 0, 0, true);
		}
		/// <summary>
		/// Toggles the experience panel and the bottom bar in opposite directions: showing the
		/// panel hides the bar and the reverse. Clicks are ignored in scene 60100.
		/// </summary>
		private void onHeadImageClick(GameObject go)
		{
			AudioUtil.playClickBtnSound();
			if(MapConfig.currSceneId == "60100") return;
			if (ExpPanel.isShow)
			{
				AppFacade.getInstance().SendNotification("hideExpPanel");
				AppFacade.getInstance().SendNotification("hideOrShowBottom", true);
			}
			else
			{
				AppFacade.getInstance().SendNotification("showExpPanel", 10);
				AppFacade.getInstance().SendNotification("hideOrShowBottom", false);
			}
		}
		#region   vip相关
		/// <summary>
		/// Only deactivates the effect, so upgradeVIPType can reactivate the same instance instead
		/// of loading it again.
		/// </summary>
		private void delayStopVipLevelUpEffect()
		{
			if( vipLevelUpEffectGo != null)
				vipLevelUpEffectGo.SetActive(false);
		}
		
		
		private void loadVipLevelUpEffectComplete(LoadParam param)
		{
			// Runs when the effect bundle has loaded. The instance is parented to vipSprite so it
			// plays over the icon, and its hiding is handed to FrameTimerManager.
			vipLevelUpEffectGo = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_VIP_levelUp", typeof(GameObject))) as GameObject;
			vipLevelUpEffectGo.transform.parent = vipSprite.transform;
			vipLevelUpEffectGo.transform.localScale = Vector3.one;
			vipLevelUpEffectGo.transform.localPosition = Vector3.zero;
			vipLevelUpEffectGo.SetActive(true);
			FrameTimerManager.getInstance().add(60, 1, delayStopVipLevelUpEffect);
		}
		// Vip upgrade.
		public void upgradeVIPType() {
			// The flag is set first, so an early return while hidden leaves it true for
			// showEverything(true) to replay; it is cleared only once the effect has been started.
			isUpgradeVip = true;

			if(!isThisShow) return;
			// The first upgrade loads the effect asynchronously; later upgrades reuse the instance
			// that was kept.
			if( vipLevelUpEffectGo == null){
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_VIP_levelUp","effects/vip"), loadVipLevelUpEffectComplete);
			}else  {
				vipLevelUpEffectGo.SetActive(true);
				FrameTimerManager.getInstance().add(60, 1, delayStopVipLevelUpEffect, null, 1);
			}
			isUpgradeVip = false;
		}
		public void changeVIPtype(int type){
			// The type is stored before the early return, so a later replay uses the latest value.
			// The icon reads vipType from PlayerData, while the Warehouse unlock uses the passed
			// type and opens only when it is nonzero and WarehouseUtil.isReachLvl holds.
			upgradevipType = type;
			if(isUpgradeVip && !isThisShow) return;
			vipSprite.SetType(PlayerData.getInstance().data.vipType, false);

			MainWinUtil.OpenFunction("Warehouse",type != 0 && WarehouseUtil.isReachLvl);
		}

		#endregion		
		#region 点击契约后的方法
		/// <summary>
		/// Creates the contract icon on the first call and tints it white for a positive leftTick,
		/// or cyan (0,1,1) otherwise.
		/// </summary>
		public void updateContract(int leftTick)
		{
			// A -1 update never overwrites a positive expiry already stored; when none is stored,
			// -1 is kept and the icon turns cyan.
			if( leftTicks > 0 && leftTick == -1 ) return;
			leftTicks = leftTick;
			if( contractSprite == null){
				contractSprite = UICreate.createUISprite(content,"contract", 265, -100, onContractClick);
				contractSprite.SetDimensions(50,50);
			}
			if (leftTick > 0)
				contractSprite.color = Color.white;
			else
				contractSprite.color = new Color(0, 1 ,1);
			// For players below level 20, or in the instance FuBenUtil.isNewBieFuBen(0) reports,
			// contractSprite is destroyed after each update.
			if(PlayerData.getInstance().data.lvl < 20 || FuBenUtil.isNewBieFuBen(0)) GameObject.Destroy(contractSprite);
		}
		#endregion
		#region 刷新数据

		/// <summary>
		/// 刷新血池
		/// </summary>
		public void updatePlayerHp()
		{
			// PlayerInfoPrefab is looked up from playinfofabs once and cached; both the HP and the
			// energy refresh go through it.
			if(playerInfoScript == null){
				playerInfoScript = playinfofabs.GetComponent<PlayerInfoPrefab>();
			}
			playerInfoScript.setValue(PlayerData.getInstance().data.hp,PlayerData.getInstance().data.maxHp);
			// Raw numbers with no formatting, e.g. hp 850 and maxHp 1000 give 850/1000.
			bloodLabel.text = PlayerData.getInstance().data.hp + "/"  + PlayerData.getInstance().data.maxHp;
		}

		/// <summary>
		/// Unlike updatePlayerHp, the current energy comes from the caller and only the maximum is
		/// read from PlayerData.
		/// </summary>
		internal void updatePlayerMp(int body)
		{
			if(playerInfoScript == null){
				playerInfoScript = playinfofabs.GetComponent<PlayerInfoPrefab>();
			}
			playerInfoScript.SetEnergy(body, PlayerData.getInstance().data.maxMp);
			energyLabel.text = body + "/" + PlayerData.getInstance().data.maxMp;
		}

		/// <summary>
		/// 刷新玩家数据
		/// </summary>
		public void refreshData()  
		{
			// The portrait path comes from career: career 2 gives icon/headIcon/u2_s.png.
			headImage.Url = UrlManager.GetImagesPath("icon/headIcon/u" + PlayerData.getInstance().data.career + "_s.png");

			lvLabel.text = PlayerInfoUtil.ChangeLvl(PlayerData.getInstance().data.lvl);
			// The name sits 2 units past the level label's width, so it moves when the level text
			// changes length.
			nameLabel.transform.localPosition = new Vector3( 132+lvLabel.localSize.x+2,-40);

			nameLabel.text = LanUtil.StringProfile("[", PlayerData.getInstance().data.nickname, "]" );
			fightingImage.setNum(PlayerData.getInstance().data.fighting,"");
			// The anchor moves 12 units per extra digit (numWidth 12): fighting 12345 has 5 digits
			// and is placed at 184 + 4*12 = 232.
			fightingImage.setLocation(184+(PlayerData.getInstance().data.fighting.ToString().Length-1)*12,-100,0);

			// The first call and any call during a scene change only record the value. Otherwise
			// the difference is shown: 1000 then 1200 gives addFighting 200, skipped in
			// XianYuZhengBa, a world boss instance or scene 60100, and a rise also runs
			// NewBieUtil.checkFighting.
			if(curFighting<1)
			{
				curFighting++;
				curFighting = PlayerData.getInstance().data.fighting;
			}else
			{
				if(LoadingScreen.isChangeScene)
				{
					curFighting = 1;
					curFighting = PlayerData.getInstance().data.fighting;
				}else
				{
					addFighting = PlayerData.getInstance().data.fighting - curFighting;
					if(addFighting!=0 && !FuBenUtil.isInXianYuZhengBa && !FuBenUtil.isWorldBossFuBen(0) && MapConfig.currSceneId!="60100")
					{
						// Show flying fighting number of changing.
						ChangeFighting.GetInstance().ShowChange(curFighting,addFighting);
						if(addFighting>0)  NewBieUtil.checkFighting();
					}
					curFighting = PlayerData.getInstance().data.fighting;
				}
			}
			// Bars and labels refresh last, with mp passed as the current energy.
			updatePlayerHp();
			updatePlayerMp(PlayerData.getInstance().data.mp);
		}
		#endregion

		#region 事件
		/// <summary>
		/// Opens the VIP module through the menuOpen notification; ignored in scene 60100, like the
		/// head click.
		/// </summary>
		private void onVipClick(GameObject go)
		{
			if(MapConfig.currSceneId == "60100") return;
			AudioUtil.biaoqianClickBtnSound();
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("vip",0,0));
		}

		private void onContractClick(GameObject go)
		{
			// Appending seven zeros multiplies leftTicks by 10^7, the number of 100-ns DateTime
			// ticks in a second. For example 86400 becomes 864000000000 ticks, which is one day,
			// so the date shown is 1970/01/02 counted from the epoch in local time.
			System.DateTime dt1 = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
			long t = long.Parse(leftTicks +"0000000");
			System.TimeSpan all = new System.TimeSpan(t);
			System.DateTime dt2= dt1.Add(all);

			string tip = string.Format(LanUtil.getValue(10738), dt2.ToString("yyyy/MM/dd"));
			string str = LanUtil.getValue(107538);
			// With no positive expiry, text 107539 replaces the date before being inserted into
			// 107538.
			if (!(leftTicks > 0)) tip = LanUtil.getValue(107539);
			TipsPanel.getInstance().ShowWindow(string.Format(str,tip),"",510,300,20,0,0,true);
		}
		#endregion

		#region 外部调用方法
		/// <summary>
		/// Call this before showEverything, because the stored home position starts at 0,0,0.
		/// </summary>
		public void setLocation(int x,int y, int z = 0)
		{
			px = x;
			py = y;
			pz = z;
			content.gameObject.transform.localPosition = new Vector3(x,y,z);
		}
		public void setVisible(bool isVisible)
		{
			content.gameObject.SetActive(isVisible);
		}
		
		/// <summary>
		/// Slides the panel with iTween to the home position when shown, or 300 left and 190 up
		/// when hidden, so home (10,-5,0) hides at (-290,185,0). Showing also replays a VIP upgrade
		/// that arrived while hidden.
		/// </summary>
		public void showEverything(bool isShow)
		{
			isThisShow = isShow;
			if(isShow)
			{
				iTween.MoveTo(content.gameObject, iTween.Hash("position", new Vector3(px, py, pz), 
					                                              "time", MainWinUtil.flashShowTime, "islocal", true, "oncomplete", "SwithOutEnd"));
				
				if(isUpgradeVip)
				{
					changeVIPtype(upgradevipType);
					upgradeVIPType();
				}
			}
			else
			{
				iTween.MoveTo(content.gameObject, iTween.Hash("position", new Vector3(px - 300, py + 190, pz), 
					                                              "time", MainWinUtil.flashHideTime, "islocal", true, "oncomplete", "SwithOutEnd"));
			}
			
		}
		
		/// <summary>
		/// 临时血池数据
		/// </summary>
		/// <param name="data"></param>
		public void GetBloodInfo(BloodPoolData data)
		{
			// Truncated integer percent: 333 of 1000 gives 33.
			int percent = (int)((float)data.currentHp / data.MaxHp * 100);
		}
		
		public void UseMedicine()
		{
			
		}


		#endregion

		#region 标记层次，关于是否显示Vip的图片
		/// <summary>
		/// 是否显示VIP图标
		/// </summary>
		/// <param name="show"></param>
		internal void showVip(bool show)
		{
			// Unity's null test skips the call if the icon was never created or has been
			// destroyed.
			if (vipSprite) vipSprite.gameObject.SetActive(show);
		}

		/// <summary>
		///关注状态下不显示VIP图标 
		/// </summary>
		/// <param name="p"></param>
		internal void SetWatchingStatue(bool p)
		{
			// Watching mode hides the VIP icon: true deactivates it and false shows it again.
			if( vipSprite != null) vipSprite.gameObject.SetActive(!p);
		}
		#endregion

		#region tips标志开关
		/// <summary>
		/// 人物和宠物的红色tips标志开关
		/// </summary>
		/// <param name="show"></param>
		public void ShowTips(bool show)
		{
			// The red marker is created on demand and destroyed, not hidden, when turned off;
			// clearing the field lets the next show recreate it.
			if (show)
			{
				if (tipsSprite == null)
				{
					tipsSprite  = UICreate.createUISprite(content, "tipsIcon", 28, -20, null);
					tipsSprite.name = "tipsSprite";
					tipsSprite.depth = 3 ;
					tipsSprite.SetDimensions(15,15);
				}
			}
			else
			{
				if (tipsSprite != null)
				{
					GameObject.Destroy(tipsSprite.gameObject);
					tipsSprite = null;
				}
			}
		}
		
		public void ShowVIPTips(bool show)
		{
			if(show)
			{
				if(vipTips == null)
				{
					// Parented to vipSprite, so it moves with the icon and goes inactive whenever
					// showVip or SetWatchingStatue deactivates the icon.
					vipTips = UICreate.createUISprite(vipSprite.gameObject, "tipsIcon", 20, 10, null);
					vipTips.name = "vipTips";
					vipTips.depth = 5 ;
					vipTips.SetDimensions(15,15);
				}
			}else
			{
				if (vipTips != null)
				{
					GameObject.Destroy(vipTips.gameObject);
					vipTips = null;
				}
			}
			
		}
		#endregion
	}
}
