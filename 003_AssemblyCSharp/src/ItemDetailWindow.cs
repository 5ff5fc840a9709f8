/*
 * Shows a pop-up detail panel for one item (a ToolVO), with a column of action buttons chosen by
 * the calling window's type code. OnStart builds the frame and hides it, registers a mediator and
 * closes the window when the parent object is clicked. setData stores the item and type and, 0.1 s
 * later, setUI builds the buttons and then one detail child picked by the item's type. setBGsize
 * takes the detail's content height, resizes the background, lays out the buttons and may start
 * the newbie guide. Most button handlers send a notification or open another window and then
 * destroy this one. For type 3002 items, press and click on the detail start and stop a per-frame
 * handler that turns the item model by touch drags.
 */
using System.Collections;
using AssemblyCSharp;
using UnityEngine;


	public class ItemDetailWindow:Window
	{
		/// <summary>
		/// Width and height that most create methods apply to their buttons; a few pass a width of
		/// 120 directly instead.
		/// </summary>
		private int[] buttonSize = new int[]{125,60};
		
		/// <summary>
		/// Used only in UpdateFrame, as the upper wrap bound in degrees for rotationY.
		/// </summary>
		private const int containMAXHeight = 360;
		private const int width = 350; 
		/// <summary>
		/// Set by setData. It selects the button set in createButtons and the payload in
		/// onFlauntClick. The initial -1 matches no case, so no buttons are built.
		/// </summary>
		private int windowType = -1;
		/// <summary>
		/// Starts at 100 for initUI; setBGsize replaces it with the reported content height plus
		/// 10.
		/// </summary>
		private int height = 100;
		/// <summary>
		/// Created and registered in OnStart, then removed by its MediatorName in destroy.
		/// </summary>
		private ItemDetailMediator mediator;
		/// <summary>
		/// Each button field keeps the last button made by its create method. Layout and cleanup go
		/// through btnArr, not through these fields.
		/// </summary>
		private Button onUse; 
		private Button onForge;
		/// <summary>
		/// Shared by createMECompound and CreateCompound; only one of them runs for a given window
		/// type.
		/// </summary>
		private Button onCompound;
		private Button onEquip;
		/// <summary>
		/// Shared by createonEquipOff and createMountEquipOff, which differ only in the click
		/// handler.
		/// </summary>
		private Button onEquipOff;
		private Button onDrop;
		private Button onResolve;
		
		private Button onFlaunt;
		private Button onWriteMail;
		private Button onShopSale;
		private Button onShopBuy;
		private Button onShopBuyback;
		
		private Button onAuctionSale;
		private Button onAuctionBuy;
		private Button onAuctionGetBack;
		private Button onAuctionContinue;
		private Button onMallBuy;
		private Button onMallGift;
		private Button onShopFaction;
		
		private Button onFashion;
		private Button onDiscountBuy;
		private Button onZhaoCaiJinBaoBtn;
		private Button onTopWar;
		private UIPanel uiPanel;
		private Button buyVIPBtn;
		private Button onFashionVIPShowBtn;
		
		private Button onInlayBtn;
		
		private Button onPutIn;
		private Button onTakeOut;
		private Button onChengBug;
		private Button onAskForGain;
		private Button onChooseSkill;
		/// <summary>
		/// The item shown. setData never stores null, so the handlers read it without checks.
		/// </summary>
		private ToolVO _data;
		private System.Collections.Generic.List<string> containChildsName = new System.Collections.Generic.List<string>();
		/// <summary>
		/// Insertion order is the top-to-bottom order used by setBtnLocation. createButtons
		/// destroys these buttons and replaces the list on each build.
		/// </summary>
		private System.Collections.Generic.List<Button> btnArr = new System.Collections.Generic.List<Button>();
		public int depth = 0;
		/// <summary>
		/// Detail children. createDetail makes one of them per build; removeDetail destroys
		/// itemTooltip, equipTooltip, giftTooltip and eggTooltip.
		/// </summary>
		private NormalItem itemTooltip;
		private EquipItem equipTooltip;
		private GiftPackitem giftTooltip;
		private PetEggItem eggTooltip;
		private FashionItem fashionTooltip;
		private MountEquipItem mountEquip;
		/// <summary>
		/// Listener on the parent object; OnStart sets its onClick to close this window.
		/// </summary>
		private UIEventListener listener;
		/// <summary>
		/// Trigger collider added to the detail object in the fashion, mount-equip and 3002
		/// branches. It is the area that RayControl's raycast can hit.
		/// </summary>
		protected BoxCollider boxCollider;
		private Touch tTouch;
		private RaycastHit hit;
		/// <summary>
		/// Set by RayControl when a touch begins over the object named targetName. While true,
		/// moved touches rotate the model; an ended touch clears it.
		/// </summary>
		private bool hitPlayer;
		/// <summary>
		/// Current Y Euler angle of the egg model, in degrees. It starts at 180 and changes by 10
		/// on each moved-touch frame.
		/// </summary>
		private int rotationY = 180;
		/// <summary>
		/// Name a raycast hit must match. removeDetail resets it to empty, and only the mount-equip
		/// and 3002 branches set it again.
		/// </summary>
		private string targetName="";
		private float newx;
		
		public ItemDetailWindow()
		{
		
		}
		
		/// <summary>
		/// Setup order: the window is named, its close button hidden and initUI hides the whole
		/// object until setUI runs. The parent panel gets a fresh depth, the content gets its own
		/// UIPanel above it, outside clicks are hooked and the mediator is registered.
		/// </summary>
		protected override void OnStart ()
		{
			z = -600;
			
			 
            this.gameObject.name = "itemDetail";
            btnClose.gameObject.SetActive(false);
			initUI ();
			// Takes a new depth from PopupUtil so this popup stacks over popups opened before it.
			getParent().GetComponent<UIPanel>().depth = PopupUtil.getNewDepth(); 
			content.name = "itemDetail";
			UIPanel cp=content.AddComponent<UIPanel>();
			// Three above the parent's depth, so the content draws over the background panel.
			cp.depth = getParentDepth()+3;
			// Without a parent, no outside-click close is hooked, and only buttons or an explicit
			// destroy close the window.
			if(gameObject.transform.parent!=null)
			{
				listener = UIEventListener.Get(gameObject.transform.parent.gameObject);			
				listener.onClick = onClick;
			}
			 
			mediator = new ItemDetailMediator(this);		
			AppFacade.getInstance().RegisterMediator (mediator);
			updateReaderQ(3450);
		}
		 
       /// <summary>
       /// Runs the base OnLaterStart and then sets the panel location to z = -150.
       /// </summary>
       protected void setWinPanelDepth()
		{
           base.OnLaterStart();  
           this.setPanelLocation(new Vector3(0,0,-150)); 
		}

        /// <summary>
        /// Detaches itself before closing, so a second click on the parent reaches nothing. It
        /// closes only while isShow is true.
        /// </summary>
        private void onClick(GameObject go)
        {
            listener.onClick = null;
            if (isShow)
            {
                destroy();
            }
        }
        /// <summary>
        /// The press flag is not checked, so this runs on both press down and release. It registers
        /// UpdateFrame with the default timer and calls it once at once, so a touch that began in
        /// this frame is raycast.
        /// </summary>
        private void petEggOnPress(GameObject go, bool press)
        {
            FrameTimerManager.getInstance("default").add(0, 0, UpdateFrame);
            UpdateFrame();
        }
        /// <summary>
        /// A click ends the gesture, so the per-frame rotation handler is unregistered.
        /// </summary>
        private void petEggOnclick(GameObject go)
        {
            FrameTimerManager.getInstance("default").remove(UpdateFrame);
        }
        /// <summary>
        /// Stores the depth and applies it to uiPanel only when that panel exists.
        /// </summary>
        public void setDepth(int d)
        {
            depth = d;
            if (uiPanel != null)
                uiPanel.depth = d;
        }
		 
		/// <summary>
		/// Stops the per-frame handler before base teardown, then removes the mediator and closes
		/// any open CompareWindow. It then updates the newbie guide state and clears the guided
		/// item id.
		/// </summary>
		public override void destroy ()
		{ 
			FrameTimerManager.getInstance("default").remove(UpdateFrame);
            base.destroy();
			AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
			
			if (CompareWindow.instance !=null)
				CompareWindow.instance.destroy();
            
            if (NewBieUtil.IsGuiding())
            {
               
                // With a guide callback, the guide step closes only when this is the single open
                // popup. Without a callback the guide ends. With a callback and other popups open,
                // nothing happens.
                if (NewBieUtil.callBack != null && PopupUtil.openNum == 1)
                    NewBieUtil.GuideCloseWindow();
                else if (NewBieUtil.callBack == null)
                    NewBieUtil.GuideOver();
            }
            NewBieUtil.curGuideThingID = null;
			
		}
		
		
		/// <summary>
		/// Starts inactive at 350 by 100; setUI activates it and setBGsize later sets the real
		/// height.
		/// </summary>
		protected void initUI()
		{ 
			this.gameObject.SetActive(false);
			setSize (width ,height);
			setBGStyle ("defaultBaseboard7");
			gameObject.name = "itemDetail";
			
		}

		/** windowType是调用这个窗口的窗口类型 
		 * data：数据
		 * */
		public void setData(int type,ToolVO data)
		{    
			  // A null item is ignored. The previous item and type stay, and no setUI is
			  // scheduled.
			  if(data == null)
				{
					
					return;
				} 
			_data = data;
			windowType = type;
			// Invoke finds setUI by its string name, so renaming the method breaks this silently.
			// Each call to setData schedules its own setUI, and each one reads the current _data
			// and windowType.
			this.Invoke("setUI",0.1f);
		}
        /// <summary>
        /// Buttons are created before the detail so that btnArr is filled when setBGsize lays it
        /// out.
        /// </summary>
        private void setUI()
		{ 
			createButtons ();
			createDetail ();
			this.gameObject.SetActive(true);
		}

        /// <summary>
        /// Runs only while a guided item id is set. It points the guide at the first existing
        /// button out of onUse, onEquip and onTakeOut, and logs an error if none exists.
        /// </summary>
        private void checkNewBie()
        {
            if (NewBieUtil.curGuideThingID != null)
            {
                INewBieButton onGuideBtn = null;
                if (onUse != null)
                    onGuideBtn = onUse;
                else if (onEquip != null)
                    onGuideBtn = onEquip;
               else if (onTakeOut != null)
                    onGuideBtn = onTakeOut;
                if (onGuideBtn == null)
                    DebugManager.LogError("button is null, tell dev");
                else
                    NewBieUtil.ShowGuiding(onGuideBtn, null, 1, 0.01f);  
            }
        }
		/// <summary>
		/// Picks one detail component, checked in this order: EquipVO whose id / 1000000 is 103
		/// gets FashionItem; a mount-equip EquipVO gets MountEquipItem; any other EquipVO gets
		/// EquipItem. Type 3002 gets PetEggItem, type 3003 gets GiftPackitem, and PropsVO or
		/// KeepsakeVO gets NormalItem. Anything else gets no detail.
		/// </summary>
		private void createDetail()
		{ 
			removeDetail ();
			  
			    if (_data is EquipVO)
				{ 
					// Integer division keeps the leading digits; for example, id "103000012" gives
					// 103000012 / 1000000 = 103. Convert.ToInt32 throws on a non-numeric id or one
					// above int.MaxValue.
					if (System.Convert.ToInt32(_data.id)/ 1000000 == 103)
					{
						// removeDetail does not touch fashionTooltip, so an existing one is
						// destroyed here before it is replaced.
						if (fashionTooltip!=null)
						{
							Destroy(fashionTooltip.gameObject);
							fashionTooltip = null;
						}
						GameObject go1=new GameObject();
						fashionTooltip = go1.AddComponent<FashionItem>();
						fashionTooltip.transform.parent = this.transform;
						fashionTooltip.transform.localPosition = new Vector3 (0,0,0);
						fashionTooltip.name = "FashionItem";
						fashionTooltip.transform.localScale = new Vector3(1,1,1);
						fashionTooltip.setDatas (_data,this);


						// Adds a trigger box of 200 by 180 centred at (120, -270, -10) in the new
						// object's space; raycasts in RayControl hit this box.
						boxCollider = NGUITools.AddWidgetCollider(go1);
						boxCollider.center = new Vector3(120,-270,-10);
						boxCollider.isTrigger = true;
						boxCollider.size = new Vector3(200,180,0);
					}
					else if (ToolUtil.isMountEquip(_data.id))
					{
						GameObject go1 = new GameObject();
						mountEquip = go1.AddComponent<MountEquipItem>();
						mountEquip.transform.parent = this.transform;
						mountEquip.transform.localPosition = new Vector3 (0,0,-100);
						mountEquip.transform.localScale = Vector3.one;
						mountEquip.name = "mountEquip";
						mountEquip.setDatas(_data,this);


						boxCollider = NGUITools.AddWidgetCollider(go1);
						boxCollider.center = new Vector3(120,-270,-10);
						boxCollider.isTrigger = true;
						boxCollider.size = new Vector3(200,180,0);

						// RayControl compares hits against this name.
						targetName = "mountEquip";
					}
					else
					{
						GameObject go = new GameObject();
						equipTooltip = go.AddComponent<EquipItem>();
						go.transform.parent = this.transform;
						go.transform.localPosition = new Vector3 (0,0,-0.1f);
						equipTooltip.name = "EquipItem";
						equipTooltip.transform.localScale = new Vector3(1,1,1);
						equipTooltip.setDatas (_data,this);
					}

				}
				else if (_data.type == 3002)
				{
					GameObject go = new GameObject();
					eggTooltip = go.AddComponent<PetEggItem>();
					eggTooltip.transform.parent = this.transform;
					eggTooltip.transform.localPosition = new Vector3 (0,0,-50);
					eggTooltip.name = "PetEggItem";
					eggTooltip.transform.localScale = new Vector3(1,1,1);
					eggTooltip.setDatas (_data,this);
					// Repositions the window from the current w and h; for example, w = 350 and h
					// = 100 give (-175, 60, -10).
					setLocation(-w/2,h/2+10,-10f);

					boxCollider = NGUITools.AddWidgetCollider(go);
					boxCollider.center = new Vector3(120,-270,-10);
					boxCollider.isTrigger = true;
					boxCollider.size = new Vector3(200,180,0);

					targetName = "PetEggItem";
					
					// Press starts the per-frame rotation handler and click stops it, so the model
					// turns only while this object is being touched.
					UIEventListener listener1 = go.AddComponent<UIEventListener>();
					listener1.onPress = petEggOnPress;
					listener1.onClick = petEggOnclick;
				}
				else if (_data.type == 3003)
				{
					GameObject go = new GameObject();
					giftTooltip = go.AddComponent<GiftPackitem>();
					giftTooltip.transform.parent = this.transform;
					giftTooltip.transform.localPosition = new Vector3 (0,0,-0.1f);
					giftTooltip.name = "GiftPackitem";
					giftTooltip.transform.localScale = new Vector3(1,1,1);
					giftTooltip.setDatas (_data,this);
				} 
				else if (_data is PropsVO || _data is KeepsakeVO)
				{  
					GameObject go = new GameObject();
					itemTooltip =go.AddComponent<NormalItem>();
					go.transform.parent = this.transform;
					go.transform.localPosition = new Vector3 (0,0,-0.1f);
					itemTooltip.name = "NormalItem";
					itemTooltip.transform.localScale = new Vector3(1,1,1);
					itemTooltip.setDatas (_data,this);
				}
		}
		
		/// <summary>
		/// Resets targetName so stale hits cannot match, then destroys each of the four tooltips
		/// that exists.
		/// </summary>
		private void removeDetail()
		{
			targetName="";
			if (itemTooltip != null)
			{
				Destroy( itemTooltip.gameObject);
				itemTooltip = null;
			}
			if (equipTooltip != null)
			{ 
				Destroy( equipTooltip.gameObject);
				equipTooltip = null;
			} 
			if (giftTooltip != null)
			{ 
				Destroy( giftTooltip.gameObject);
				giftTooltip = null;
			} 
			if (eggTooltip != null)
			{ 
				Destroy( eggTooltip.gameObject);
				// Unity's Destroy takes effect at the end of the frame, so dispose still runs on a
				// live component here.
				eggTooltip.dispose();
				eggTooltip = null;
			}
			 
		}
		
		
		/// <summary>
		/// Takes a content height; for example, 250 gives height 260. It then resizes, moves the
		/// buttons, sets y to h / 2 (130) with x unchanged, and starts the guide last, after the
		/// buttons are in place.
		/// </summary>
		public void setBGsize(int _height)
		{ 
			height = _height+10;
			setSize(width,height);
			setBtnLocation();
			setLocation(base.transform.localPosition.x, h/2,-10f);
			checkNewBie();
		}
		
		/// <summary>
		/// Destroys the buttons from the previous build, then adds new ones by windowType. The
		/// order of the create calls decides the on-screen order.
		/// </summary>
		private void createButtons()
		{
			//上次残余情况
			for(int i = 0; i < btnArr.Count; i++)
			{
				Destroy(btnArr[i].gameObject);
			}
		    btnArr = new System.Collections.Generic.List<Button>();
		 
			switch(windowType)
			{
			// 背包
				case 0:
				 case 14:
					// In this case an EquipVO gets Equip, then Resolve unless fashion or mount
					// equipment, then Compound for mount equipment. Other items may get Use and
					// Drop. Every item then gets Flaunt, and fashion items get one more Drop last.
					if (_data is EquipVO)
					{
						createEquip();
						if (!ToolUtil.isFashionOrNot (_data.id)&&!ToolUtil.isMountEquip(_data.id))
							CreateResolve ();
						if (ToolUtil.isMountEquip(_data.id))
							createMECompound();
					}
					else
					{
						// In the bag, a non-equipment item is cast as PropsVO. If it is some
						// other ToolVO subtype, no Use button is created.
						if (_data is PropsVO && (_data as PropsVO).unUse == 0)
						{
							createUse();
						}		
						// Any value other than 1 allows dropping.
						if (_data.cannotDestroy != 1)	
							createDrop();
					}
					createFlaunt();
					
					//防刷抛弃
					if (ToolUtil.isFashionOrNot (_data.id))
						createDrop();
					break;
			   //装备部位
				case 8:
					// Forge is offered only when the "equipintensify" function is open.
					if (MainWinUtil.IsOpenedFunction ("equipintensify", false))
						createForge();
					createonEquipOff();
					createFlaunt();
					break;
				//坐骑装备部位
				case 32:
					createMountEquipOff();
					createFlaunt();
				break;
				//商店购买
				case 4:
					createShopBuy();	
					break;
				//商店回购
				case 6:
					createShopBuyback();
					break;
				case 10:
					createShopFaction();
					break;
				//商店出售
				case 5:
					createShopSale();
					break;
				//拍卖(上架)
				case 1:					
					// Zero disables auction listing, so no button is shown.
					if (_data.auction != 0)
						createAuctionSale();
					break;
				//拍卖（寄售）
				case 2:
					createAuctionBuy();
					break;
				case 11:
					createWriteMail();
					break;
				//拍卖（下架）
				case 3:
					// When the listing time is zero or less, Continue is added above Get Back.
					if (_data.auctionData.left_time <= 0)
					{
						createAuctionContinue();
					}
					
					createAuctionGetBack();
					break;
				//商城
				case 9:
					createMallBuy();
					// Buy is always tried; Gift is added only while mall gifting is enabled.
					if (MainWinUtil.isOpenMallGift)
						createMallGift();
					break;
				case 17:
					createMallBuy();
					
					break;
				case 13:
					createFlaunt();
					break;
				case 16:
					createMallBuy();
					createFashionBuy();
					break;
				case 18:
					createFashionVIPShow();
					break;
				// These types show the detail with no buttons.
				case 7:
				case 12:
					break;
				case 15:
					// For this one id, the method returns with no button; the detail is still
					// built by setUI.
					if (System.Convert.ToInt32(_data.id) == 204000001)
						return;
					CreateBuyVIP();
					break;
				case 19:
					CreateBuyDiscount();	
					break;
				case 20:
					CreateZhaoCaiJinBao();
					break;
				case 21:
					CreateTopWar();
					break;
				case 24:
					CreateInlay();	
				// Inlay is always added for type 24; Compound is added only for items in the bag.
				if (_data.packType == PackCategory.BAG_PACK)
					CreateCompound();
					break;
				// onTakeOutClick switches on windowType again to pick the operation for 22, 26 or
				// 30.
				case 22:
				case 26:
				case 30:
					CreateTakeOut();
					break;
				// onPutInClick switches on windowType again for 23, 28 or 29.
				case 23:
				case 28:
				case 29:
					CreatePutIn();
					break;
				case 25:
					createChengShopBuy();
					break;
				case 27:
					createAskForGain();
					break;
				case 31:
					createSkillChoose();
					break;
			}
		}
		/// <summary>
		/// Stacks the buttons just right of the background at x = w + width / 2. Each row steps
		/// down by the button height plus 10; 60-high buttons sit at y = 0, -70 and -140.
		/// </summary>
		private void setBtnLocation()
	    {
	     for(int i = 0; i < btnArr.Count; i++)
	     {
	    	  Button btn =btnArr[i];
		        btn.setLocation (w+btn.width/2, -(i*(btn.height+10)), -10);
	     }
	    }
		
		private void createUse()
		{ 
			 onUse = UICreate.createButton(content, "button", (0), (0),125,60);
			onUse.name = "onUseBtn";
			onUse.setText(LanUtil.getValue("100218"));

			onUse.setSize(buttonSize[0],buttonSize[1]);
			// This position is overwritten when setBGsize calls setBtnLocation.
			onUse.setLocation (w/2, -h+onUse.height+20, -10);
			onUse.onClick = onUseClick;
			onUse.setDepth(1);
			btnArr.Add(onUse);
		}
		
		
		private void createForge()
		{ 
			onForge = UICreate.createButton(content, "button", (0), (0),125,60);
			onForge.name = "onForgeBtn";
			onForge.setText(LanUtil.getValue("100224"));
			onForge.setSize(buttonSize[0],buttonSize[1]);
			onForge.onClick =onForgeClick;
			onForge.setDepth(1);
			btnArr.Add(onForge);
			
		}
		
		private void createEquip()
		{ 
			onEquip = UICreate.createButton(content, "button", (0), (0),125,60);
			onEquip.name = "onEquipBtn";
			onEquip.setText(LanUtil.getValue("100217"));
			onEquip.setSize(buttonSize[0],buttonSize[1]);
			onEquip.onClick = onEquipClick;
			onEquip.setDepth(1);
			btnArr.Add(onEquip);

		}
		
		private void CreatePutIn()
		{ 
			onPutIn = UICreate.createButton(content, "button", (0), (0),125,60);
			onPutIn.name = "onPutIn";
			onPutIn.setText(LanUtil.getValue("108033"));
			onPutIn.setSize(buttonSize[0],buttonSize[1]);
			onPutIn.onClick = onPutInClick;
			onPutIn.setDepth(1);
			btnArr.Add(onPutIn);
		}
		
		private void CreateTakeOut()
		{ 
			onTakeOut = UICreate.createButton(content, "button", (0), (0),125,60);
			onTakeOut.name = "onTakeOut";
			onTakeOut.setText(LanUtil.getValue("108034"));
			onTakeOut.setSize(buttonSize[0],buttonSize[1]);
			onTakeOut.onClick = onTakeOutClick;
			onTakeOut.setDepth(1);
			btnArr.Add(onTakeOut);
		}
		
		private void createAskForGain()
		{ 
			onAskForGain = UICreate.createButton(content, "button", (0), (0),125,60);
			onAskForGain.name = "onTakeOut";
            // The label depends on whether leaderType is non-zero; the click handler uses
            // leaderType in the same way.
            string text = FactionWarehouseUtil.leaderType != 0 ? LanUtil.getValue(108034) : LanUtil.getValue("110031");
			onAskForGain.setText(text);
			onAskForGain.setSize(buttonSize[0],buttonSize[1]);
			onAskForGain.onClick = onAskForGainClick;
			onAskForGain.setDepth(1);
			btnArr.Add(onAskForGain);
		}
		
		private void createonEquipOff()
		{ 
			onEquipOff = UICreate.createButton(content, "button", (0), (0),125,60);
			onEquipOff.name = "onEquipOffBtn";
			onEquipOff.setText(LanUtil.getValue("100219"));
			onEquipOff.setSize(buttonSize[0],buttonSize[1]);
			onEquipOff.onClick =onEquipOffClick;
			onEquipOff.setDepth(1);
			btnArr.Add(onEquipOff);
		}
		
		private void createMountEquipOff()
		{ 
			onEquipOff = UICreate.createButton(content, "button", (0), (0),125,60);
			onEquipOff.name = "onEquipOffBtn";
			onEquipOff.setText(LanUtil.getValue("100219"));
			onEquipOff.setSize(buttonSize[0],buttonSize[1]);
			onEquipOff.onClick =onMountEquipOffClick;
			onEquipOff.setDepth(1);
			btnArr.Add(onEquipOff);
		}

		private void createDrop()
		{ 
			onDrop = UICreate.createButton(content, "button", (0), (0),125,60);
			onDrop.name = "onDropBtn";
			onDrop.setText(LanUtil.getValue("100216"));
			onDrop.setSize(buttonSize[0],buttonSize[1]);
			onDrop.onClick =onDropClick;
			onDrop.setDepth(1);
			btnArr.Add(onDrop);
		}

		private void createWriteMail()
		{ 
			//写信
			onWriteMail = UICreate.createButton(content, "button", (0), (0),125,60);
			onWriteMail.name = "onWriteMail";
			onWriteMail.setText(LanUtil.getValue(110457));
			onWriteMail.setSize(buttonSize[0],buttonSize[1]);
			onWriteMail.onClick =onWriteMailClick;
			onWriteMail.setDepth(1);
			btnArr.Add(onWriteMail);
		}
		
		private void createFlaunt()
		{ 
			onFlaunt = UICreate.createButton(content, "button", (0), (0),125,60);
			onFlaunt.name = "onFlauntBtn";
			onFlaunt.setText(LanUtil.getValue("100215"));
			onFlaunt.setSize(buttonSize[0],buttonSize[1]);
			onFlaunt.onClick =onFlauntClick;
			onFlaunt.setDepth(1);
			// Only the Flaunt button has its collider z moved.
			onFlaunt.setColloderZ(-2);
			btnArr.Add(onFlaunt);
		}
		
		private void createShopSale()
		{ 
			onShopSale = UICreate.createButton(content, "button", (0), (0),125,60);
			onShopSale.name = "onShopSaleBtn";
			onShopSale.setText(LanUtil.getValue("100213"));
			onShopSale.setSize(buttonSize[0],buttonSize[1]);
			onShopSale.onClick =onShopSaleClick;
			onShopSale.setDepth(1);
			btnArr.Add(onShopSale);
		}
		
		private void createShopBuy()
		{ 
			onShopBuy = UICreate.createButton(content, "button", (0), (0),125,60);
			onShopBuy.name = "onShopBuyBtn";
			onShopBuy.setText(LanUtil.getValue("100212"));
			onShopBuy.setSize(buttonSize[0],buttonSize[1]);
			onShopBuy.onClick =onShopBuyClick;
			onShopBuy.setDepth(1);
			btnArr.Add(onShopBuy);
		}

		private void createSkillChoose()
		{ 
			onChooseSkill = UICreate.createButton(content, "button", (0), (0),125,60);
			onChooseSkill.name = "onChooseSkill";
			onChooseSkill.setText(LanUtil.getValue("选择"));
			onChooseSkill.setSize(buttonSize[0],buttonSize[1]);
			onChooseSkill.onClick =onPetSkillClick;
			onChooseSkill.setDepth(1);
			btnArr.Add(onChooseSkill);
		}
		
		private void createChengShopBuy()
		{ 
			onChengBug = UICreate.createButton(content, "button", (0), (0),125,60);
			onChengBug.name = "onChengBug";
			onChengBug.setText(LanUtil.getValue("100212"));
			onChengBug.setSize(buttonSize[0],buttonSize[1]);
			onChengBug.onClick =onChengShopBuyClick;
			onChengBug.setDepth(1);
			btnArr.Add(onChengBug);
		}
		private void createShopBuyback()
		{ 
			onShopBuyback = UICreate.createButton(content, "button", (0), (0),125,60);
			onShopBuyback.name = "oonShopBuybackBtn";
			onShopBuyback.setText(LanUtil.getValue("100214"));
			onShopBuyback.setSize(buttonSize[0],buttonSize[1]);
			onShopBuyback.onClick =onShopBuybackClick;
			onShopBuyback.setDepth(1);
			btnArr.Add(onShopBuyback);
		}

		private void createShopFaction()
		{ 
			onShopFaction = UICreate.createButton(content, "button", (0), (0),125,60);
			onShopFaction.name = "onShopFaction";
			onShopFaction.setText(LanUtil.getValue(LanUtil.getValue(100654)));
			onShopFaction.setSize(buttonSize[0],buttonSize[1]);
			onShopFaction.onClick =onShopFactionClick;
			onShopFaction.setDepth(1);
			btnArr.Add(onShopFaction);
		}
		
		private void createAuctionSale()
		{ 
			onAuctionSale = UICreate.createButton(content, "button", (0), (0),125,60);
			onAuctionSale.name = "onAuctionSaleBtn";
			onAuctionSale.setText(LanUtil.getValue("100301"));
			onAuctionSale.setSize(buttonSize[0],buttonSize[1]);
			onAuctionSale.onClick =onAuctionSaleClick;
			onAuctionSale.setDepth(1);
			btnArr.Add(onAuctionSale);
		}

		/** 购买 */
		private void createAuctionBuy()
		{ 
			onAuctionBuy = UICreate.createButton(content, "button", (0), (0),125,60);
			onAuctionBuy.name = "onAuctionBuyBtn";
			onAuctionBuy.setText(LanUtil.getValue("100306"));
			onAuctionBuy.setSize(buttonSize[0],buttonSize[1]);
			onAuctionBuy.onClick =onAuctionBuyClick;
			onAuctionBuy.setDepth(1);
			btnArr.Add(onAuctionBuy);
		}
		
		private void createAuctionGetBack()
		{ 
			onAuctionGetBack = UICreate.createButton(content, "button", (0), (0),125,60);
			onAuctionGetBack.name = "onAuctionGetBackBtn";
			onAuctionGetBack.setText(LanUtil.getValue("100314"));
			onAuctionGetBack.setSize(buttonSize[0],buttonSize[1]);
			onAuctionGetBack.onClick =onAuctionGetBackClick;
			onAuctionGetBack.setDepth(1);
			btnArr.Add(onAuctionGetBack);
		}
		
		private void createAuctionContinue()
		{ 
			onAuctionContinue = UICreate.createButton(content, "button", (0), (0),125,60);
			onAuctionContinue.name = "onAuctionContinueBtn";
			onAuctionContinue.setText(LanUtil.getValue("100315"));
			onAuctionContinue.setSize(buttonSize[0],buttonSize[1]);
			onAuctionContinue.onClick =onAuctionContinueClick;
			onAuctionContinue.setDepth(1);
			btnArr.Add(onAuctionContinue);
		}
		
		private void createMallBuy()
		{ 
			// With a price of zero or less, no Buy button is added; type 17 then shows no buttons
			// at all.
			if (_data.mallData.curr_price <= 0)
				return;//自选商城里只要价格大于0的就可以购过
			
			onMallBuy = UICreate.createButton(content, "button", (0), (0),125,60);
			onMallBuy.name = "onMallBuyBtn";
			onMallBuy.setText(LanUtil.getValue("100906"));
			onMallBuy.setSize(buttonSize[0],buttonSize[1]);
			onMallBuy.onClick =onMallBuyClick;
			onMallBuy.setDepth(1);
			btnArr.Add(onMallBuy);
		}

		private void createMallGift()
		{ 
			onMallGift = UICreate.createButton(content, "button", (0), (0),125,60);
			onMallGift.name = "onMallGiftBtn";
			onMallGift.setText(LanUtil.getValue("100907"));
			onMallGift.setSize(buttonSize[0],buttonSize[1]);
			onMallGift.onClick =onMallGiftClick;
			onMallGift.setDepth(1);
			btnArr.Add(onMallGift);
		}

		private void createFashionBuy()
		{ 
			onFashion = UICreate.createButton(content, "button", (0), (0),125,60);
			onFashion.name = "onFashionBtn";
			onFashion.setText(LanUtil.getValue(100919));
			onFashion.setSize(125,buttonSize[1]);
			onFashion.onClick = onFashionClick;
			onFashion.setDepth(1);
			btnArr.Add(onFashion);
		}

		private void createFashionVIPShow()
		{ 
			onFashionVIPShowBtn = UICreate.createButton(content, "button", (0), (0),125,60);
			onFashionVIPShowBtn.name = "onFashionVIPShowBtn";
			onFashionVIPShowBtn.setText(LanUtil.getValue(100922));
			onFashionVIPShowBtn.setSize(120,buttonSize[1]);
			onFashionVIPShowBtn.onClick = onFashionVIPShow;
			onFashionVIPShowBtn.setDepth(1);
			btnArr.Add(onFashionVIPShowBtn);
		}
		private void CreateBuyVIP()
		{
            buyVIPBtn = UICreate.createButton(content, "button", (0), (0), 125, 60);
            buyVIPBtn.name = "onBuyVip";
            buyVIPBtn.setText(LanUtil.getValue("100306"));
			buyVIPBtn.setSize(buttonSize[0],buttonSize[1]);
            buyVIPBtn.onClick = OnBuyVip;
            buyVIPBtn.setDepth(1);
			btnArr.Add(buyVIPBtn);
		}
		
		private void CreateBuyDiscount()
		{ 
			onDiscountBuy = UICreate.createButton(content, "button", (0), (0),125,60);
			onDiscountBuy.name = "onDiscountBuy";
			onDiscountBuy.setText(LanUtil.getValue("100306"));
			onDiscountBuy.setSize(buttonSize[0],buttonSize[1]);
			onDiscountBuy.onClick =OnBuyDiscount;
			onDiscountBuy.setDepth(1);
			btnArr.Add(onDiscountBuy);
		}
		
		private void CreateZhaoCaiJinBao()
		{
			onZhaoCaiJinBaoBtn = UICreate.createButton(content, "button", (0), (0),125,60);
			onZhaoCaiJinBaoBtn.name = "onZhaoCaiJinBao";
			onZhaoCaiJinBaoBtn.setText(LanUtil.getValue("100319"));
			onZhaoCaiJinBaoBtn.setSize(120,buttonSize[1]);
			onZhaoCaiJinBaoBtn.onClick = onZhaoCaiJinBao;
			onZhaoCaiJinBaoBtn.setDepth(1);
			btnArr.Add(onZhaoCaiJinBaoBtn);
		}
		
		private void CreateTopWar()
		{
			onTopWar = UICreate.createButton(content, "button", (0), (0),125,60);
			onTopWar.name = "onTopWar";
			onTopWar.setText(LanUtil.getValue("107250"));
			onTopWar.setSize(120,buttonSize[1]);
			onTopWar.onClick = onTopWarClick;
			onTopWar.setDepth(1);
			btnArr.Add(onTopWar);
		}

		private void CreateInlay()
		{
			
			onInlayBtn= UICreate.createButton(content, "button", (0), (0),125,60);
			// The label and gameObject.name depend on packType. onInlayBtnClick reads the name
			// back to choose between inlay and removal. Any other packType leaves the default
			// name, so a click then sends nothing.
			if(_data.packType == PackCategory.EQUIP_PACK)
			{
				onInlayBtn.setText(LanUtil.getValue("107654"));//卸下
				onInlayBtn.gameObject.name="unInlayBtn";
			}
			else if(_data.packType == PackCategory.BAG_PACK)
			{
				onInlayBtn.setText(LanUtil.getValue("107653"));//镶嵌
				onInlayBtn.gameObject.name="onInlayBtn";
				
				
			}
			
			onInlayBtn.setSize(120,buttonSize[1]);
			onInlayBtn.onClick = onInlayBtnClick;
			onInlayBtn.setDepth(1);
			btnArr.Add(onInlayBtn);
			
		}
		
		private void CreateResolve()
		{ 
			onResolve = UICreate.createButton(content, "button", (0), (0),125,60);
			onResolve.name = "onResolve";
			onResolve.setText(LanUtil.getValue("107550"));
			
			onResolve.setSize(120,buttonSize[1]);
			onResolve.onClick = onResolveClick;
			onResolve.setDepth(1);
			btnArr.Add(onResolve);
		}


		private void createMECompound()
		{
			onCompound = UICreate.createButton(content, "button", (0), (0),125,60);
			onCompound.name = "onCompound";
			onCompound.setText(LanUtil.getValue("110902"));//升级
			
			onCompound.setSize(120,buttonSize[1]);
			onCompound.onClick = onMECompoundClick;
			onCompound.setDepth(1);
			btnArr.Add(onCompound);
		}
		
		private void CreateCompound()
		{
			onCompound = UICreate.createButton(content, "button", (0), (0),125,60);
			onCompound.name = "onCompound";
			onCompound.setText(LanUtil.getValue("107400"));
			
			onCompound.setSize(120,buttonSize[1]);
			onCompound.onClick = onCompoundClick;
			onCompound.setDepth(1);
			btnArr.Add(onCompound);
		}
		
		/// <summary>
		/// Sends the item id as an int and closes.
		/// </summary>
		private void OnBuyVip(GameObject go)
		{
			AppFacade.getInstance().SendNotification ("sGetVipPrice",System.Convert.ToInt32( _data.id));
			destroy();
		}
		
		/// <summary>
		///  物品打开对应的面板
		/// </summary>
		public void OpenModuleWindow()
		{
			PackUtil.getInstance().useThing(_data);
		}
		/// <summary>
		/// Two ids are checked against active buffs first. For the first, buff 100901 shows a
		/// message and stops. For the second, buff 100900 asks for confirmation and runs
		/// UseTripleExperience if accepted. In both cases the window stays open. All other ids are
		/// used at once.
		/// </summary>
		private void onUseClick(GameObject gameObject)
		{
			switch (_data.id)
			{
				case "200000051":
					if (GlobalVar.mainPanel.buffPanel.HasBuff(100901))
					{
						OperateAlert.getInstance().show(LanUtil.getValue(101733));
						return;
					}
					break;
				case "200000052":
					if (GlobalVar.mainPanel.buffPanel.HasBuff(100900))
					{
						MyAlert.cancelEnable = true;
						MyAlert.getInstance().showWindow(LanUtil.getValue(101734), UseTripleExperience);
						return;
					}
					break;
				default:
					break;
			}
			PackUtil.getInstance().useThing(_data);
			this.destroy();
		}

		/// <summary>
		/// Confirmation callback: uses the item and closes.
		/// </summary>
		private void UseTripleExperience()
		{
			PackUtil.getInstance().useThing(_data);
			this.destroy();
		}
		private void onForgeClick(GameObject gameObject)
		{
			// The pack index is stored before the open notification is sent.
			PlayerEquipBase.selectIndex = _data.index;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("equipintensify", 0));
			this.destroy();
		}
		private void onEquipClick(GameObject gameObject)
		{ 
			PackUtil.getInstance().useThing(_data);
			this.destroy();
		}
		
		/// <summary>
		/// After the branch for windowType, the window always closes, even when only a message was
		/// shown.
		/// </summary>
		private void onPutInClick(GameObject go)
		{
			switch(windowType)
			{
				// 存入物品到仓库
				case 23:
					AppFacade.getInstance().SendNotification("sPutInWarehouse",_data.index);	
					break;
				case 28:
				// 个人存到帮派
					if (_data.bind == ToolUtil.BINDED)
						OperateAlert.getInstance().show(LanUtil.getValue(110057));
					else if(ToolUtil.canPutInFactionWarehouse(_data.id))
					{
					if(!PutInAndTakeOut.isSingleItem(_data,"sPutInFactionWarehouse"))
						PutInAndTakeOut.getInstance().showWindow(_data,"sPutInFactionWarehouse",1,false);
					}
					else
						OperateAlert.getInstance().show(LanUtil.getValue(110057));
					break;
				case 29:
				// 交易存入
					if(!PutInAndTakeOut.isSingleItem(_data,"sPutInTrade"))
					{
						if (_data.bind != ToolUtil.BINDED)			// 将绑定物品放入交易栏后 将显示非交易物品 并对具体物品进行相关处理
							PutInAndTakeOut.getInstance().showWindow(_data,"sPutInTrade",1,true);
						else
							OperateAlert.getInstance().show(LanUtil.getValue(110448));
					}
					break;
			}
			this.destroy();
		}

		private void onTakeOutClick(GameObject go)
		{
			// Cleared on every take-out; only warehouse case 22 sets it again.
			WarehouseUtil.takeOutItemId = "";
			switch(windowType)
			{
				// 仓库取出
				case 22:
					WarehouseUtil.takeOutItemId = _data.id;
					AppFacade.getInstance().SendNotification("sTakeOutWarehouse",(_data.index));  
					break;
				// 宝库背包取出
				case 26:
					// The same table goes first to the take-out notification and then to the info
					// request.
					Hashtable ht = new Hashtable();	
					ht["opt"] = 0;		// 未加锁
					ht["item_index"] = _data.index;
					AppFacade.getInstance().SendNotification("sTakeOutTreasureStock",ht);
					AppFacade.getInstance().SendNotification("sTreasureStockInfo",ht);
					break;
				// 交易取出
				case 30:
					// A locked trade blocks removal. Otherwise bound items show a message, and
					// others open the quantity window in mode 2.
					if(TradeUtil.isLock)
						OperateAlert.getInstance().show(LanUtil.getValue(110109));
					else if(!PutInAndTakeOut.isSingleItem(_data,"sTakeOutTrade"))
					{
						if (_data.bind != ToolUtil.BINDED)
							PutInAndTakeOut.getInstance().showWindow(_data,"sTakeOutTrade",2,true);
						else
							OperateAlert.getInstance().show(LanUtil.getValue(110448));
					}
					break;
			}
			this.destroy();
		}
		
		private void onAskForGainClick(GameObject go)
		{
			// 非单物品取出窗口 
			if(!PutInAndTakeOut.isSingleItem(_data,"sTakeOutFactionWarehouse"))
				PutInAndTakeOut.getInstance().showWindow(_data,"sTakeOutFactionWarehouse",(FactionWarehouseUtil.leaderType == (int)FactionWarehouseUtil.LEADER_OR_SUB_LEADER.NORMAL_MEMBER)?(0):(2),false);
			this.destroy();
		}
		
		/// <summary>
		/// Sends pack type, index and id, and records the id for the newbie guide before closing.
		/// </summary>
		private void onEquipOffClick(GameObject gameObject)
		{ 
			Hashtable ht = new Hashtable();
			ht.Add("packType",_data.packType);
			ht.Add("index",_data.index);
			ht.Add("id",_data.id);
			NewBieUtil.equipOffId = _data.id;
			AppFacade.getInstance().SendNotification("sGetoffEquip", ht);
			this.destroy();
		}

		private void onMountEquipOffClick(GameObject go)
		{
			// Sends only the pack index.
			AppFacade.getInstance().SendNotification("sGetOffEquip",_data.index);
			this.destroy();
		}

		/// <summary>
		/// Bound items show a message and close the window. Others send id, index and full count
		/// for attachment.
		/// </summary>
		private void onWriteMailClick(GameObject gameObject)
		{
			//绑定物品不能赠送
			if (_data.bind == ToolUtil.BINDED)
			{
				OperateAlert.getInstance().show(LanUtil.getValue(110020));
				destroy();
				return;
			}

			Hashtable ht = new Hashtable();
			ht.Add("id",_data.id);
			ht.Add("index",_data.index);
			ht.Add("count",_data.counts);
			AppFacade.getInstance().SendNotification("sPutItemInMail",ht );
			this.destroy();
		}
		
		/// <summary>
		/// Re-reads the item at the same index from PackListUtil for the coloured name in the
		/// confirmation. The window stays open until OnDrop runs.
		/// </summary>
		private void onDropClick(GameObject gameObject)
		{ 
			
			ToolVO data1 = PackListUtil.getInstance().getData(_data.index);
			MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue(110018),ToolUtil.getItemNameWithColor(data1)),OnDrop,LanUtil.getValue(110019));
		}

		/// <summary>
		/// Confirmation callback; drops the whole stack, using the counts value.
		/// </summary>
		private void OnDrop()
		{
			Hashtable ht = new Hashtable();
			ht.Add("packType",_data.packType);
			ht.Add("index",_data.index);
			ht.Add("count",_data.counts);
			
			AppFacade.getInstance().SendNotification("sDropPackItem",ht );
			this.destroy();
		}
		
		private void onFlauntClick(GameObject gameObject) 
		{
			// Below level 2 only a message is shown, and the window closes.
			if (PlayerData.getInstance().data.lvl < 2)
			{
				OperateAlert.getInstance().show(LanUtil.getValue(105120));
				destroy();
			}
			else
			{
				FlauntSendVO sendVO = new FlauntSendVO ();
				// Maps the chat channel: 0 sends 1, 2 sends 3, 3 sends 2, and any other value
				// passes through unchanged.
				if (chatMsgData.currentChannel == 0)//世界
				{
					sendVO.channel = 1;
				}else
				{
					sendVO.channel = chatMsgData.currentChannel;
				}
				 
				if (chatMsgData.currentChannel == 2)
				{
					sendVO.channel = 3;
				}
				else if (chatMsgData.currentChannel == 3)
				{
					sendVO.channel = 2;
				}
				sendVO.roleID = chatMsgData.currentChatPerson;
				 
				// Only pack and equipment-slot types fill in the goods fields. Other types send
				// the channel and role with the goods fields at their defaults.
				switch (windowType)
				{
					//包裹
					case 0:
					case 13:
					case 14:
					case 32:
						sendVO.goods_id = System.Convert.ToInt32(_data.id);
						sendVO.pack_type = _data.packType;
						sendVO.index = _data.index;
						if (_data is EquipVO)
						{
							sendVO.type = (int)GameCommonData.FlaunType.EQUIP;

							// Uses the same id / 1000000 == 103 test as createDetail to pick the
							// fashion flaunt type.
							if (System.Convert.ToInt32(_data.id) / 1000000 == 103)
							{
								sendVO.type = (int)GameCommonData.FlaunType.EQUIP_FASHION;
							}
						}
						else if(_data is PropsVO)
						{
							sendVO.type = (int)GameCommonData.FlaunType.ITEM;
						}
						break;
					//装备部位
					case 8:
						sendVO.goods_id = System.Convert.ToInt32(_data.id);
						sendVO.pack_type = PackType.EQUIP_SITE;
						sendVO.index = _data.index;
						sendVO.type = (int)GameCommonData.FlaunType.EQUIP;	//部位装备
						break;
					default:
						break;
				}
				
				// The window closes before the notification is sent.
				destroy();
				AppFacade.getInstance().SendNotification("sSendFlaunt", sendVO);
			}
		}
		
		private void onShopSaleClick(GameObject gameObject)
		{
			Hashtable ht = new Hashtable();
			ht.Add("packType",_data.packType);
			ht.Add("index",_data.index);
			ht.Add("count",_data.counts);
			AppFacade.getInstance().SendNotification("sSellItem",ht );
			this.destroy();
		}

		private void onShopBuyClick(GameObject gameObject)
		{
			ShopBuyWindow.getInstance().showWindow(_data);
			this.destroy();
		}

        /// <summary>
        /// Records the chosen id, then closes the skill panel and this window.
        /// </summary>
        private void onPetSkillClick(GameObject go)
        {
            MixDataCenter.Instance.ChooseId = _data.id;
            MixSkillPanel.instance.destroy();
            destroy();
        }
		private void onChengShopBuyClick(GameObject gameObject)
		{
			ShopBuyWindow.getInstance().showWindow(_data);
			// Opens the same window as onShopBuyClick, then sets its shop-buy flag to false.
			ShopBuyWindow.getInstance().setIsShopBuy(false);

			this.destroy();
		}
		
		private void onShopBuybackClick(GameObject gameObject)
		{
			
			AppFacade.getInstance().SendNotification("sBuyback",_data.shopData.index);
			this.destroy();
		}

		private void onShopFactionClick(GameObject gameObject)
		{
			FactionShopUtil.onItemClick(_data.id);
			this.destroy();
		}
		
		private void onAuctionSaleClick(GameObject gameObject)
		{ 
			// An EquipVO with any jewel, or a special jewel with obj_id above 0, cannot be listed;
			// a message is shown instead.
			if (_data is EquipVO && ((_data as EquipVO).jewel_list.Count > 0 || (_data as EquipVO).specialJewel.obj_id > 0))
			{
				OperateAlert.getInstance().show(LanUtil.getValue("100334"));
				destroy();
				return;
			}
			OnSaleWindow.getInstance().showWindow(_data);
			this.destroy();
		}
		
		/** 购买 */
		private void onAuctionBuyClick(GameObject gameObject)
		{
			OnBuyWindow.getInstance().showWindow(_data);
			this.destroy();
		}
		
		private void onAuctionGetBackClick(GameObject gameObject)
		{
			AppFacade.getInstance().SendNotification("sGetBackAuctionItem",_data.auctionData.market_index);
			this.destroy();
		}
		
		private void onAuctionContinueClick(GameObject gameObject)
		{
			OnContinueWindow.getInstance().showWindow(_data);
			this.destroy();
		}
		
		private void onMallBuyClick(GameObject gameObject)
		{
			MallBuyWindow.getInstance().showWindow(_data);
			this.destroy();
		}

		private void onMallGiftClick(GameObject gameObject)
		{
			MallGivePresentWindow.getInstance().showWindow(_data);
			this.destroy();
		}

		private void onFashionClick(GameObject gameObject)
		{
			
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("tipsWindow", 0));
			this.destroy();
		}

		private void onFashionVIPShow(GameObject gameObject)
		{
			// A vipType of 0 falls back to 103. The VIP module then opens before the fashion
			// module.
			VipDataCenter.vipIndex = _data.vipType==0?103:_data.vipType;
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("vip", 0));
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fashion", -1,2));
			destroy();
		}
		
		
		
		/// <summary>
		/// Only closes the window.
		/// </summary>
		private void OnBuyDiscount(GameObject go)
		{
			destroy();
		}
		
		
		/// <summary>
		/// Closes this window and all others before opening the target module.
		/// </summary>
		private void onZhaoCaiJinBao(GameObject go)
		{
			destroy();
			
			NewBieUtil.closeAllWin();
			
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("accrualRechareWindow",0,0));
		}
		
		
		private void onTopWarClick(GameObject go)
		{
			destroy();
			NewBieUtil.closeAllWin();
            // The activity id is set before the module opens.
            ActivityWindow.activityId = 100000030;
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("activity",0,0));
			
		}
		
		//{operate,jewel_src_id,jewel_des_id,src_bind,des_bind,id,index,type}
		//operate:操作码１镶嵌２卸下
		//jewel_src_id,jewel_des_id 随机物品Id
		//src_bind,des_bind 随机物品绑定
		//id，index，type背包某格物品的Id，索引，类型
		//isSpecial:背包金刚石0 或者背包魔铸符1
		
		/// <summary>
		/// 镶嵌卸下
		/// </summary>
		/// <param name="go"></param>
		private void onInlayBtnClick(GameObject go)
		{
			// Closes first, then needs InlayWindow.currentVo. Operate 1 sends this item as the
			// destination jewel, and operate 2 sends it as the source. int.Parse throws on a
			// non-numeric id. isSpecial returns to 0 whenever currentVo exists.
			destroy();
			
			if(InlayWindow.currentVo == null)
				return;
			
			Hashtable ht;
			
			if(go.name == "onInlayBtn")
			{
				ht = new Hashtable();
				ht["operate"] = 1;
				ht["jewel_src_id"] = 0;
				ht["jewel_des_id"] = int.Parse(_data.id);
				ht["des_bind"] = _data.bind;
				
				ht["id"] =  int.Parse(InlayWindow.currentVo.id);
				ht["type"] = InlayWindow.currentVo.packType;
				ht["index"] = InlayWindow.currentVo.index;
				ht["isSpecial"] = InlayWindow.isSpecial;
				
				AppFacade.getInstance().SendNotification("sAddJewel", ht);
			}
			else if (go.name == "unInlayBtn")
			{
				
				ht = new Hashtable();
				ht["operate"] = 2;
				ht["jewel_src_id"] = int.Parse(_data.id);
				ht["src_bind"] = _data.bind;
				ht["jewel_des_id"] = 0;
				
				ht["id"] =  int.Parse(InlayWindow.currentVo.id);
				ht["index"] = InlayWindow.currentVo.index;
				ht["type"] = InlayWindow.currentVo.packType;
				ht["isSpecial"] = InlayWindow.isSpecial;
				
				AppFacade.getInstance().SendNotification("sRemoveJewel", ht);
			}
			InlayWindow.isSpecial = 0;
		}
		
		
		/// <summary>
		/// 碎片物品合成到装备物品的转换
		/// </summary>
		/// <param name="go"></param>
		private void onCompoundClick(GameObject go)
		{
			// Nothing happens unless the function is open. The default tab is set before the
			// window is opened.
			if (MainWinUtil.IsOpenedFunction ("CompoundWindow",true))
			{
				destroy();
				CompoundWindow.defaultType = 1;
				AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam ("CompoundWindow", 0));
			}
		}

		private void onMECompoundClick(GameObject go)
		{
			if (MainWinUtil.IsOpenedFunction ("MountEquip",true))
			{
				destroy();
				// The pack module opens before the MECompound module.
				AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam ("pack", 0, 2));
				AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam ("MECompound", 0, 1));
            }
		}
		
		private void onResolveClick(GameObject go)
		{
            if (MainWinUtil.IsOpenedFunction("EquipResolve", true))
            {
                destroy();
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("EquipResolve", 0));
            }
		}
		/// <summary>
		/// Casts a ray of length 100 from the mouse position. On a hit, hitPlayer is set by name
		/// match. On a miss, hitPlayer keeps its previous value.
		/// </summary>
		private void RayControl()      // 监测宠物命中
		{
			if (UICamera.mainCamera != null)
			{
				Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition); 
				if (Physics.Raycast(ray,out hit, 100))
				{ 
					
					if (hit.collider != null && hit.collider.gameObject.name == targetName)
					{
						hitPlayer = true;
					}
					else
					{
						hitPlayer = false;
					}
					
				}
			}
		}

        /// <summary>
        /// Reads only the first touch; frames with no touch do nothing. On each moved frame the
        /// angle changes by 10 degrees, whatever the drag length: up for left drags, down for
        /// right. It wraps past 360 to 0 and below 0 to 360. For example, from 180, the nineteenth
        /// left-drag frame reaches 370 and becomes 0.
        /// </summary>
        private void UpdateFrame()
        {
            if (Input.touchCount > 0)
            {
                tTouch = Input.GetTouch(0);
                if (tTouch.phase == TouchPhase.Began)
                {
                    RayControl();
                }
                else if (hitPlayer && tTouch.phase == TouchPhase.Moved)
                {
                    newx = tTouch.deltaPosition.x;
                    if (newx < 0.0f)//倒过来了
                    {
                        rotationY += 10 ;
                        if (rotationY > containMAXHeight)
                        {
                            rotationY = 0;
                        }
                        
                    }
                    else
                        if (newx > 0.0f)
                        {
                            rotationY -=10;
                            if (rotationY < 0)
                            {
                                rotationY = containMAXHeight;
                            }
                        
                    }
                    GameObject go = eggTooltip.itemModel;
                    go.transform.localEulerAngles = new Vector3(0, rotationY, 0);
                    
                }
                else if (hitPlayer && tTouch.phase == TouchPhase.Ended)
                {
                    hitPlayer = false;
                }
            }
        }
		
    }
