/*
 * Shows the player's VIP state: level digits, gold progress toward the next level, a horizontal
 * list of VIP tiers, a scrollable description of the selected tier and its gift panel. OnStart
 * closes certain open popups, loads the VIP config, builds every widget in initUI and registers a
 * VipMediator. show asks for VIP info with the sVipInfo notification, and holds that request back
 * until initUI has finished. setVipInfo reads VipDataCenter.vipInfo and picks a tier through
 * setCurrentSelectItem and changeInfo; a coroutine then highlights that tier's tile once the list
 * has its cells. The remaining handlers update tiles, open the fashion module or confirm card
 * purchases, and destroy releases every widget.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class VipWindow:Window
{
		/// <summary>
		/// Set to this window's transform in OnStart, so other code can reach it statically.
		/// </summary>
		public static Transform VipTrans;
		/// <summary>
		/// Assigned in the constructor, so it refers to the most recently constructed VipWindow.
		/// </summary>
		public static VipWindow instance;
		
		/// <summary>
		/// VIP config loaded in OnStart. It supplies the vipList tier ids, the per-tier id, reMark,
		/// name and buyTips keys, and the upgradeTips and lowLevelTips templates.
		/// </summary>
		private Dictionary<string,object> vipData;
		
		private GameObject chatArea;
		private UITextList textList;
		private UILabel desLab;
		/// <summary>
		/// vipType from the previous setVipInfo call; comparing it with the new type picks the
		/// upgrade or the low-level message after a purchase.
		/// </summary>
		private int oldVip = 0;
		
		/// <summary>
		/// Tile whose itemSprite highlight is on; showShader turns it off before highlighting
		/// another tile.
		/// </summary>
		private VipItem lastSelectVIP;
		/// <summary>
		/// show can run before initUI completes: isWaiting records that a sVipInfo request is owed,
		/// and initUI sends it once isHaveCreated is true.
		/// </summary>
		private bool isHaveCreated;
		private bool isWaiting;
		
		public GameObject skillListpanel = null;
		private DragList dragList = null;
		
		private Dictionary<string,object> packData;

		/// <summary>
		/// Built by setVipInfo; initUI applies the initial empty value to redtitle.
		/// </summary>
		private string titletext = "";
		
		#region ui
		//右边界面
		private UIPanel uiPanel;
		private VipGiftItem giftPanel;			//vip大礼包
		private BoxCollider bc; 				//vip特权说明
		//左边界面
		private UIAtlasSimpleBg vipTopBar;      //另一个bar
		private UIAtlasSimpleBg baseboard;      //最大底板
		private UIAtlasSimpleBg currentbe;      //另一个条
		private UIAtlasSimpleBg vipicon;        //vip图标
		private UIAtlasSimpleBg vipicon2;       //vip图标2
		private UISprite viplvl;                //vip等级
		private UISprite viplvl2;               //vip等级2
		private UIAtlasSimpleBg redtitlebg;     //红色背景条
		private UIAtlasSimpleBg collectTitle;   //集齐条目
		private UIAtlasSimpleBg collectTitleBg; //集齐条目背景
		private UIAtlasSimpleBg collectTitleVip;//集齐条目vip图标
		private UISprite collectTitleVipLvl;    //集齐条目vip图标
		private UISprite collectTitleVipLvl2;   //集齐条目vip图标
		private UIAtlasSimpleBg desBg;          //说明底板
		private SimpleBg vipBg;					//右边背景
		private SimpleBg vipBoard;              //右边界面底板组件
		#endregion
		
		private CustomInlayButton closeBtn;	
		private Button chargebutton;
		private ProgressBar progress;
		private UILabel redtitle;
		private int itemId;

		/// <summary>
		/// Entry count of vipList; delayChangeInfo waits until the drag list has at least this many
		/// cells before indexing into them.
		/// </summary>
		private int vipTypeCount = 0;

		#region read config
		/// <summary>
		/// Public static, so the message formatted after a purchase in setVipInfo outlives this
		/// window.
		/// </summary>
		public static string str = "";
		#endregion
		
		public VipWindow ()
		{
			instance = this;
			isModel = false;
		}
		
		protected override void OnStart ()
		{		
			// Hides the first-charge window's effect while this window is open; destroy turns it
			// back on.
			if(FirstChargeWindow.instance != null)
				FirstChargeWindow.instance.setEffectActive(false);
			List<object> winList = PopupUtil.openWinNameList;
			// Checks tip ids 1033 to 1037. Each id's module name comes from singleTip.<id>.module
			// in TipsConfig, and if an open window has that name, it gets the same menuOpen mode 2
			// notification that OnCloseClick sends for "vip".
			for(int i = 0;i < 5;i ++)//将入库首充好礼前的模块关闭
			{
				int tipsId = 1033 + i;
				string name = JsonUtil.getString(TipsConfig.getConfig(),"singleTip." + tipsId + ".module");
				// Entries in openWinNameList are matched by their GameObject name.
				GameObject winGo = winList.Find
					(
						delegate(object win)
						{
							return (win as GameObject).name == name; 
						}
					) as GameObject;
				if(null != winGo)
				{
					winList.Remove(name);
					AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam(name,0,2,null));	
				}
			}
			VipTrans = transform;
			vipData = VipConfig.getConfig();
			packData = PackConfig.getConfig();
			
			// Starts empty until rGetFashion replaces it with the received list.
			obj = new List<ProtoPairObj>();
			// The base close button is hidden and replaced by a custom button at (980,-10) that
			// sends the close notification.
			btnClose.gameObject.SetActive(false);
			closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "closebtn_up", "closebtn_press", "", 980, -10, OnCloseClick);
			closeBtn.setDepth(10);
			setSize(974,535);
			// Map clicks stay disabled while the window is open; destroy re-enables them.
			GlobalVar.mapClickCollider.enabled = false;
			titleS.gameObject.SetActive(false);
			z = -510;
			// Must run after vipData is loaded, because initUI reads vipList from it.
			initUI();
			
			if(eo != null)
				eo.gameObject.SetActive(false);
			// Registered after initUI, so the widgets exist before the mediator is attached.
			AppFacade.getInstance().RegisterMediator(new VipMediator(this));
		}

		void OnCloseClick(GameObject go)
		{
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("vip",0,2,null));
		}
		
		/// <summary>
		/// Before initUI has run, the info request is only flagged, and initUI sends it later;
		/// after that it is sent at once.
		/// </summary>
		public override void show()
		{
			if(!isHaveCreated)
			{
				isWaiting = true;
			}
			else
			{
				AppFacade.getInstance().SendNotification("sVipInfo");
			}
			base.show();
		}
		

		public override void destroy()
		{
			// Runs even when the window is not showing, while the rest of the teardown below is
			// skipped in that case.
			if(FirstChargeWindow.instance != null)
				FirstChargeWindow.instance.setEffectActive(true);
			if(!isShow)
				return;
			// Removes the mediator, restores map clicks and resets vipIndex to -1 before the
			// widgets are released.
			AppFacade.getInstance().RemoveMediator("VipMediator");
			GlobalVar.mapClickCollider.enabled = true;
			VipDataCenter.vipIndex = -1;
			
			if(closeBtn != null)
			{
				closeBtn.dispose();
				closeBtn = null;
			}
			if(null != vipBg)
			{
				vipBg.Unload();
				GameObject.Destroy(vipBg.gameObject);
				vipBg = null;
			}
			if(null != vipBoard)
			{
				vipBoard.Unload();
				GameObject.Destroy(vipBoard.gameObject);
				vipBoard = null;
			}
			if(null != redtitlebg)
			{
				redtitlebg.Clean();	
				redtitlebg = null;
			}
			if(null != desBg)
			{
				desBg.Clean();
				desBg = null;
			}
			if(null != giftPanel)
			{
				giftPanel.Dispose();
				giftPanel = null;
			}
			if(null != vipTopBar)
			{
				vipTopBar.Clean();
				vipTopBar = null;
			}
			if(null != currentbe)
			{
				currentbe.Clean();
				currentbe = null;
			}
			if(null != vipicon)
			{
				vipicon.Clean();
				vipicon = null;
			}
			if(null != vipicon2)
			{
				vipicon2.Clean();
				vipicon2 = null;
			}
			if(null != viplvl)
			{
				viplvl = null;
			}
			if(null != viplvl2)
			{
				viplvl2 = null;
			}
			if(null != collectTitle)
			{
				collectTitle.Clean();
				collectTitle = null;
			}
			if(null != collectTitleBg)
			{
				collectTitleBg.Clean();
				collectTitleBg = null;
			}
			if(null != collectTitleVip)
			{
				collectTitleVip.Clean();
				collectTitleVip = null;
			}
			if(null != collectTitleVipLvl)
			{
				collectTitleVipLvl = null;
			}
			if(null != collectTitleVipLvl2)
			{
				collectTitleVipLvl2 = null;
			}
			if(null != baseboard)
			{
				baseboard.Clean();
				baseboard = null;
			}
			if(dragList != null)
			{
				dragList.dispose();
				dragList = null;
			}
			if(null != chargebutton)
			{
				chargebutton.Clean();
				chargebutton = null;
			}
			// Frees the vip uiatlas resource before the base teardown.
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("vip","uiatlas"));
			base.destroy();
		}
		
		
		protected void initUI ()
		{
			#region set bg
			// vipList must exist in vipData; a null result would throw at Count in the loop below.
			List<object> vipidArr = JsonUtil.getMiniObject(vipData,"vipList") as List<object>;
			
			// add gift
			GameObject billboard = UICreate.createGameObject(content,0,0,0);
			giftPanel = billboard.AddComponent<VipGiftItem>();
			billboard.transform.localPosition = new Vector3 (686, -260, -1);
			
			// add vip top bar
			vipTopBar = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("payPage","pay","uiatlas"),500,-55,80,42);
			vipTopBar.setDepth(1);
			
			// add vip board
			baseboard = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "baseboard2", "uiatlas"),500,-390,940,355);
			
			// add currentbe
			currentbe = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "currentbe", "uiatlas"),155,-105,84,24);
			
			// add vipicon
			vipicon = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "vipicon", "uiatlas"),155,-156,92,84);
			
			// add vipicon2
			vipicon2 = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "vipicon2", "uiatlas"),145,-155,34,18);
			// Two digit sprites; viplvl2 is shown only when setVipInfo gets type 109.
			viplvl = UICreate.createUISprite(imageContain.gameObject,"z0",170,-155);
			viplvl2 = UICreate.createUISprite(imageContain.gameObject,"z0",180,-155);;
			viplvl.SetDimensions(16,20);
			viplvl2.SetDimensions(16,20);
			
			// add title bg
			redtitlebg = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "redtitle", "uiatlas"),500,-133,380,34);
			
			// add collect title
			collectTitle = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "tobe", "uiatlas"),775,-245,164,24);
			
			// add collect title bg
			collectTitleBg = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "redtitle", "uiatlas"),775,-245,380,34);
			
			// add collect title vip
			collectTitleVip = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "vipicon2", "uiatlas"),754,-245,34,18);
			collectTitleVipLvl = UICreate.createUISprite(imageContain.gameObject,"z0",777,-245);
			collectTitleVipLvl2 = UICreate.createUISprite(imageContain.gameObject,"z0",788,-245);;
			collectTitleVipLvl.SetDimensions(16,20);
			collectTitleVipLvl2.SetDimensions(16,20);
			
			currentbe.setDepth(1);
			vipicon.setDepth(1);
			vipicon2.setDepth(2);
			viplvl.depth = 2;
			viplvl2.depth = 2;
			redtitlebg.setDepth(1);
			collectTitle.setDepth(2);
			collectTitleBg.setDepth(1);
			collectTitleVip.setDepth(2);
			collectTitleVipLvl.depth = 2;
			collectTitleVipLvl2.depth = 2;
			viplvl2.gameObject.SetActive(false);
			// add text
			redtitle = UICreate.createLabel(imageContain.gameObject,"",345,-133,100,30,20);
			redtitle.depth = 2;
			redtitle.name = "title";
			redtitle.SetDimensions(308,20);
			redtitle.overflowMethod = UILabel.Overflow.ShrinkContent;
			redtitle.alignment = NGUIText.Alignment.Center;
			redtitle.text = titletext;
			
			// add progressbar
			progress = UICreate.createProgressBar(content);
			progress.setLocation(245,-120);
			progress.styleName = "CustomProgressBarBg";
			progress.setSize(495,26);
			progress.setMax(100);
			progress.setValue(0);
			progress.setText("");
			progress.name = "progress";
			progress.setDepth(1);
			
			// add charge btn
			chargebutton = UICreate.createButton(content,LanUtil.getValue(110426),855,-105,155,58,24);
			chargebutton.effectStyle(UILabel.Effect.None,Color.white);
			chargebutton.name = "chargebutton";
			chargebutton.onClick = onChargeClick;
			chargebutton.setDepth(1);
			chargebutton.styleName = "Button_yellow";
			#endregion
			
			// package des
			chatArea = UICreate.createGameObject(content,0,0,0);
			chatArea.name = "chatArea";
			uiPanel = chatArea.AddComponent<UIPanel>();
			UIPanelRePos();
			// One above the parent depth, so the clipped panel draws over the window content.
			uiPanel.depth = getParentDepth() + 1;
			UIDraggablePanel dragPanel = chatArea.AddComponent<UIDraggablePanel>();
			dragPanel.scale = new Vector3(0,1,0);
			dragPanel.disableDragIfFits = true;
			
			desLab = UICreate.createLabel(chatArea,"label",0,0,100,30,20);
			desLab.depth = 1;
			desLab.name = "desLab";
			desLab.effectStyle = UILabel.Effect.None;
			desLab.pivot = UIWidget.Pivot.TopLeft;
			desLab.fontSize = 20;
			// ResizeHeight makes the label grow with its text, which is what gives the panel
			// something to scroll.
			desLab.overflowMethod = UILabel.Overflow.ResizeHeight;
			desLab.SetDimensions(365,336);
			desLab.spacingY = 4;
			desLab.text = "";
			desLab.transform.localPosition = new Vector3(193,-193,-1);
			
			UIDragPanelContents dragPanelContent = desLab.gameObject.AddComponent<UIDragPanelContents> ();
			dragPanelContent.draggablePanel = dragPanel;
			
			// Gives desLab a drag surface. changeInfo and setVipInfo resize it to the printed text
			// height.
			bc = desLab.gameObject.AddComponent<BoxCollider>();
			bc.size = new Vector3(250,250,1);
			bc.center = new Vector3(168,-120,0);
			

			
			// vip background
			vipBg = UICreate.createSimpleBg(imageContain.gameObject,UrlManager.GetImagesPath("vip/vipbg.png"),500,-145,0,0);
			vipBg.setSize(944,114);
			vipBg.depth = 0;
			vipBg.name = "vipBg";
			
			// vip board
			vipBoard = UICreate.createSimpleBg(imageContain.gameObject,UrlManager.GetImagesPath("vip/vip_board.png"),507,-290,0,0);
			vipBoard.setSize(1028,616);
			vipBoard.depth = -1;	
			vipBoard.name = "vipBoard";
			
			// des bg
			desBg = UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("vip", "bottomplate", "uiatlas"),375,-390,1,1);
			desBg.type = UISprite.Type.Sliced;
			desBg.SetDimensions(415,342);


			// Horizontal list of VipItem cells, 65 by 130 each, placed on a new popup depth.
			if(dragList == null)
			{
				dragList = new DragList(this.gameObject,new Vector4 (0,-135,140,330),DragList.Horizontal,"dragList");
				dragList.setLocation(101,-255);
				dragList.setCell<VipItem>(65,130,1,1);
				dragList.setBarVisible(false);
				dragList.depth = PopupUtil.getNewDepth();	
			}


			List<object>  datas = new List<object>();


			// One Hashtable per vipList entry. vipType is read from vipList with key i, and id
			// comes from "<vipType>.id" in vipData; for example, entry 103 reads "103.id".
			for(int i = 0 ; i < vipidArr.Count ; i ++)
			{
				Hashtable ht = new Hashtable();
				ht["vipType"] = JsonUtil.getInt(vipidArr,i.ToString());
				ht["id"] = JsonUtil.getInt(vipData,LanUtil.StringProfile(new string[]{vipidArr[i].ToString(),".id"}));
				datas.Add(ht);
			}

			vipTypeCount = vipidArr.Count;

			dragList.setListData(datas);
			// The deferred sVipInfo request is sent only after the list data is set, so the reply
			// finds the widgets built.
			isHaveCreated = true;
			if(isWaiting)
			{
				AppFacade.getInstance().SendNotification("sVipInfo");
				isWaiting = false;
			}
			// After 0.8 seconds the list is placed again at the same x and y with z -10.
			Invoke("updatePos",0.8f);
		}
		
		void updatePos()
		{
			if(dragList != null)
			{
				dragList.setLocation(101,-255,-10);
			}
		}
		
		void onChargeClick (GameObject go)
		{
			AudioUtil.playClickBtnSound();

			// When charging is enabled, PayWindow gets menuOpen with mode 2 and then mode 1;
			// otherwise message 105709 is shown.
			if(MainWinUtil.isOpenCharge)
			{
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("PayWindow",0,2,null));
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("PayWindow",0,1,null)); 
			}
			else
			{
				OperateAlert.getInstance().show(LanUtil.getValue("105709"));
			}
		}
		
		/// <summary>
		/// Clip region centred at (374,-339), 405 by 300. Resetting clipOffset to zero makes a
		/// newly shown description start unscrolled.
		/// </summary>
		private void UIPanelRePos()
		{
			if(uiPanel)
			{
				uiPanel.transform.localPosition = new Vector3(1, 0, -1);
				uiPanel.clipOffset = Vector2.zero;
				uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
				uiPanel.clipSoftness = new Vector2(1,1);
				uiPanel.baseClipRegion = new Vector4(374, -339, 405, 300);
			}
		}
		
		public void setVipInfo()
		{
			// Level digits from vipType: 109 shows "z1" and "z0"; 0 shows "z0"; any other type
			// shows "z" plus (type % 100 + 1), so 103 gives "z4".
			if(VipDataCenter.vipInfo.vipType == 109)
			{
				viplvl.spriteName = "z1";
				viplvl2.spriteName = "z0";
				viplvl2.gameObject.SetActive(true);
			}
			else
			{
				viplvl.spriteName = "z" + (VipDataCenter.vipInfo.vipType == 0 ? 0 : VipDataCenter.vipInfo.vipType % 100 + 1);
				viplvl2.gameObject.SetActive(false);
			}

			// With need_gold above zero, the title shows the gold still needed and vipType % 100 +
			// 2. For example, type 103 with need 500 and gold 200 gives 300 and 5. Otherwise it
			// shows the gold total.
			if(VipDataCenter.vipInfo.need_gold > 0)
				titletext = string.Format(LanUtil.getValue(110362),(VipDataCenter.vipInfo.need_gold - VipDataCenter.vipInfo.gold).ToString(),(VipDataCenter.vipInfo.vipType % 100 + 1+1).ToString());
			else
				titletext = string.Format(LanUtil.getValue(110363),VipDataCenter.vipInfo.gold.ToString());

			// Type 0 returns early: no purchase message, no oldVip update and no collider resize.
			if(VipDataCenter.vipInfo.vipType == 0)
			{
				redtitle.text = titletext;
				setCurrentSelectItem();
				return;
			}
			// After a purchase, picks upgradeTips if the type rose since the last call, otherwise
			// lowLevelTips, and fills in nickname, tier name and remaining time. Clearing isBuyVip
			// means the message is built only once.
			if(VipDataCenter.isBuyVip)
			{
				if(oldVip < VipDataCenter.vipInfo.vipType)
				    str = (string)vipData["upgradeTips"];
				else
					str = (string)vipData["lowLevelTips"];
				
				string name = JsonUtil.getString(vipData,VipDataCenter.vipInfo.vipType + ".name");
			
				str = string.Format(str,PlayerData.getInstance().data.nickname,name,TimeTransform.getInstance().transSeconds1(VipDataCenter.vipInfo.leftTimes));
				
				VipDataCenter.isBuyVip = false;
			}
			setCurrentSelectItem();
			oldVip = VipDataCenter.vipInfo.vipType;
			redtitle.text = titletext;
			
			// Sized after changeInfo has replaced the text, so it matches the new printed height.
			bc.size = new Vector3(350,desLab.printedSize.y,0);
			bc.center = new Vector3(168, -desLab.printedSize.y/2, -1);
		}

		void setCurrentSelectItem()
		{
			// Selects the first vip_gift entry, in list order, whose type is at or below the
			// player's type and has isHasGift 1, and scrolls to it. If none matches, the player's
			// own tier is selected without scrolling.
			bool found = false;
			foreach(ProtoVipGift vg in VipDataCenter.vipInfo.vip_gift)
			{
				if(vg.vip_type <= VipDataCenter.vipInfo.vipType && vg.isHasGift == 1)
				{
					changeInfo(vg.vip_type,true);
					found = true;
					break;
				}
			}
			if(!found)
			{
				changeInfo(VipDataCenter.vipInfo.vipType,false);
			}
		}

		// 改变vip等级礼包信息
		public void changeInfo(int type,bool autoScroll = false)
		{
			// Type 0 is treated as 100, so keys read "100.reMark" and the cell index 100 % 100 is
			// 0.
			if(type == 0) type = 100;
			desLab.text = JsonUtil.getString(vipData,type + ".reMark");
			// The collider follows the new description's printed height, so the whole text stays
			// draggable.
			bc.size = new Vector3(350,desLab.printedSize.y,0);
			bc.center = new Vector3(168, -desLab.printedSize.y/2, -1);
			
			if(type == 109)
			{
				collectTitleVipLvl.spriteName = "z1";
				collectTitleVipLvl2.spriteName = "z0";
				collectTitleVipLvl2.gameObject.SetActive(true);
			}
			else
			{
				collectTitleVipLvl.spriteName = "z" + (type == 0 ? 0 : type % 100 + 1);
				collectTitleVipLvl2.gameObject.SetActive(false);
			}
			
			// With need_gold above zero the bar shows gold/need_gold, and the next-level number is
			// vipType % 100 + 1 when that remainder is 0, else + 2 (type 100 gives 1, type 102
			// gives 4). Otherwise the bar is full at gold/gold.
			if(VipDataCenter.vipInfo.need_gold > 0)
			{
				progress.gameObject.SetActive(true);
				
				redtitle.gameObject.SetActive(true);

				progress.setMax(VipDataCenter.vipInfo.need_gold);
				progress.setValue(VipDataCenter.vipInfo.gold);
				progress.setText(VipDataCenter.vipInfo.gold.ToString() + "/" + VipDataCenter.vipInfo.need_gold.ToString());
				if(VipDataCenter.vipInfo.vipType % 100 == 0)
					redtitle.text = string.Format(LanUtil.getValue(110362),(VipDataCenter.vipInfo.need_gold - VipDataCenter.vipInfo.gold).ToString(),(VipDataCenter.vipInfo.vipType % 100 + 1).ToString());
				else
					redtitle.text = string.Format(LanUtil.getValue(110362),(VipDataCenter.vipInfo.need_gold - VipDataCenter.vipInfo.gold).ToString(),(VipDataCenter.vipInfo.vipType % 100 + 1 + 1).ToString());
			}
			else
			{
				progress.setText(VipDataCenter.vipInfo.gold.ToString() + "/" + VipDataCenter.vipInfo.gold.ToString());
				progress.setMax(VipDataCenter.vipInfo.gold);
				progress.setValue(VipDataCenter.vipInfo.gold);
				progress.gameObject.SetActive(true);
			}
			
			// The highlight and scroll are delayed to the coroutine; UIPanelRePos then drops any
			// previous scroll offset.
			StartCoroutine(delayChangeInfo(type, autoScroll));
			giftPanel.setData(type);
			UIPanelRePos();
		}
		
		// 立刻转风格的话特效会不明显
		private IEnumerator delayChangeInfo(int type, bool autoScroll)
		{
			// Polls every 0.3 seconds until the list holds vipTypeCount cells, and stops if it has
			// none. Then it polls every 0.2 seconds until the tile's itemSprite exists and
			// highlights it.
			while(true)
			{
				while(vipTypeCount > dragList.getTileList.cellList.Count)
				{
					yield return new WaitForSeconds(0.3f);
				}
				if(dragList.getTileList.cellList.Count == 0)
					break;
				// Cell index is type % 100, so type 103 selects cell 3.
				VipItem curItem = dragList.getTileList.cellList [type % 100] as VipItem;
				if(curItem.itemSprite != null)
				{
					showShader(dragList.getTileList.cellList[type % 100] as VipItem);
					break;
				}
				yield return new WaitForSeconds(0.2f);
			}
			// find pos
			if(autoScroll)
			{
				// Scroll target: below 105 it is (type % 100) * 64, so 103 gives 192; 105 and
				// above are held at 320. SpringPanel then moves the list with strength 5.
				int yPos = type < 105 ? type % 100 * 64 : 320;
				SpringPanel.Begin(dragList.uiPanel.gameObject,new Vector3(1,yPos,-1),5f);
			}
		}

		private void showShader(VipItem item)
		{
			// Only one tile's highlight sprite is active at a time.
			if(lastSelectVIP != null)
			{
				lastSelectVIP.itemSprite.gameObject.SetActive(false);
			}
			lastSelectVIP = item;
			lastSelectVIP.itemSprite.gameObject.SetActive(true);
			
		}
		
		public void flyImage()
		{
			giftPanel.flyGift ();
		}
		
		public void flyImage2()
		{
			giftPanel.flyGift2 ();
		}

		#region handler
		List<ProtoPairObj> obj;
		/// <summary>
		/// Passes the received list to every tile's SetBtnEnable.
		/// </summary>
		internal void rGetFashion (object body)
		{
			obj = body as List<ProtoPairObj>;

			int cnt = dragList.getTileList.cellList.Count;
			for(int i = 0;i < cnt;i ++)
			{
				VipItem item = dragList.getTileList.cellList[i] as VipItem;
				item.SetBtnEnable(obj);
			}
		}

		/// <summary>
		/// Shows message 107604 and hides the activate button on tiles whose type equals
		/// useFashionType. It then closes this window and opens the fashion module.
		/// </summary>
		internal void rUseFashion ()
		{
			OperateAlert.getInstance().show(LanUtil.getValue(107604));
			int cnt = dragList.getTileList.cellList.Count;
			for(int i = 0;i < cnt;i ++)
			{
				VipItem item = dragList.getTileList.cellList[i] as VipItem;
				int type = VipDataCenter.useFashionType;
				if(item.thisVipType == type)
					item.activateBtn.gameObject.SetActive(false);
			}
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("vip",0,2,null));
			OpenFashion ();
		}

		private void OpenFashion()
		{
			// Each used fashion is stored in the player's fashionList at the slot given by
			// getEquipsPart, before the fashion module opens with mode 1.
			int cnt = VipDataCenter.useFashionList.Count;
			for(int i = 0;i < cnt;i ++)
			{
				ProtoPairObj obj = VipDataCenter.useFashionList[i];
				int parts = ToolUtil.getEquipsPart(obj.obj_id.ToString());
				ToolVO tv = MoreUtil.getVoById(obj.obj_id.ToString());
				PlayerData.getInstance().data.fashionList[parts] = tv as EquipVO;
			}
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fashion",0,1,null));
		}
		#endregion

		public void buyHandler (object body)
		{
			Hashtable ht = body as Hashtable;
			itemId = Convert.ToInt32(ht["id"]);
			// Tier key from the item id; for example, 204000003 gives 3 - 1 = 2, then "102", which
			// is 102.
			int itemType = Convert.ToInt32("10" + (itemId % 204000000 - 1));
			int haveGold = PlayerData.getInstance().data.moneyData.gold;
			string str = string.Format(JsonUtil.getString(vipData,itemType + ".buyTips"),(ht["price"] as ProtoPairObj).obj_value,MoneyConfig.MONEY_TYPE_ARR[(ht["price"] as ProtoPairObj).obj_id]);
			// Compares the player's gold with price.obj_value. If it falls short, the prompt adds
			// a recharge line and its OK button opens ShowRechargeWindow; otherwise OK confirms
			// through buyTips.
			if(haveGold < (ht["price"] as ProtoPairObj).obj_value)
			{
				// MyAlert's static button settings are set before showWindow so this prompt uses
				// them.
				MyAlert.cancelEnable = true;
				MyAlert.OK_STR = LanUtil.getValue(101909);
				MyAlert.CANCEL_STR = LanUtil.getValue(101910);
				MyAlert.getInstance().showWindow(LanUtil.StringProfile(new string[]{str,"[044d83]",LanUtil.getValue(101908),"[-]"}),ShowRechargeWindow,LanUtil.getValue(105801),null,0,true,24,400,250);
			}
			else
				MyAlert.getInstance().showWindow(str + LanUtil.getValue(105800),buyTips,LanUtil.getValue(105801),null,0,true,24,400,250);
		}

		private void ShowRechargeWindow()
		{
			if(MainWinUtil.isOpenCharge)
			{
				AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("PayWindow",0,0,null));
			}
			else
			{
				OperateAlert.getInstance().show(LanUtil.getValue(105709));
			}
		}

		private void buyTips()
		{
			// Uses the itemId stored by buyHandler, so buyHandler must run first.
			AppFacade.getInstance().SendNotification("sBuyVipCard",itemId);
		}
}
