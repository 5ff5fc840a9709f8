/*
 * Runs the equipment wash screen: it builds the layout, shows an item's saved ("current")
 * attributes beside freshly rolled ("wash") attributes, and lets the player lock slots, wash, save
 * or open batch washing. OnStart registers the mediator and builds the UI; initUI then posts
 * "sEquipWashInfo" for the first eligible equipped item. The reply hashtables go into
 * setEquipData, rWashEquip and rWashSave, which redraw rows, the luck bar and the buttons. The
 * static EquipWashConfig.lockStatus list is mirrored by lockList, and it is shared with the lock
 * buttons and the batch window's data. A wash goes through onWashClick, checkPurple and
 * checkMaterial to SendWashMsg; a save goes through onSaveClick to sendSaveMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Proto;
using UnityEngine;

using AssemblyCSharp;

public class EquipWashWindow : Window
{
	/// <summary>
	/// Holds the 1-based indices of locked attribute slots. It is sent with wash and save requests,
	/// and its count sets how much lock material updateMaterial charges.
	/// </summary>
	private List<int> lockList = new List<int>();

	private EquipWashMediator mediator;

	private Dictionary<string, object> objData;

	public PlayerEquipPanel equipPanel;

	private UISprite bgSprite;

	private EquipImage currentEquip;

	private UISprite rightArrow;

	private ProgressBar expBar;

	private UILabel materialLabel;

	private CheckBox autoUseBox;

	private UILabel getMaterial;

	private UILabel ruleLabel;

	private GameObject washProObj;

	private List<UILabel> washProList;

	private GameObject currProObj;

	private List<UILabel> currProList;

	private Button washBtn;

	private Button saveBtn;

	private Button volumeWashBtn;

	private MoneyLabel moneylabel;

	private GameObject lockObj;

	private List<CustomInlayButton> lockArr;

	private CustomInlayButton lockbtn;

	private ButtonList buttonList;

	/// <summary>
	/// True once the luck value reaches EquipWashConfig.batchValue; a wash is then sent straight
	/// away as a special wash and batch washing is disabled.
	/// </summary>
	private bool is_special = false;

	/// <summary>
	/// Set by updateMaterial; false when either the main material or the lock material is short.
	/// </summary>
	private bool isEnough = false;

	/// <summary>
	/// Set when a wash goes ahead despite missing materials, so SendWashMsg asks the server to
	/// auto-buy them.
	/// </summary>
	private bool isClickNoMore = false;

	private EquipVO currentVo;

	/// <summary>
	/// The last wash reply; rWashSave reads its luck_num to pass on to the batch window.
	/// </summary>
	private Hashtable currData;

	/// <summary>
	/// Saved attribute rows of the current item; null until a reply fills it.
	/// </summary>
	private ProtoEquipPolishStruct currPro;

	/// <summary>
	/// Rolled but unsaved attribute rows; null means nothing is pending, and then checkPurple
	/// returns false.
	/// </summary>
	private ProtoEquipPolishStruct washPro;

	/// <summary>
	/// Item id of the main wash material, set by updateMaterial and read by the getMaterial tip.
	/// </summary>
	private string materialId1;

	/// <summary>
	/// Lock material id; it is only assigned while at least one slot is locked and keeps its value
	/// afterwards.
	/// </summary>
	private string materialId2;

	/// <summary>
	/// Effect shown while luck is full; it is destroyed before any new one is made, so at most one
	/// exists.
	/// </summary>
	private UIEffect specialEffect;

	/// <summary>
	/// Shortfall count of the material checked last in updateMaterial.
	/// </summary>
	private int itemRest;

	/// <summary>
	/// Gold needed to buy every shortfall, summed over main and lock material.
	/// </summary>
	private int itemCost;

	public EquipWashWindow()
	{
	}

	protected override void OnStart()
	{
		// Registration here pairs with RemoveMediator in destroy.
		this.mediator = new EquipWashMediator(this);
		AppFacade.getInstance().RegisterMediator(this.mediator);
		// These lists must exist before initUI, whose slot loop fills them.
		this.washProList = new List<UILabel>();
		this.currProList = new List<UILabel>();
		this.lockArr = new List<CustomInlayButton>();
		base.eo.depth = -2;
		this.initUI();
	}

	protected void initUI()
	{
		this.setSize(974, 535);
		base.gameObject.name = "equipwash";
		// Without the config this returns before any widget is built, leaving the window empty.
		if (IntensifyConfig.getConfig() == null)
		{
			DebugManager.LogWarning("装备属性配置还没加载!");
			return;
		}
		// Config section "5" holds the wash settings read here and later: color, lucky_value,
		// cost_item, cost_lock and rule.
		this.objData = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "5") as Dictionary<string, object>;
		// These static values are shared with isCanWash, the luck bar and updateMaterial.
		EquipWashConfig.color = JsonUtil.getInt(this.objData, "color");
		EquipWashConfig.batchValue = JsonUtil.getInt(this.objData, "lucky_value");
		this.bgSprite = UICreate.createUISprite(this.imageContain.gameObject, "defaultBaseboard1", 350f, -332f, null, null, 0);
		this.bgSprite.SetDimensions(615, 460);
		this.bgSprite.name = "bgSprite";
		this.bgSprite.depth = 0;
		UISprite uISprite = UICreate.createUISprite(this.imageContain.gameObject, "defaultBaseboard2", 350f, -330f, null, null, 0);
		uISprite.SetDimensions(636, 480);
		uISprite.depth = -1;
		GameObject gameObject = new GameObject();
		this.equipPanel = gameObject.AddComponent<PlayerEquipPanel>();
		this.equipPanel.name = "PlayerequipPanel";
		this.equipPanel.showType = 1;
		PlayerEquipPanel.type = HandleType.Wash;
		this.equipPanel.transform.parent = this.content.transform;
		this.equipPanel.transform.localPosition = new Vector3(680f, -55f, 0f);
		gameObject = new GameObject();
		this.currentEquip = gameObject.AddComponent<EquipImage>();
		gameObject.name = "currentEquip";
		gameObject.transform.parent = this.content.transform;
		this.currentEquip.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		this.currentEquip.setLocation(340f, -105f, 0f);
		this.currentEquip.cellType = 12;
		this.currentEquip.setPackImageDepth(3);
		this.currentEquip.showItemCount = false;
		this.rightArrow = UICreate.createUISprite(this.imageContain.gameObject, "rightArrow", 340f, -260f, null, null, 0);
		this.rightArrow.SetDimensions(85, 60);
		this.rightArrow.name = "rightArrow";
		this.rightArrow.depth = 1;
		this.expBar = UICreate.createProgressBar(this.content);
		this.expBar.hideLeftRight();
		this.expBar.name = "expBar";
		this.expBar.setSize(332, 30);
		this.expBar.setLocation(170f, -335f);
		this.expBar.styleName = "ProgressBarGreen";
		this.expBar.setDepth(2);
		// The luck bar runs from 0 to batchValue; setEquipData and rWashEquip fill it.
		this.expBar.setMax(EquipWashConfig.batchValue);
		this.expBar.setValue(0L);
		this.materialLabel = UICreate.createLabel(this.content, string.Empty, 0, 0, 100, 30, 20);
		this.materialLabel.name = "materialText";
		this.materialLabel.fontSize = 22;
		this.materialLabel.pivot = UIWidget.Pivot.Center;
		this.materialLabel.transform.localPosition = new Vector3(355f, -380f, 0f);
		this.autoUseBox = UICreate.createCheckBox(this.content, "checkbox", 0, 0);
		this.autoUseBox.name = "autoUseBox";
		this.autoUseBox.setLocation(175, -425, 0);
		this.autoUseBox.setText(LanUtil.getValue(100575));
		this.autoUseBox.onStateChange = new UICheckbox.OnStateChange(this.onBoxState);
		this.moneylabel = UICreate.createMoneyLabel(this.content, 3, 410f, -425f, -0.01f);
		this.moneylabel.setLabelColor(Color.white);
		this.moneylabel.setDepth(1);
		this.getMaterial = UICreate.CreateUnderlineLabel(this.content, LanUtil.getValue(100574), 555, -490, new UIEventListener.VoidDelegate(this.OnTipsClick), 100, 30, 20);
		this.getMaterial.name = "getMaterial";
		this.getMaterial.depth = 3;
		this.ruleLabel = UICreate.CreateUnderlineLabel(this.content, LanUtil.getValue(100582), 65, -490, new UIEventListener.VoidDelegate(this.OnTipsClick), 100, 30, 20);
		this.ruleLabel.name = "ruleLabel";
		this.ruleLabel.depth = 3;
		this.washBtn = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
		this.washBtn.setText(LanUtil.getValue("100533"));
		this.washBtn.name = "washBtn";
		this.washBtn.setSize(104, 52);
		this.washBtn.setLocation(220, -475, -10);
		this.washBtn.setDepth(1);
		this.washBtn.onClick = new UIEventListener.VoidDelegate(this.onWashClick);
		// All three action buttons start disabled until setEquipData receives an item.
		this.washBtn.enable = false;
		this.saveBtn = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
		this.saveBtn.setText(LanUtil.getValue("100535"));
		this.saveBtn.name = "saveBtn";
		this.saveBtn.setSize(104, 52);
		this.saveBtn.setLocation(355, -475, -10);
		this.saveBtn.setDepth(1);
		this.saveBtn.onClick = new UIEventListener.VoidDelegate(this.onSaveClick);
		this.saveBtn.enable = false;
		this.volumeWashBtn = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
		this.volumeWashBtn.setText(LanUtil.getValue("100536"));
		this.volumeWashBtn.name = "volumeWashBtn";
		this.volumeWashBtn.setSize(104, 52);
		this.volumeWashBtn.setLocation(485, -475, -10);
		this.volumeWashBtn.setDepth(1);
		this.volumeWashBtn.onClick = new UIEventListener.VoidDelegate(this.onVolumeClick);
		this.volumeWashBtn.enable = false;
		this.lockObj = UICreate.createGameObject(this.content, -10f, 0f, 0f);
		this.lockObj.name = "lockObj";
		this.currProObj = UICreate.createGameObject(this.content, -365f, 0f, 0f);
		this.currProObj.name = "currProObj";
		this.washProObj = UICreate.createGameObject(this.content, 280f, 0f, 0f);
		this.washProObj.name = "washProObj";
		// Builds one lock button, one wash label and one current label for each of totalPro slots.
		// Each pass also appends a false entry to the shared lockStatus, which destroy clears
		// again.
		for (int i = 0; i < EquipWashConfig.totalPro; i++)
		{
			this.lockbtn = UICreate.createCustomInlayButton(this.lockObj, "lockbtn" + (i + 1), "unlock", "lock", string.Empty, 0, 0, null, "commonEquip", true);
			this.lockbtn.onClick = new UIEventListener.VoidDelegate(this.onLockCheck);
			this.lockbtn.onPress = new UIEventListener.BoolDelegate(this.OnLockPress);
			// Rows step down 32 px for locks and 33 px for labels; for i = 2 the lock sits at y =
			// -224 and the labels at y = -226.
			this.lockbtn.setLocation(95f, -160 - i * 32, -10f);
			this.lockbtn.setSize(30, 30);
			this.lockbtn.isChangeState = true;
			this.lockbtn.setEnable(true);
			this.lockbtn.setDepth(1);
			this.lockArr.Add(this.lockbtn);
			EquipWashConfig.lockStatus.Add(false);
			UILabel uILabel = UICreate.createLabel(this.washProObj, string.Empty, 120, -160 - i * 33, 100, 30, 20);
			uILabel.name = "washProText" + (i + 1);
			uILabel.depth = 3;
			this.washProList.Add(uILabel);
			UISprite uISprite2 = UICreate.createUISprite(uILabel.gameObject, "ComboBox_defaultImage", 110f, 0f, null, null, 0);
			uISprite2.SetDimensions(225, 28);
			uISprite2.name = "washProBg" + (i + 1);
			uISprite2.depth = 1;
			uILabel = UICreate.createLabel(this.currProObj, string.Empty, 485, -160 - i * 33, 100, 30, 20);
			uILabel.name = "currProText" + (i + 1);
			uILabel.depth = 3;
			this.currProList.Add(uILabel);
			uISprite2 = UICreate.createUISprite(uILabel.gameObject, "ComboBox_defaultImage", 80f, 0f, null, null, 0);
			uISprite2.SetDimensions(170, 28);
			uISprite2.name = "currProBg" + (i + 1);
			uISprite2.depth = 1;
		}
		gameObject = new GameObject();
		this.buttonList = gameObject.AddComponent<ButtonList>();
		gameObject.name = "ButtonList";
		gameObject.layer = this.content.layer;
		gameObject.transform.parent = this.content.transform;
		this.buttonList.setType(4, "equipwash");
		// Scans equipment parts 1 to 12 in order and requests info only for the first one that can
		// be washed. If none qualifies, no request is sent and currentVo stays null, which
		// checkNewBie reports.
		for (int j = 1; j <= 12; j++)
		{
			if (PlayerInfoUtil.equipList.ContainsKey(j))
			{
				bool flag = EquipWashWindow.isCanWash(PlayerInfoUtil.equipList[j]);
				if (flag)
				{
					Hashtable hashtable = new Hashtable();
					hashtable["is_batch"] = 0;
					hashtable["item"] = PlayerInfoUtil.equipList[j];
					AppFacade.getInstance().SendNotification("sEquipWashInfo", hashtable);
					break;
				}
			}
		}
		// Delayed by 0.5 s; destroy cancels it if the window closes first.
		base.Invoke("checkNewBie", 0.5f);
	}

	public static bool isCanWash(EquipVO vo)
	{
		// An item qualifies when its color is at least the configured threshold; with a threshold
		// of 3, color 3 passes and color 2 does not.
		return vo.color >= EquipWashConfig.color;
	}

	public void setEquipData(object body)
	{
		Hashtable hashtable = body as Hashtable;
		// The equipment part is derived from the id string; if nothing is equipped there,
		// currentVo keeps its previous value.
		int key = ToolUtil.getEquipsPart(hashtable["id"].ToString());
		if (PlayerInfoUtil.equipList.ContainsKey(key))
		{
			this.currentVo = PlayerInfoUtil.equipList[key];
		}
		this.currentEquip.Value = this.currentVo;
		// An id of 0 disables washing; the is_special branch below then sets volumeWashBtn.enable
		// again in both of its cases.
		this.washBtn.enable = (Convert.ToInt32(hashtable["id"]) != 0);
		this.saveBtn.enable = false;
		this.volumeWashBtn.enable = (Convert.ToInt32(hashtable["id"]) != 0);
		this.expBar.setMax(EquipWashConfig.batchValue);
		this.expBar.setValue(Convert.ToInt32(hashtable["luckValue"]));
		this.expBar.setText(string.Concat(new object[]
		{
			Convert.ToInt32(hashtable["luckValue"]),
			"/",
			EquipWashConfig.batchValue
		}));
		// With batchValue 100, a luckValue of 100 or more gives a special wash and 99 gives a
		// normal one.
		this.is_special = (Convert.ToInt32(hashtable["luckValue"]) >= EquipWashConfig.batchValue);
		if (this.specialEffect != null)
		{
			UnityEngine.Object.Destroy(this.specialEffect.gameObject);
			this.specialEffect = null;
		}
		if (this.is_special)
		{
			this.volumeWashBtn.enable = false;
			this.washBtn.setText(LanUtil.getValue(100534));
			this.specialEffect = UICreate.createEffect(this.content, UrlManager.ModelPath("GUI_xiLian", "effects/equipEffect"), 334f, -335f, 0f, null);
		}
		else
		{
			this.volumeWashBtn.enable = true;
			this.washBtn.setText(LanUtil.getValue(100533));
		}
		this.currPro = null;
		this.washPro = null;
		// The number of usable slots is color minus 1; color 4 gives washNum 3, so rows 0 to 2 are
		// shown and the rest hidden.
		EquipWashConfig.washNum = this.currentVo.color - 1;
		for (int i = 0; i < EquipWashConfig.totalPro; i++)
		{
			this.lockArr[i].gameObject.SetActive(i <= EquipWashConfig.washNum - 1);
			this.washProList[i].gameObject.SetActive(i <= EquipWashConfig.washNum - 1);
			this.currProList[i].gameObject.SetActive(i <= EquipWashConfig.washNum - 1);
			this.currProList[i].text = string.Empty;
			this.washProList[i].text = string.Empty;
			this.lockArr[i].Selected = false;
			// A normal refresh (is_batch 0) clears all locks. A batch refresh keeps lockStatus but
			// still resets each button's Selected flag above.
			if (Convert.ToInt32(hashtable["is_batch"]) == 0)
			{
				this.lockList.Clear();
				EquipWashConfig.lockStatus[i] = false;
			}
		}
		List<ProtoEquipPolishStruct> list = hashtable["info"] as List<ProtoEquipPolishStruct>;
		// Only a one-entry info list fills the current rows; entries with zero color or value
		// leave their row blank.
		if (list != null && list.Count == 1)
		{
			this.currPro = list[0];
			for (int j = 0; j < EquipWashConfig.totalPro; j++)
			{
				if (j <= EquipWashConfig.washNum - 1)
				{
					if (j < list[0].equip_polish_info.Count)
					{
						ProtoEquipPolishAttrInfo protoEquipPolishAttrInfo = list[0].equip_polish_info[j];
						if (protoEquipPolishAttrInfo.color != 0 && protoEquipPolishAttrInfo.cur_value != 0)
						{
							this.currProList[j].color = ToolUtil.getPropsColor(protoEquipPolishAttrInfo.color);
							this.currProList[j].text = IntensifyUtil.switchProStringToName(protoEquipPolishAttrInfo.attr_type) + ": +" + protoEquipPolishAttrInfo.cur_value;
						}
					}
				}
			}
		}
		// A batch refresh rebuilds currPro from the item's stored currWashInfo, capped at washNum
		// entries, and replaces any value set just above.
		if (this.currentVo.washInfo != null && Convert.ToInt32(hashtable["is_batch"]) == 1)
		{
			this.currPro = new ProtoEquipPolishStruct();
			for (int k = 0; k < this.currentVo.washInfo.currWashInfo.Count; k++)
			{
				if (k <= EquipWashConfig.washNum - 1)
				{
					ProtoEquipPolishAttrInfo protoEquipPolishAttrInfo2 = new ProtoEquipPolishAttrInfo();
					protoEquipPolishAttrInfo2.color = this.currentVo.washInfo.currWashInfo[k].color;
					protoEquipPolishAttrInfo2.attr_type = this.currentVo.washInfo.currWashInfo[k].attribute_type;
					protoEquipPolishAttrInfo2.cur_value = this.currentVo.washInfo.currWashInfo[k].currPro;
					protoEquipPolishAttrInfo2.lock_index = this.currentVo.washInfo.currWashInfo[k].index;
					protoEquipPolishAttrInfo2.max_value = this.currentVo.washInfo.currWashInfo[k].maxPro;
					this.currPro.equip_polish_info.Add(protoEquipPolishAttrInfo2);
					if (this.currentVo.washInfo.currWashInfo[k].currPro > 0)
					{
						this.currProList[k].color = ToolUtil.getPropsColor(this.currentVo.washInfo.currWashInfo[k].color);
						this.currProList[k].text = IntensifyUtil.switchProStringToName(this.currentVo.washInfo.currWashInfo[k].attribute_type) + ": +" + this.currentVo.washInfo.currWashInfo[k].currPro;
					}
				}
			}
		}
		// When the batch window is open, it gets the item, the raw info list and the luck value.
		if (EquipVolumeWashWindow.instance != null && EquipVolumeWashWindow.getInstance().isShow)
		{
			int num = Convert.ToInt32(hashtable["luckValue"]);
			Hashtable hashtable2 = new Hashtable();
			hashtable2.Add("item", this.currentVo);
			hashtable2.Add("washPro", list);
			hashtable2.Add("luckValue", num);
			EquipVolumeWashWindow.getInstance().setData(hashtable2);
		}
		// For an item never washed, each usable lock button is drawn disabled; otherwise
		// "washlockNoti" is posted once per usable slot.
		for (int l = 0; l < EquipWashConfig.washNum; l++)
		{
			if (!this.currentVo.isWashed())
			{
				this.lockArr[l].showDisableState();
			}
			else
			{
				AppFacade.getInstance().SendNotification("washlockNoti", null);
			}
		}
		// Rebuilds the pending result from singleWashInfo. Only entries with nonzero color and
		// value are drawn and added, and any such entry enables Save.
		this.washPro = new ProtoEquipPolishStruct();
		for (int m = 0; m < this.currentVo.washInfo.singleWashInfo.Count; m++)
		{
			EquipWashGroupVO equipWashGroupVO = this.currentVo.washInfo.singleWashInfo[m];
			ProtoEquipPolishAttrInfo protoEquipPolishAttrInfo3 = new ProtoEquipPolishAttrInfo();
			if (equipWashGroupVO.color != 0 && equipWashGroupVO.currPro != 0)
			{
				this.saveBtn.enable = true;
				protoEquipPolishAttrInfo3.color = equipWashGroupVO.color;
				protoEquipPolishAttrInfo3.attr_type = equipWashGroupVO.attribute_type;
				protoEquipPolishAttrInfo3.cur_value = equipWashGroupVO.currPro;
				protoEquipPolishAttrInfo3.max_value = equipWashGroupVO.maxPro;
				this.washProList[m].color = ToolUtil.getPropsColor(equipWashGroupVO.color);
				this.washProList[m].text = IntensifyUtil.switchProStringToName(equipWashGroupVO.attribute_type) + ": +" + equipWashGroupVO.currPro;
				this.washPro.equip_polish_info.Add(protoEquipPolishAttrInfo3);
			}
		}
		// Material needs depend on the item's color and the lock count, so they are recomputed for
		// the new item.
		this.updateMaterial();
	}

	/// <summary>
	/// During a guide, a missing item shows an alert and ends the guide. Otherwise the step counter
	/// is read, then incremented. Step 0 highlights Wash and comes back here as the callback, so
	/// step 1 then highlights Save and ends the guide. Later steps only advance the counter.
	/// </summary>
	private void checkNewBie()
	{
		if (NewBieUtil.IsGuiding())
		{
			if (this.currentVo == null)
			{
				OperateAlert.getInstance().show(LanUtil.getValue(107655));
				NewBieUtil.GuideOver();
			}
			else
			{
				int curGuideStep = NewBieUtil.curGuideStep;
				NewBieUtil.curGuideStep = curGuideStep + 1;
				switch (curGuideStep)
				{
				case 0:
					NewBieUtil.ShowGuiding(this.washBtn, new VoidCallback(this.checkNewBie), 1, 0.01f);
					break;
				case 1:
					NewBieUtil.ShowGuiding(this.saveBtn, new VoidCallback(NewBieUtil.GuideOver), 1, 0.5f);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Picks the tip by the clicked label's name: the material source text for getMaterial, or the
	/// config's rule text for ruleLabel.
	/// </summary>
	private void OnTipsClick(GameObject go)
	{
		string name;
		if ((name = go.name) == null)
		{
			return;
		}
		if (!(name == "getMaterial"))
		{
			if (name == "ruleLabel")
			{
				string @string = JsonUtil.getString(this.objData, "rule");
				TipsPanel.getInstance().ShowWindow(@string, LanUtil.getValue(107406), 380, 300, 20, 0, 0, true);
			}
		}
		else
		{
			// Uses the ids last set by updateMaterial; the lock material line is added only when
			// materialId2 is non-empty.
			string text = MoreUtil.getVoById(this.materialId1).outputDes;
			if (!string.IsNullOrEmpty(this.materialId2))
			{
				text = text + "\n" + MoreUtil.getVoById(this.materialId2).outputDes;
			}
			TipsPanel.getInstance().ShowWindow(text, string.Empty, 190, 160, 22, 20, -40, true);
		}
	}

	private void checkMaterial()
	{
		// A wash goes straight through only when auto-buy is ticked or materials suffice.
		// Otherwise a confirm popup shows the gold cost, unless the player chose not to see it
		// again. In that case the wash is sent at once, buying what is short.
		if (!this.autoUseBox.Selected && !this.isEnough)
		{
			// onBoxState writes the same "washEquip" key from the auto-buy checkbox; the popup
			// appears when the key is missing or false.
			bool flag = true;
			if (!NoMoreTipsWindow.tipsDic2.TryGetValue("washEquip", out flag) || !flag)
			{
				this.isClickNoMore = true;
				// The popup text shows itemCost as computed by the latest updateMaterial call.
				string popContent = string.Format(LanUtil.getValue("100521"), this.itemCost, MoneyConfig.MONEY_TYPE_ARR[3]);
				NoMoreTipsWindow.boxShow = false;
				NoMoreTipsWindow.showPopup("washEquip", popContent, new NoMoreTipsWindow.OKCallback(this.SendWashMsg), null, LanUtil.getValue("100522"), string.Empty);
			}
			else
			{
				this.isClickNoMore = true;
				this.SendWashMsg();
			}
		}
		else
		{
			this.isClickNoMore = false;
			this.SendWashMsg();
		}
	}

	/// <summary>
	/// Rebuilds the material label, isEnough, itemRest and itemCost from scratch. For example,
	/// needing 5 items while holding 3 gives itemRest 2 and itemCost 2 × that item's goldPrice.
	/// </summary>
	public void updateMaterial()
	{
		if (this.currentVo == null)
		{
			return;
		}
		this.materialLabel.text = string.Empty;
		int num = 0;
		this.itemCost = 0;
		string text = string.Empty;
		UILabel uILabel;
		(uILabel = this.materialLabel).text = uILabel.text + LanUtil.getValue(100661) + "：";
		// The cost entry is keyed by color minus the threshold, so an item at the threshold color
		// reads cost_item.0. Each entry is a list of item id and count.
		List<object> list = JsonUtil.getMiniObject(this.objData, "cost_item." + (this.currentVo.color - EquipWashConfig.color)) as List<object>;
		text = JsonUtil.getInt(list, "0").ToString();
		num = JsonUtil.getInt(list, "1");
		PackInfoVO dragInfoVO = PackListUtil.getInstance().getDragInfoVO(text);
		this.materialId1 = text;
		if (dragInfoVO.counts >= num)
		{
			this.isEnough = true;
			this.itemRest = 0;
		}
		else
		{
			this.isEnough = false;
			this.itemRest = num - dragInfoVO.counts;
		}
		this.itemCost += this.itemRest * MoreUtil.getVoById(text).goldPrice;
		UILabel uILabel2;
		(uILabel2 = this.materialLabel).text = uILabel2.text + ToolUtil.makeMaterialString(text, num, this.materialLabel, 2, true) + "  ";
		// Lock material costs one item per locked slot. itemRest is overwritten here, and a lock
		// shortage also clears isEnough, while itemCost sums both.
		if (this.lockList.Count > 0)
		{
			num = 0;
			text = JsonUtil.getInt(this.objData, "cost_lock").ToString();
			dragInfoVO = PackListUtil.getInstance().getDragInfoVO(text);
			num = this.lockList.Count;
			this.materialId2 = text;
			if (dragInfoVO.counts >= num)
			{
				this.itemRest = 0;
			}
			else
			{
				this.isEnough = false;
				this.itemRest = num - dragInfoVO.counts;
			}
			this.itemCost += this.itemRest * MoreUtil.getVoById(text).goldPrice;
			UILabel uILabel3;
			(uILabel3 = this.materialLabel).text = uILabel3.text + ToolUtil.makeMaterialString(text, num, this.materialLabel, 2, true);
		}
		// Shows the total gold cost; onBoxState shows this label only while auto-buy is ticked.
		this.moneylabel.setText(MoneyConfig.makeMoneyString(this.itemCost, 3, true));
	}

	/// <summary>
	/// Rebuilds lockList and the button visuals from the shared lockStatus, so the list and the
	/// buttons agree again.
	/// </summary>
	public void refreshLock()
	{
		this.lockList = new List<int>();
		for (int i = 0; i < this.lockArr.Count; i++)
		{
			this.lockArr[i].Selected = EquipWashConfig.lockStatus[i];
			if (this.lockArr[i].Selected)
			{
				this.lockList.Add(i + 1);
				this.lockArr[i].showClickState();
			}
			else
			{
				this.lockArr[i].showNormalState();
			}
		}
	}

	private void onLockCheck(GameObject gameObject)
	{
		// The check uses the lock count from before this click. Once washNum − 1 slots are locked,
		// a newly locked button is reverted with an alert, so at least one slot always washes.
		// With washNum 3, a third lock is undone; unlocking at the limit passes silently.
		if (this.lockList.Count >= EquipWashConfig.washNum - 1)
		{
			CustomInlayButton component = gameObject.GetComponent<CustomInlayButton>();
			if (component.Selected)
			{
				OperateAlert.getInstance().show(string.Format(LanUtil.getValue("100540"), EquipWashConfig.washNum - 1));
			}
			component.showNormalState();
			component.Selected = false;
		}
		// The buttons are the source of truth here: lockStatus and lockList are both rebuilt from
		// them, then the cost is recomputed and listeners are notified.
		this.lockList = new List<int>();
		for (int i = 0; i < this.lockArr.Count; i++)
		{
			EquipWashConfig.lockStatus[i] = this.lockArr[i].Selected;
			if (this.lockArr[i].Selected)
			{
				this.lockList.Add(i + 1);
			}
		}
		this.updateMaterial();
		AppFacade.getInstance().SendNotification("washlockNoti", null);
	}

	private void OnLockPress(GameObject go, bool state)
	{
		CustomInlayButton component = go.GetComponent<CustomInlayButton>();
		component.Selected = component.Selected;
	}

	private void onBoxState(bool state)
	{
		// Writes the checkbox state to the key checkMaterial reads, and shows the gold cost only
		// while auto-buy is ticked.
		NoMoreTipsWindow.tipsDic2["washEquip"] = this.autoUseBox.Selected;
		this.moneylabel.gameObject.SetActive(this.autoUseBox.Selected);
	}

	private void SendWashMsg()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("id", int.Parse(this.currentVo.id));
		hashtable.Add("type", this.currentVo.packType);
		hashtable.Add("index", this.currentVo.index);
		hashtable.Add("is_special", Convert.ToInt32(this.is_special));
		hashtable.Add("is_batch", 0);
		// Auto-buy is requested when the box is ticked or the shortage path in checkMaterial was
		// taken.
		hashtable.Add("is_auto_buy", Convert.ToInt32(this.autoUseBox.Selected || this.isClickNoMore));
		hashtable.Add("lockList", this.lockList);
		AppFacade.getInstance().SendNotification("sEquipWash", hashtable);
	}

	private void onWashClick(GameObject gameObject)
	{
		// Clicks within 0.3 s of the last click, timed by the shared MainWinUtil.lastClickTime,
		// are dropped.
		if (Time.realtimeSinceStartup - MainWinUtil.lastClickTime <= 0.3f)
		{
			return;
		}
		MainWinUtil.lastClickTime = Time.realtimeSinceStartup;
		// A special wash skips both the high-color warning and the material check.
		if (this.is_special)
		{
			this.SendWashMsg();
		}
		else if (this.checkPurple())
		{
			// The confirmation warns before a pending high-color roll is overwritten; confirming
			// continues into checkMaterial.
			MyAlert.getInstance().showWindow(LanUtil.getValue("100539"), new MyAlert.ConfirmCallback(this.checkMaterial), LanUtil.getValue(100595), null, 0, false, 24, 400, 250);
		}
		else
		{
			this.checkMaterial();
		}
	}

	internal void rWashEquip(object body)
	{
		// A reply for another item changes nothing here except the material refresh at the end.
		this.currData = (body as Hashtable);
		int num = 0;
		if (this.currentVo.id == this.currData["id"].ToString())
		{
			num = Convert.ToInt32(this.currData["luck_num"]);
			this.expBar.setValue(num);
			this.expBar.setText(num + "/" + EquipWashConfig.batchValue);
			this.is_special = (num >= EquipWashConfig.batchValue);
			if (this.specialEffect != null)
			{
				UnityEngine.Object.Destroy(this.specialEffect.gameObject);
				this.specialEffect = null;
			}
			if (this.is_special)
			{
				this.volumeWashBtn.enable = false;
				this.washBtn.setText(LanUtil.getValue(100534));
				this.specialEffect = UICreate.createEffect(this.content, UrlManager.ModelPath("GUI_xiLian", "effects/equipEffect"), 334f, -335f, 0f, null);
			}
			else
			{
				this.volumeWashBtn.enable = true;
				this.washBtn.setText(LanUtil.getValue(100533));
			}
			// Only a one-entry result updates the pending rows; entries with zero color or value
			// leave their row's old text in place.
			List<ProtoEquipPolishStruct> list = this.currData["washResult"] as List<ProtoEquipPolishStruct>;
			int count = list.Count;
			if (count == 1)
			{
				this.saveBtn.enable = true;
				this.washPro = list[0];
				int count2 = this.washPro.equip_polish_info.Count;
				for (int i = 0; i < count2; i++)
				{
					if (i <= this.washProList.Count - 1)
					{
						ProtoEquipPolishAttrInfo protoEquipPolishAttrInfo = this.washPro.equip_polish_info[i];
						if (protoEquipPolishAttrInfo.color != 0 && protoEquipPolishAttrInfo.cur_value != 0)
						{
							this.washProList[i].color = ToolUtil.getPropsColor(protoEquipPolishAttrInfo.color);
							this.washProList[i].text = IntensifyUtil.switchProStringToName(protoEquipPolishAttrInfo.attr_type) + ": +" + protoEquipPolishAttrInfo.cur_value;
						}
					}
				}
			}
			// The batch window gets the new result with currPro null, meaning the saved rows are
			// unchanged.
			if (EquipVolumeWashWindow.instance != null && EquipVolumeWashWindow.getInstance().isShow)
			{
				Hashtable hashtable = new Hashtable();
				hashtable.Add("item", this.currentVo);
				hashtable.Add("currPro", null);
				hashtable.Add("washPro", list);
				hashtable.Add("luckValue", num);
				EquipVolumeWashWindow.getInstance().setData(hashtable);
			}
		}
		this.updateMaterial();
	}

	/// <summary>
	/// Returns true when a pending roll of color 4 or higher would be lost. With saved rows
	/// present, it flags only entries whose value differs from the saved one; for example, pending
	/// 30 against saved 25 is flagged. Without saved rows, any such color among the first washNum
	/// entries counts. It returns false when washPro is null.
	/// </summary>
	private bool checkPurple()
	{
		bool result = false;
		if (this.washPro != null)
		{
			if (this.currPro != null)
			{
				for (int i = 0; i < this.currPro.equip_polish_info.Count; i++)
				{
					if (i > this.washPro.equip_polish_info.Count - 1)
					{
						continue;
					}
					if (this.washPro.equip_polish_info[i].color >= 4)
					{
						if (this.washPro.equip_polish_info[i].cur_value != this.currPro.equip_polish_info[i].cur_value)
						{
							result = true;
							break;
						}
					}
				}
			}
			else
			{
				for (int j = 0; j < EquipWashConfig.washNum; j++)
				{
					if (j > this.washPro.equip_polish_info.Count - 1)
					{
						continue;
					}
					if (this.washPro.equip_polish_info[j].color >= 4)
					{
						result = true;
						break;
					}
				}
			}
		}
		return result;
	}

	private void onSaveClick(GameObject gameObject)
	{
		if (this.currPro != null)
		{
			// Warns when an unlocked saved slot has color above 3, since saving would replace it;
			// locked slots are skipped. Confirming sends the save, and otherwise it is sent
			// directly.
			for (int i = 0; i < EquipWashConfig.washNum; i++)
			{
				if (i <= this.currPro.equip_polish_info.Count - 1)
				{
					if (i <= EquipWashConfig.lockStatus.Count - 1)
					{
						if (!EquipWashConfig.lockStatus[i])
						{
							if (this.currPro.equip_polish_info[i].color > 3)
							{
								MyAlert.getInstance().showWindow(LanUtil.getValue(100596), new MyAlert.ConfirmCallback(this.sendSaveMsg), string.Empty, null, 0, false, 24, 400, 250);
								return;
							}
						}
					}
				}
			}
		}
		this.sendSaveMsg();
	}

	private void sendSaveMsg()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("id", int.Parse(this.currentVo.id));
		// This request names the position "packIndex", where the wash request uses "index".
		hashtable.Add("packIndex", this.currentVo.index);
		hashtable.Add("type", this.currentVo.packType);
		hashtable.Add("is_batch", 0);
		hashtable.Add("lockList", this.lockList);
		AppFacade.getInstance().SendNotification("sEquipWashSave", hashtable);
	}

	/// <summary>
	/// For the matching item, this clears the pending labels, adopts the returned rows as currPro
	/// and redraws the current rows. It then rewrites the item's currWashInfo, so a later batch
	/// refresh in setEquipData reads the saved values.
	/// </summary>
	internal void rWashSave(object body)
	{
		Hashtable hashtable = body as Hashtable;
		if (this.currentVo.id == hashtable["id"].ToString())
		{
			this.saveBtn.enable = false;
			for (int i = 0; i < this.washProList.Count; i++)
			{
				this.washProList[i].text = string.Empty;
			}
			this.currPro = (hashtable["info"] as ProtoEquipPolishStruct);
			int count = this.currPro.equip_polish_info.Count;
			for (int j = 0; j < count; j++)
			{
				this.currProList[j].color = ToolUtil.getPropsColor(this.currPro.equip_polish_info[j].color);
				this.currProList[j].text = IntensifyUtil.switchProStringToName(this.currPro.equip_polish_info[j].attr_type) + ": +" + this.currPro.equip_polish_info[j].cur_value;
			}
			this.currentVo.washInfo.currWashInfo = new List<EquipWashGroupVO>();
			for (int k = 0; k < count; k++)
			{
				EquipWashGroupVO equipWashGroupVO = new EquipWashGroupVO();
				equipWashGroupVO.attribute_type = this.currPro.equip_polish_info[k].attr_type;
				equipWashGroupVO.color = this.currPro.equip_polish_info[k].color;
				equipWashGroupVO.currPro = this.currPro.equip_polish_info[k].cur_value;
				equipWashGroupVO.maxPro = this.currPro.equip_polish_info[k].max_value;
				this.currentVo.washInfo.currWashInfo.Add(equipWashGroupVO);
			}
			this.equipPanel.RefreshData();
			if (EquipVolumeWashWindow.instance != null && EquipVolumeWashWindow.getInstance().isShow)
			{
				// The luck value comes from the last wash reply, or 0 if nothing was washed since
				// the window opened.
				int num = (this.currData != null) ? Convert.ToInt32(this.currData["luck_num"]) : 0;
				Hashtable hashtable2 = new Hashtable();
				hashtable2.Add("item", this.currentVo);
				hashtable2.Add("currPro", this.currPro);
				hashtable2.Add("washPro", null);
				hashtable2.Add("luckValue", num);
				EquipVolumeWashWindow.getInstance().setData(hashtable2);
			}
			// With no pending roll, checkPurple returns false until the next wash result.
			this.washPro = null;
			AppFacade.getInstance().SendNotification("washlockNoti", null);
		}
	}

	private void onVolumeClick(GameObject gameObject)
	{
		// The batch window opens before the request, so setEquipData finds it shown and forwards
		// data; is_batch 1 also keeps the current locks.
		EquipVolumeWashWindow.getInstance().showWindow();
		Hashtable hashtable = new Hashtable();
		hashtable["is_batch"] = 1;
		hashtable["item"] = this.currentVo;
		AppFacade.getInstance().SendNotification("sEquipWashInfo", hashtable);
	}

	/// <summary>
	/// Frees the lock buttons and clears the shared lockStatus added in initUI. It also unloads the
	/// commonEquip atlas those buttons use, cancels a pending guide call, closes an open batch
	/// window, removes the mediator and destroys any special effect before the base teardown.
	/// </summary>
	public override void destroy()
	{
		if (this.lockArr != null && this.lockArr.Count > 0)
		{
			DestoryUtil.disposeCustomButton(this.lockArr);
		}
		EquipWashConfig.lockStatus.Clear();
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("commonEquip", "uiatlas"));
		base.CancelInvoke("checkNewBie");
		if (EquipVolumeWashWindow.instance != null && EquipVolumeWashWindow.getInstance().isShow)
		{
			EquipVolumeWashWindow.instance.destroy();
		}
		AppFacade.getInstance().RemoveMediator(this.mediator.MediatorName);
		if (this.specialEffect != null)
		{
			UnityEngine.Object.Destroy(this.specialEffect.gameObject);
			this.specialEffect = null;
		}
		base.destroy();
	}
}
