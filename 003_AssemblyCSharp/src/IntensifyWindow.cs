/*
 * Runs an equipment enhancement window. It builds previews of the current and next-level item,
 * stat text, a progress bar, material and cost labels, two checkboxes and three enhance buttons,
 * then reacts to server replies routed through the mediator it registers. Selecting an item
 * (setEquipData) fills the stat text from config entry "1" and sends sGetIntensifyEquipInfo. The
 * reply (rGetIntensifyEquipInfo) stores progress and costs in currData and calls setUI, which
 * calls updateMaterial. Button clicks send sIntensifyEquip with different flags, and
 * rIntensifyEquip adds to progress or levels the item up, redraws and plays effects; every step
 * shares currEquip and currData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
public class IntensifyWindow : Window
{
		public PlayerEquipPanel equipPanel;
		/// <summary>
		/// Config entry "1" of the intensify config, read in initUI; later lookups use its
		/// refine_result, refine_attr_type and cost_perfect_item tables.
		/// </summary>
		private Dictionary<string,object> objData;
		private EquipImage currentEquip;
		private EquipVO currEquip = null;
		/// <summary>
		/// Holds the latest server reply under the keys process, money, copper, costItem,
		/// costCopperToGold and allGold; only process is filled before the first reply.
		/// </summary>
		private Hashtable currData = new Hashtable();
		private UILabel currProText;
		private UILabel nextProText;
		private EquipImage nextEquip;
		private ProgressBar expBar;
		private UILabel moneyCostLabel;
		private UILabel materialText;
		/// <summary>
		/// Set by updateMaterial; isEnough1 is true only when every listed cost item is in stock,
		/// and onOneBtnClick reads it to decide on the gold popup.
		/// </summary>
		private bool isEnough1 = false;
		private bool isEnough2 = false;
		private	CheckBox perfectBox;
		private CheckBox autoUseBox;
		private Button oneBtn;
		private Button oneKeyBtn;
		private Button perfectBtn;
		/// <summary>
		/// Points at the most recently constructed window, assigned in the constructor.
		/// </summary>
		public static IntensifyWindow instance;
		private MoneyLabel moneylabel;
		private	MoneyLabel copperLabel;
		private UISprite bgSprite;
		private UIEffect moveEffect;
		private UIEffect getEffect;
		private UIEffect chenggongEffect;
		private UISprite rightArrow;
		private UILabel label;
		private UILabel perfectLabel;
		public	IntensifyWindow()
		{
				instance = this;
		}
		/// <summary>
		/// The mediator is registered before initUI, so a reply to the request that initUI may send
		/// has a receiver.
		/// </summary>
		protected	override	void OnStart ()
		{
			isHaveModel = true;
			AppFacade.getInstance ().RegisterMediator (new IntensifyMediator (this));
			initUI();
			eo.depth = -2;
		}
		
		private ButtonList buttonList;
		private UILabel getMaterial;
		private string materialId1;
		private string materialId2;
		/// <summary>
		/// True when the current level has perfect-cost items; OnPerfectBoxChange only swaps in the
		/// perfect button when this is set.
		/// </summary>
		private bool needMaterial2 = false;
		
		/// <summary>
		/// Does nothing unless the window is shown; otherwise releases the panel, effects and
		/// previews, cancels pending callbacks and removes the mediator before the base teardown.
		/// </summary>
		public override void destroy ()
		{
				if (!isShow)
					return;
				if (equipPanel != null) {
						equipPanel.dispose ();
						equipPanel = null;
				}
		if (starEffect != null)
		{
			GameObject.Destroy (starEffect.gameObject);
			starEffect = null;
		}
				if (currentEquip != null) {
						currentEquip.Clean ();
						currentEquip = null;
				}
				if (nextEquip != null) {
						nextEquip.Clean ();
						nextEquip = null;
				}
				if (label != null) {
						label.text = "";
						label = null;
				}
			RemoveEffect ();
			// Drops the pending effect timer and the delayed guide check, so neither runs against
			// widgets that were just destroyed.
			FrameTimerManager.getInstance ().remove(RemoveEffect);
			CancelInvoke ("CheckNextNewBie");
				AppFacade.getInstance ().RemoveMediator ("IntensifyMediator");
			base.destroy();
		}
	UIEffect starEffect = null;
		/// <summary>
		/// Returns before creating any widget when the config is missing, which leaves every widget
		/// field null.
		/// </summary>
		protected	void	initUI()
		{
			setSize (974,535);
				gameObject.name = "equipintensify";
				IntensifyUtil.initIntensifyProArray ();
				if (IntensifyConfig.getConfig () == null) return;
				objData = JsonUtil.getMiniObject (IntensifyConfig.getConfig(), "1") as Dictionary<string,object>;
				// The top level equals the number of entries in refine_process; for example, 10
				// entries give a maximum level of 10.
				IntensifyConfig.intensifyMax = (JsonUtil.getMiniObject(IntensifyConfig.getConfig(),"1.refine_process") as List<object>).Count;
				
	      bgSprite = UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard1",350,-332,null,null,0);
				bgSprite.SetDimensions(615, 460);
				bgSprite.name = "bgSprite";
				bgSprite.depth = 0;
		        UISprite backSprite = UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard2",350,-330,null,null,0);
				backSprite.SetDimensions(636, 480);
		    backSprite.depth = -1;
				rightArrow = UICreate.createUISprite(imageContain.gameObject,"rightArrow",360,-185,null,null,0);
				rightArrow.SetDimensions(105, 60);

				rightArrow.name = "rightArrow";
				rightArrow.depth = 1;

				GameObject go = new GameObject();
				currentEquip = go.AddComponent<EquipImage>();
				go.name = "currentEquip";
				go.layer = content.layer;
				go.transform.parent = content.transform;

				currentEquip.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				currentEquip.setLocation(190,-137,0);
				currentEquip.setPackImageDepth(3);
				currentEquip.showItemCount = false;

				// The BoxCollider and UIEventListener make the star effect respond to clicks,
				// which open a tip via OnStarClick.
				starEffect = UICreate.createEffect (content, UrlManager.ModelPath ("GUI_zhuangBei_GoldStar", "effects/equipEffect"), 605, -90, 0);
				starEffect.gameObject.AddComponent<UILabel>().SetDimensions(10,10);
				BoxCollider starEffectCollider  = starEffect.gameObject.AddComponent<BoxCollider>();
				starEffectCollider.center = Vector3.zero;
				starEffectCollider.size =  new Vector3 (50, 50);
				UIEventListener starEffectListener =  starEffect.gameObject.AddComponent<UIEventListener>();
				starEffectListener.onClick = OnStarClick;
				
				// label is used for both headers; after the second assignment it refers to the
				// "next" header, and only that one is cleared in destroy.
				label = UICreate.createLabel(content, LanUtil.getValue(100571),150,-190,100,30,20);
				label.depth = 3;
				label.name = "currentLabel";
				currProText = UICreate.createLabel(content, "",0,0,100,30,20);
				currProText.name = "currProText";
				currProText.spacingY = 5;
				currProText.pivot = UIWidget.Pivot.TopLeft;
				currProText.transform.localPosition = new Vector3(150, -210);
				currProText.depth = 2;
			
				label = UICreate.createLabel(content, LanUtil.getValue(100572),460,-190,100,30,20);
				label.depth = 3;
				label.name = "nextLabel";
				nextProText = UICreate.createLabel(content, "",0,0,100,30,20);
				nextProText.name = "nextProText";
				nextProText.spacingY = 5;
				nextProText.alignment = NGUIText.Alignment.Left;
				nextProText.pivot = UIWidget.Pivot.TopLeft;
				nextProText.transform.localPosition = new Vector3(460, -210);
				nextProText.depth = 2;
				go = new GameObject();
				go.name = "nextEquip";
				nextEquip = go.AddComponent<EquipImage>();
				go.layer = content.layer;
				go.transform.parent = content.transform;
			
				nextEquip.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				nextEquip.setLocation(500,-137,0);
				nextEquip.setPackImageDepth(2);
				nextEquip.showItemCount = false;
			
				perfectLabel = UICreate.createLabel(content, LanUtil.getValue(100576),80,-295,100,30,20);
				perfectLabel.depth = 3;
				perfectLabel.fontSize = 22;
				perfectLabel.name = "perfectLabel";
				perfectLabel.gameObject.SetActive(false);
				expBar = UICreate.createProgressBar(content);
				expBar.name = "expBar";
				expBar.setSize(390,25);
				expBar.setLocation(170,-295);
				expBar.styleName = "ProgressBarGreen";
				expBar.setDepth(2);
				// Seeding process with 0 keeps the (int) cast in setUI valid before any reply
				// arrives.
				currData["process"] = 0;
				
				moneyCostLabel = UICreate.createLabel(content, LanUtil.getValue("100507"),633,-432,100,30,20);
				moneyCostLabel.name = "moneyCostLabel";
				moneyCostLabel.gameObject.SetActive(false);
				moneyCostLabel.pivot = UIWidget.Pivot.Left;
				
				materialText = UICreate.createLabel(content,"label",0,0);
				materialText.name = "materialText";
				materialText.pivot = UIWidget.Pivot.Center;
				
				materialText.transform.localPosition = new Vector3(355,-330,0);
				perfectBox = UICreate.createCheckBox(content, "checkbox", 0, 0);
				perfectBox.name="perfectBox";
				perfectBox.setLocation(315,-360,0);
				perfectBox.setText("");
				perfectBox.onStateChange = OnPerfectBoxChange;
				
				autoUseBox = UICreate.createCheckBox(content, "checkbox", 0, 0);
				autoUseBox.name="autoUseBox";
				autoUseBox.setLocation(85,-485,0);
				autoUseBox.setText(LanUtil.getValue("100569"));
				autoUseBox.onStateChange = onBoxChange;
				

			moneylabel = UICreate.createMoneyLabel(content, 3, 360, -485, -0.01f);
				moneylabel.setDepth(1);
			copperLabel = UICreate.createMoneyLabel(content, 0, 310, -388, -0.01f);
				copperLabel.setDepth(1);
				getMaterial = UICreate.CreateUnderlineLabel(content,LanUtil.getValue(100574),490+65,-485,new UIEventListener.VoidDelegate(OnTipsClick),100,30,20);
				getMaterial.name="getMaterial";
				getMaterial.depth=3;
				oneBtn = UICreate.createButton(content,"button",0,0,125,60,24);
				oneBtn.setText(LanUtil.getValue("100508"));
				oneBtn.name="oneBtn";
				oneBtn.setSize(125, 60);
				oneBtn.setLocation(205, -440, -10);
				
				oneBtn.setDepth(2);
				oneBtn.onClick=onOneBtnClick;
				oneKeyBtn = UICreate.createButton(content,"button",0,0,125,60,24);
				oneKeyBtn.setText(LanUtil.getValue("100509"));
				oneKeyBtn.name="oneKeyBtn";
				oneKeyBtn.setSize(125, 60);
				oneKeyBtn.setLocation(520, -440, -10);
				oneKeyBtn.setDepth(2);
			
				oneKeyBtn.onClick=onOneKeyBtnClick;
			
			perfectBtn = UICreate.createButton(content,LanUtil.getValue("100566"),360,-440,125,60,24);
			perfectBtn.name="perfectBtn";
			perfectBtn.setDepth(2);
			perfectBtn.onClick=OnPerfectBtnBtnClick;
			
				go = new GameObject();
				buttonList = go.AddComponent<ButtonList>();
				go.name = "ButtonList";
				go.layer = content.layer;
				go.transform.parent = content.transform;	
				buttonList.setType(4,"equipintensify");
				buttonList.onCreateCompletely = CheckNewbie;
			
				go = new GameObject();
				equipPanel = go.AddComponent<PlayerEquipPanel>();
				equipPanel.name = "PlayerequipPanel";
				equipPanel.showType = 1;
				PlayerEquipPanel.type = HandleType.Intensify;
				equipPanel.transform.parent = content.transform;
				equipPanel.transform.localPosition = new Vector3(680,-55, 0);
			
				// Cost and action widgets stay hidden until an item is loaded; setUI decides which
				// ones to show.
				expBar.gameObject.SetActive (false);
				
				moneyCostLabel.gameObject.SetActive(false);
				materialText.gameObject.SetActive(false);
				perfectBox.gameObject.SetActive(false);
				autoUseBox.gameObject.SetActive(false);
				moneylabel.gameObject.SetActive(false);
				copperLabel.gameObject.SetActive (false);
				oneBtn.gameObject.SetActive(false);
				oneKeyBtn.gameObject.SetActive(false);
				perfectBtn.gameObject.SetActive (false);
				// Loads the first occupied slot from 1 to 12, but only when
				// PlayerEquipBase.selectIndex is -1; for example, with slots 3 and 5 filled, slot
				// 3 is loaded. Otherwise nothing is loaded here.
				for (int i = 1; i <= 12; i++) {
						
						if (PlayerInfoUtil.equipList.ContainsKey (i)) {	
								if (PlayerEquipBase.selectIndex == -1) {
										setEquipData (PlayerInfoUtil.equipList [i]);
										break;
								}
						}
				}
				
			// The guide check runs after half a second and is cancelled in destroy.
			Invoke("CheckNextNewBie",0.5f);
		}
		void	OnStarClick(GameObject go)
		{
				TipsPanel.getInstance ().ShowWindow (LanUtil.getValue("108152"), "", 450, 250, 22, -330, 120,true);
		}
/// <summary>
/// Set when the gold-confirm popup is shown, so the popup's callback sends autoUse 1 even if the
/// checkbox is off.
/// </summary>
private bool isClickNoMore = false;
	/// <summary>
	/// The perfect button replaces the two normal buttons only when the box is checked and the
	/// current level needs perfect items; in every other case the normal buttons show.
	/// </summary>
	void	OnPerfectBoxChange(bool state)
		{
			if(state && needMaterial2)
			{
				oneBtn.gameObject.SetActive (false);
				oneKeyBtn.gameObject.SetActive(false);
				perfectBtn.gameObject.SetActive (true);
			}else
			{
				oneBtn.gameObject.SetActive (true);
				oneKeyBtn.gameObject.SetActive(true);
				perfectBtn.gameObject.SetActive (false);
			}
		}
		/// <summary>
		/// Runs once the tab list is built; when a guide other than equipintensify is active, it
		/// points at the tab for the current guide function.
		/// </summary>
		void	CheckNewbie()
		{		
				if (NewBieUtil.IsGuiding() && !NewBieUtil.IsGuiding("equipintensify")) {
						NewBieUtil.ShowGuiding (buttonList.GetTab(NewBieUtil.curGuideFun), null, 1, 0.01f);
				}
		}

		/// <summary>
		/// materialId1 holds the id of the last cost item listed by updateMaterial, so the tip
		/// describes that item.
		/// </summary>
		void	OnTipsClick(GameObject go)
		{
			string	outputDes = MoreUtil.getVoById(materialId1).outputDes	;
			TipsPanel.getInstance().ShowWindow(outputDes,"",170,150,22,20,-40,true);
		}
		
		/// <summary>
		/// Copies the reply fields into currData and redraws; the data must be a Hashtable carrying
		/// these keys.
		/// </summary>
		public	void	rGetIntensifyEquipInfo(object data)
		{
			Hashtable hash = data as Hashtable;
			
			currData["process"] = hash["intensifyValue"];
			currData["money"] = hash["costGold"];
			currData["copper"] = hash["costCopper"];
			currData["costItem"] = hash["costItem"];
			currData["costCopperToGold"] = hash["costCopperToGold"];
			currData["allGold"] = hash["allGold"];
			setUI ();
		}
		/// <summary>
		/// Uses the refine_result entry whose equip_part matches the item; parts are 1-based,
		/// because the stat list comes from intensifyProArray[part-1]. The info request at the end
		/// is sent even when no entry matches.
		/// </summary>
		public	void	setEquipData(object body)
		{
				
				
				currEquip = body as EquipVO;
				int part = currEquip.part;
				int len = (JsonUtil.getMiniObject(objData,"refine_result") as List<object>).Count;
				for(int i = 0;i < len;i++)
				{
					if(JsonUtil.getInt(objData,"refine_result."+i+".equip_part") == part)
					{
					
					
						currProText.text = "";
						nextProText.text = "";
						Dictionary<string,object> itemObjData  = JsonUtil.getMiniObject(objData,"refine_result."+i) as Dictionary<string,object>;
						List<string> proList = IntensifyUtil.intensifyProArray[part-1];
						int proLength = proList.Count;
						for(int j = 0;j < proLength;j++)
						{
							string currPro = "";
							string nextAddPro = "";
							// The current value at level L comes from index L-1 and the next value
							// from index L; for example, level 3 reads "<stat>.2.0" now and
							// "<stat>.3.0" next, while level 0 shows 0.
							int value1 =	currEquip.intensifyLevel == 0 ? 0 : JsonUtil.getInt(itemObjData,proList[j]+"."+(currEquip.intensifyLevel-1)+".0");
							int value2 =	currEquip.intensifyLevel == 0 ? 0 : JsonUtil.getInt(itemObjData,proList[j]+"."+(currEquip.intensifyLevel-1)+".1");

							// Format 1 shows the flat first element, format 2 shows the second
							// element as a percentage, and format 3 shows both as "a+b%".
							switch(JsonUtil.getInt(objData,"refine_attr_type"))
							{
								case 1:
									currPro = value1.ToString();
									if(currEquip.intensifyLevel <IntensifyConfig.intensifyMax)
									{
										nextAddPro += LanUtil.StringProfile(new string[] { "[00FF00]", JsonUtil.getInt(itemObjData,proList[j]+"."+(currEquip.intensifyLevel)+".0").ToString(), "[-]" });
									}
									
									break;
								case 2:
									currPro = LanUtil.StringProfile(new string[] { value2.ToString(), "%" });
									if(currEquip.intensifyLevel <IntensifyConfig.intensifyMax)
									{
										nextAddPro += LanUtil.StringProfile(new string[] { "[00FF00]", JsonUtil.getInt(itemObjData,proList[j]+"."+(currEquip.intensifyLevel)+".1").ToString(), "%[-]" });
									}
									break;
								case 3:
									currPro = value1.ToString()+"+" +value2.ToString()+"%";
									if(currEquip.intensifyLevel < IntensifyConfig.intensifyMax)
									{
										nextAddPro += LanUtil.StringProfile(new string[] { JsonUtil.getInt(itemObjData,proList[j]+"."+(currEquip.intensifyLevel)+".0").ToString(), "+", JsonUtil.getInt(itemObjData,proList[j]+"."+(currEquip.intensifyLevel)+".1").ToString(), "%" });
									}
									break;
							}
						
							currProText.text += LanUtil.StringProfile(new string[] { IntensifyUtil.switchProStringToName(proList[j]), "：", currPro, "\n" });
							// At the maximum level the max-level text is appended once for each
							// stat in place of a next value.
							if(currEquip.intensifyLevel <IntensifyConfig.intensifyMax)
							{
								nextProText.text += LanUtil.StringProfile(new string[] { IntensifyUtil.switchProStringToName(proList[j]), "：", nextAddPro, "\n" });
							}else
							{
								nextProText.text += LanUtil.getValue(100577);
							}
							
						}
						currProText.text = currProText.text;
						nextProText.text = nextProText.text ;

						break;
					}
				}

			
				Hashtable hash = new Hashtable();
				hash.Add("id",currEquip.id);
				hash.Add("packType",currEquip.packType);
				hash.Add("index",currEquip.index);
				AppFacade.getInstance().SendNotification("sGetIntensifyEquipInfo",hash);
				
		}
	/// <summary>
	/// If the intensify guide is active but no item is loaded, shows an alert and ends the guide;
	/// otherwise it highlights oneBtn and ends the guide on that step.
	/// </summary>
	void	CheckNextNewBie()
	{
		if(NewBieUtil.IsGuiding( "equipintensify" ))
			{
				if(currEquip == null)
				{
						OperateAlert.getInstance().show(LanUtil.getValue(107655));
						NewBieUtil.GuideOver();
			
				}else
					NewBieUtil.ShowGuiding( oneBtn, NewBieUtil.GuideOver , 1, 0.01f );
			}
			
	}
/// <summary>
/// A reply for a different pack slot only shows an alert. Otherwise the gained value is added to
/// progress, for example 40 + 25 = 65. When isUpgrade is 1, progress resets to 0 and the level
/// rises on the same EquipVO object, so the change is visible wherever that object is referenced.
/// </summary>
public	void	rIntensifyEquip(object data)
		{
			Hashtable hash = data as Hashtable;
			if((int)hash["packType"] != currEquip.packType || (int)hash["index"] != currEquip.index)
			{
				OperateAlert.getInstance().show (LanUtil.getValue (100580));
			}else
			{
		
						currData ["process"] = (int)hash["intensifyValue"] + (int)currData ["process"];
							if ((int)hash["isUpgrade"] == 1) {
									currData ["process"] = 0;
									EquipVO vo = currEquip;
									vo.intensifyLevel = currEquip.intensifyLevel+1;
									setEquipData (vo);
								
									// Old effects are cleared first so new ones do not pile up;
									// the frame timer calls RemoveEffect later, and destroy
									// cancels that call.
									RemoveEffect ();
									moveEffect = UICreate.createEffect (content, UrlManager.ModelPath ("GUI_qiangHua_move", "effects/equipEffect"), 350, -242-53, 0);
									moveEffect.transform.localScale = new Vector3 (1, 0.8f, 1);
									getEffect = UICreate.createEffect (content, UrlManager.ModelPath ("GUI_qiangHuaGet", "effects/equipEffect"), 500, -137, 0);
									chenggongEffect = UICreate.createEffect (content, UrlManager.ModelPath ("GUI_qianghua_chenggongZITI", "effects/equipEffect"), 357, -187-53, 0);
									FrameTimerManager.getInstance ().add (110, 1, RemoveEffect);
							}
							Hashtable ht = new Hashtable();
						ht.Add("id",currEquip.id);
						ht.Add("packType",currEquip.packType);
						ht.Add("index",currEquip.index);
						AppFacade.getInstance().SendNotification("sGetIntensifyEquipInfo",ht);
						
							// Refreshes the equipment panel so it shows the new state.
							equipPanel.RefreshData ();
				
			}
		}
		/// <summary>
		/// The null checks let this run more than once: from destroy, before new effects and from
		/// the timer.
		/// </summary>
		void	RemoveEffect()
		{
				if(getEffect != null)
				{
					GameObject.Destroy (getEffect.gameObject);
					getEffect = null;
				}
				if(moveEffect != null)
				{
					GameObject.Destroy (moveEffect.gameObject);
					moveEffect = null;
				}
				if(chenggongEffect!=null)
				{
					GameObject.Destroy (chenggongEffect.gameObject);
					chenggongEffect = null;
				}
			
		}
		/// <summary>
		/// Clears both previews first. At the maximum level it hides every cost and action widget;
		/// otherwise it shows them, restores the auto-use choice, sets the bar to a 0–100 range
		/// with percent text and refreshes the materials.
		/// </summary>
		void	setUI()
		{
			oneBtn.enable = true;
			currentEquip.Value = null;
			nextEquip.Value = null;
		if (currEquip.intensifyLevel >= IntensifyConfig.intensifyMax) {
			
						expBar.gameObject.SetActive (false);
						moneyCostLabel.gameObject.SetActive (false);
						materialText.gameObject.SetActive(false);
						autoUseBox.gameObject.SetActive(false);
						moneylabel.gameObject.SetActive(false);
						copperLabel.gameObject.SetActive (false);
						
						oneBtn.gameObject.SetActive (false);
						oneKeyBtn.gameObject.SetActive (false);
						nextEquip.gameObject.SetActive (true);
						perfectLabel.gameObject.SetActive (false);
						perfectBtn.gameObject.SetActive (false);
						perfectBox.gameObject.SetActive (false);
						
				} else {
					expBar.gameObject.SetActive (true);
					materialText.gameObject.SetActive (true);
					
						autoUseBox.gameObject.SetActive (true);
						// The gold label is shown only while auto-use is checked; onBoxChange
						// keeps it in step afterwards.
						moneylabel.gameObject.SetActive(autoUseBox.Selected);
						copperLabel.gameObject.SetActive (true);
						
						oneBtn.gameObject.SetActive (true);
						oneKeyBtn.gameObject.SetActive (true);
						nextEquip.gameObject.SetActive (true);
						perfectLabel.gameObject.SetActive (true);
					List<string> proList = IntensifyUtil.intensifyProArray[currEquip.part-1];
					bool isAutoCost = false;
					// A choice saved in tipsDic2 under "intensifyEquip" overrides the checkbox
					// state.
					if(NoMoreTipsWindow.tipsDic2.TryGetValue("intensifyEquip",out isAutoCost))
						{
					autoUseBox.Selected = isAutoCost;
							}
					expBar.setValue ((int)currData ["process"]);
					expBar.setText ((int)currData ["process"] + "%");
					expBar.setMax (100);
					
					updateMaterial();
				};
				currentEquip.Value = currEquip;
				currentEquip.cellType = 12;

		// Builds the next-level preview from the item id and copies wash, jewel, super, luck and
		// bind data over, so it differs from the current item only in level.
		EquipVO	newEquipVo = new EquipVO();
		newEquipVo = newEquipVo.getInstanceEquipVo(newEquipVo,currEquip.id+"");
		// The level is capped at the maximum; for example, with a maximum of 10, an item at level
		// 10 previews as 10 rather than 11.
		newEquipVo.intensifyLevel = currEquip.intensifyLevel+1>IntensifyConfig.intensifyMax?IntensifyConfig.intensifyMax:currEquip.intensifyLevel+1;
		newEquipVo.washInfo = currEquip.washInfo;
		newEquipVo.jewel_list = currEquip.jewel_list;
		newEquipVo.specialJewel = currEquip.specialJewel;
		      
	      newEquipVo.superInfo = currEquip.superInfo;
			newEquipVo.luckValue = currEquip.luckValue;

				nextEquip.cellType = 12;
				newEquipVo.bind =currEquip.bind;
				nextEquip.Value = newEquipVo;
		}
		/// <summary>
		/// Returns when no cost list has arrived yet. Each cost item adds a line to materialText,
		/// and isEnough1 becomes false if any item is short. The perfect-cost list for the current
		/// level decides whether the perfect checkbox is shown.
		/// </summary>
		public	void	updateMaterial()
		{
				if(currData == null)return;
			materialText.text="";
			

				List<Hashtable> consumeItem = currData["costItem"] as List<Hashtable>;
				if(consumeItem == null)return;
				isEnough1 = true;
				int itemlen = consumeItem.Count;
			materialText.text+=LanUtil.getValue(100505);
				for(int i = 0; i < itemlen;i++)
				{
					
					materialId1 = consumeItem[i]["id"].ToString();
					materialText.text += ToolUtil.makeMaterialString(materialId1,(int)consumeItem[i]["count"],materialText,2,true);
					
					if(!ToolUtil.isEnoughMaterial(materialId1,(int)consumeItem[i]["count"])){
						isEnough1 = false;
					}

				}

				isEnough2 = true;
				// Assumes a cost_perfect_item entry exists for every level below the maximum,
				// because Count is read without a null check.
				List<object> perfectConsumeItemList = JsonUtil.getMiniObject(objData,"cost_perfect_item."+currEquip.intensifyLevel ) as List<object>;
			perfectBox.gameObject.SetActive(!(perfectConsumeItemList.Count == 0));
			needMaterial2 = !(perfectConsumeItemList.Count == 0);
			// Re-applies the button layout now that needMaterial2 matches the current level.
			OnPerfectBoxChange(perfectBox.Selected);
						int perfectConsumeItemListLen = perfectConsumeItemList.Count;
	
				for(int i = 0; i < perfectConsumeItemListLen;i++)
				{
					// Each pass reads the item id and count from the first entry, at paths "0.0"
					// and "0.1".
					materialId2 = JsonUtil.getInt(perfectConsumeItemList,"0.0").ToString();
					perfectBox.setText(ToolUtil.makeMaterialString(materialId2,JsonUtil.getInt(perfectConsumeItemList,"0.1"),perfectBox.label,2,true));
					if(!ToolUtil.isEnoughMaterial(materialId2,JsonUtil.getInt(perfectConsumeItemList,"0.1"))){
						isEnough2 = false;
					}
				}
				
				
				// Cost labels are formatted from the money and copper values of the last reply.
				moneylabel.setText(MoneyConfig.makeMoneyString((int)currData["money"],3,true));
			
				copperLabel.setText(MoneyConfig.makeMoneyString((int)currData["copper"],4,true));
					
		}

		/// <summary>
		/// Saves the checkbox state in tipsDic2 under "intensifyEquip"; setUI and the gold popup
		/// read the same key.
		/// </summary>
		void	onBoxChange(bool	state)
		{
			NoMoreTipsWindow.tipsDic2["intensifyEquip"] = autoUseBox.Selected;
			moneylabel.gameObject.SetActive(autoUseBox.Selected);
		}
		/// <summary>
		/// When auto-use is off and materials are short, no request is sent directly. If allGold is
		/// nonzero and no true choice is saved, a popup asks to pay gold and calls
		/// sendIntensifyNoti on confirm; otherwise nothing happens. In every other case the request
		/// is sent at once.
		/// </summary>
		void	onOneBtnClick(GameObject	gameObject)
		{
				int money = (int)currData["allGold"];
				if(!autoUseBox.Selected && !isEnough1)
				{
					if(money != 0)
					{
						bool isTipsCheck = true;
						// A missing key and a saved false both lead to the popup.
						if(!NoMoreTipsWindow.tipsDic2.TryGetValue("intensifyEquip",out isTipsCheck)||!isTipsCheck)
						{
							isClickNoMore = true;
							NoMoreTipsWindow.boxShow = false;
							NoMoreTipsWindow.showPopup("intensifyEquip",string.Format(LanUtil.getValue("100521"),money,MoneyConfig.MONEY_TYPE_ARR[3]),sendIntensifyNoti,null,LanUtil.getValue("100522"),LanUtil.getValue(105494));
						}
					
					}
					
				}
				else
				{
					isClickNoMore = false;
				sendIntensifyNoti();
		}
		}

		/// <summary>
		/// Ignores clicks less than half a second after the last recorded one; the timestamp is
		/// shared through MainWinUtil and uses real time.
		/// </summary>
		void	onOneKeyBtnClick(GameObject gameObject)
		{
			if(Time.realtimeSinceStartup - MainWinUtil.lastClickTime > 0.5f)
			{
				MainWinUtil.lastClickTime = Time.realtimeSinceStartup;
				sendOneKeyIntensifyNoti();
			}
	}
		/// <summary>
		/// Sends a single enhance attempt; autoUse is 1 when the checkbox is on or when the request
		/// comes from the confirmed gold popup.
		/// </summary>
		void	sendIntensifyNoti()
		{
			Hashtable h = new Hashtable();
			h.Add("id",currEquip.id);
			h.Add("packType",currEquip.packType);
			h.Add("index",currEquip.index);
				h.Add("autoUse",System.Convert.ToInt32(autoUseBox.Selected || isClickNoMore));
				h.Add("onekey",0);
				h.Add("usePerfect",0);
				AppFacade.getInstance().SendNotification("sIntensifyEquip",h);
		}
		/// <summary>
		/// Sends the same request with onekey set to 1; autoUse follows only the checkbox.
		/// </summary>
		void	sendOneKeyIntensifyNoti()
		{
			Hashtable h = new Hashtable();
			h.Add("id",currEquip.id);
			h.Add("packType",currEquip.packType);
			h.Add("index",currEquip.index);
			h.Add("autoUse",System.Convert.ToInt32(autoUseBox.Selected));
			h.Add("onekey",1);
			h.Add("usePerfect",0);
			AppFacade.getInstance().SendNotification("sIntensifyEquip",h);
		}
	/// <summary>
	/// Sends a perfect enhance attempt with usePerfect set to 1; this button is visible only when
	/// OnPerfectBoxChange shows it.
	/// </summary>
	void	OnPerfectBtnBtnClick(	GameObject	go)
		{
			Hashtable h = new Hashtable();
			h.Add("id",currEquip.id);
			h.Add("packType",currEquip.packType);
			h.Add("index",currEquip.index);
			h.Add("autoUse",System.Convert.ToInt32(autoUseBox.Selected));
			h.Add("onekey",0);
			h.Add("usePerfect",1);
			AppFacade.getInstance().SendNotification("sIntensifyEquip",h);
		}
}
