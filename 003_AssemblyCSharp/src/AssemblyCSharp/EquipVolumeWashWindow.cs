/*
 * Drives a batch equipment wash window with eight result rows of up to four attribute columns, a
 * lock button per column, a luck bar, a material line and wash, save and cancel buttons. setData
 * stores the item and luck value, sets EquipWashConfig.washNum from the item color and, if the
 * window is shown, schedules setUI. setUI fills the current and washed attributes, then schedules
 * refreshLock and SetLockEnable. Lock toggles are shared through EquipWashConfig.lockStatus and
 * feed lockList, which updateMaterial prices and which both the wash and save requests carry. Wash
 * and save go out as PureMVC notifications that EquipWashCommand forwards to EquipWashProxy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class EquipVolumeWashWindow : Window
{
	/// <summary>
	/// Section "5" of the intensify config; updateMaterial reads cost_item and cost_lock from it.
	/// </summary>
	Dictionary<string, object> objData;
	public static EquipVolumeWashWindow instance;
	/// <summary>
	/// Row count for the highlight sprites, and the multiplier on every material count in
	/// updateMaterial.
	/// </summary>
	const int pageNum = 8;
	/// <summary>
	/// Hashtable from setData; setUI reads its "washPro" list of batch results.
	/// </summary>
	Hashtable currData;

	// 背景
	UISprite bgSprite;
	Button volumeWashBtn;
	Button saveBtn;
	Button cancelBtn;
	ProgressBar expBar;
	CheckBox autoUseBox;
	MoneyLabel moneylabel;

	// 材料
	UILabel materialText;
	List<UISprite> cellBgList;

	// 锁
	CustomInlayButton lockBtn;
	List<CustomInlayButton> lockArr;
	/// <summary>
	/// 1-based indices of the locked columns, rebuilt by onLockCheck and refreshLock and sent with
	/// both wash and save requests.
	/// </summary>
	List<System.Int32> lockList = new List<System.Int32> ();
	// 当前属性
	List<UILabel> currProArr;
	// 洗出属性
	List<UILabel> washProArr;
	/// <summary>
	/// One list of four labels per result row, indexed [row][column].
	/// </summary>
	List<List<UILabel>> washListArr;
	List<CheckBox> selectArr;

	EquipVO currentVo;

	private UISprite selectProBg;
	private List<UISprite> selectProList;
	/// <summary>
	/// Raised in setUI for each visible lock button; OnCheckClick reshapes the highlight when it
	/// equals 3.
	/// </summary>
	int selectLine_num = 0;
	List<UISprite> proBgLis = null;
	/// <summary>
	/// Set by updateMaterial; false when either the wash item or the lock item is short.
	/// </summary>
	bool isEnough = false;
	/// <summary>
	/// Set when the not-enough-material popup is shown or skipped, so the wash sends is_auto_buy =
	/// 1 even though autoUseBox is unticked.
	/// </summary>
	bool isClickNoMore = false;//点了不再提示但是 材料不足 不会自动购买时，在背包材料不足时自动购买材料 

	int luckValue = 0;
	int itemRest = 0;
	/// <summary>
	/// Gold needed to buy every shortfall, summed in updateMaterial and shown on moneylabel.
	/// </summary>
	int itemCost = 0;
	#region 重载方法

	protected override void OnStart ()
	{
		objData = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "5") as Dictionary<string,object>;
		cellBgList = new List<UISprite> ();
		initUI ();
	}

	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		updateReaderQ (3410);
	}

	public override void destroy ()
	{
		DestoryUtil.disposeCustomButton (lockArr);
		DestoryUtil.disposeUISprite (cellBgList);
		// Pending delayed calls from setUI are cancelled so they do not run against a destroyed
		// window.
		CancelInvoke ("setUI");
		CancelInvoke ("refreshLock");
		CancelInvoke ("SetLockEnable");
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("commonEquip","uiatlas"));
		base.destroy ();

	}

	#endregion 重载方法

	#region 初始UI

	private void initUI ()
	{
		setSize (974, 535);
		bgSprite = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard2", 500f, -327f, null, null);
		bgSprite.SetDimensions (935, 470);
		bgSprite.name = "bgSprite";
		bgSprite.depth = 0;

		selectProList = new List<UISprite> ();
		// One highlight bar per result row, 30 units apart to line up with the checkboxes, hidden
		// until that row is ticked.
		for (int i = 0; i < pageNum; i++) {
			selectProBg = UICreate.createUISprite (content, "cellSelect", 520f, -105 + i * -30, null, null);
			selectProBg.SetDimensions (820, 33);
			selectProBg.name = "selectProBg";
			selectProBg.gameObject.SetActive (false);
			selectProBg.depth = 2;
			selectProList.Add (selectProBg);
		}

		for (int i = 0; i < 4; i++) {
			UISprite dBG = UICreate.createUISprite (imageContain.gameObject, "defaultBaseboard6", 205 + i * 210, -245f, null, null);
			dBG.SetDimensions (190, 288);
			dBG.name = "cellBg_" + i;
			dBG.depth = 1;
			cellBgList.Add (dBG);
		}
		proBgLis = new List<UISprite> ();
		for (int i = 0; i < 4; i++) {
			UISprite proBg = UICreate.createUISprite (imageContain.gameObject, "ComboBox_defaultImage", 220 + i * 210, -125f, null, null);
			proBg.SetDimensions (140, 33);
			proBg.name = "ProBg_" + i;
			proBg.depth = 2;
			proBgLis.Add (proBg);
		}

		//锁
		lockArr = new List<CustomInlayButton> ();
		for (int i = 0; i < 4; i++) {
			// Each lock toggles between its unlock and lock images; onLockCheck enforces the lock
			// limit after the toggle.
			lockBtn = UICreate.createCustomInlayButton (content, "lockbtn" + (i + 1), "unlock", "lock", "", 0, 0, null, "commonEquip");
			lockBtn.setLocation (135 + i * 210, -72f, -10);
			lockBtn.setSize (31, 30);
			lockBtn.isChangeState = true;
			lockBtn.onClick = onLockCheck;
			lockBtn.onPress = OnLockPress;
			lockBtn.setDepth (2);
			lockArr.Add (lockBtn);
		}
		//现属性
		currProArr = new List<UILabel> ();
		for (int i = 0; i < 4; i++) {
			UILabel text = UICreate.createLabel (content, "", 0, 0, 100, 30);
			text.name = "currProText" + (i + 1);
			text.depth = 3;
			text.pivot = UIWidget.Pivot.TopLeft;
			text.transform.localPosition = new Vector3 (155 + i * 210, -65f);
			currProArr.Add (text);
		}

		// 洗的
		selectArr = new List<CheckBox> ();
		washProArr = new List<UILabel> ();
		washListArr = new List<List<UILabel>> ();
		// Row i gets a checkbox and four labels at y = -95 - 30i; all checkboxes share one group
		// name.
		for (int i = 0; i < 8; i++) {	
			var washNum = (i + 1).ToString ();
			CheckBox selectBtn = UICreate.createCheckBox (content, "checkbox", 0, 0);
			selectBtn.setLocation (70, -105 + i * -30);
			selectBtn.name = "selectBox" + washNum;
			selectBtn.onStateChange += OnCheckClick;
			selectBtn.setText ("");
			selectBtn.groupName = "EquipVolumeWashWindow" + "selectBox";
			selectArr.Add (selectBtn);
			// 洗出的
			washProArr = new List<UILabel> ();
			for (int j = 0; j < 4; j++) {
				var text = UICreate.createLabel (content, "", 0, 0, 100, 30);
				text.name = "washProText" + washNum + "-" + (j + 1);
				text.pivot = UIWidget.Pivot.TopLeft;
				text.depth = 2;
				text.transform.localPosition = new Vector3 (155 + j * 210, -95 + i * -30);
				washProArr.Add (text);
			}
			washListArr.Add (washProArr);
		}


		expBar = UICreate.createProgressBar (content);
		expBar.name = "expBar";
		expBar.setSize (640, 30);
		expBar.setLocation (200, -365);
		expBar.styleName = "ProgressBarGreen";
		expBar.setDepth (2);

		materialText = UICreate.createLabel (content, "", 0, 0, 100, 30, 20);
		materialText.name = "materialText";
		materialText.fontSize = 22;
		materialText.pivot = UIWidget.Pivot.Center;
		materialText.transform.localPosition = new Vector3 (500f, -400f);

		autoUseBox = UICreate.createCheckBox (content, "checkbox");
		autoUseBox.name = "autoUseBox";
		autoUseBox.setLocation (60, -490, 0);
		autoUseBox.setText (LanUtil.getValue ("100575"));
		autoUseBox.onStateChange = onBoxState;

		// Hidden until autoUseBox is ticked, see onBoxState.
		moneylabel = UICreate.createMoneyLabel (content, 3, 65f, -455f, -0.01f);
		moneylabel.setDepth (1);
		moneylabel.gameObject.SetActive (false);


		volumeWashBtn = UICreate.createButton (content, "button", 0, 0, 125, 60, 24);
		volumeWashBtn.setText (LanUtil.getValue ("100536"));
		volumeWashBtn.name = "volumeWashBtn";
		volumeWashBtn.setSize (125, 60);
		volumeWashBtn.setLocation (325, -450, -10);
		volumeWashBtn.onClick = onVolumeClick;	

		saveBtn = UICreate.createButton (content, "button", 0, 0, 125, 60, 24);
		saveBtn.setText (LanUtil.getValue ("100535"));
		saveBtn.name = "saveBtn";
		saveBtn.setSize (125, 60);
		saveBtn.setLocation (500, -450, -10);
		saveBtn.onClick = onSaveClick;	

		cancelBtn = UICreate.createButton (content, "button", 0, 0, 125, 60, 24);
		cancelBtn.setText (LanUtil.getValue ("100541"));
		cancelBtn.name = "washBtn";
		cancelBtn.setSize (125, 60);
		cancelBtn.setLocation (675, -450, -10);
		cancelBtn.onClick = onCancelBtnClick;
	}

	/// <summary>
	/// Shows the highlight of each ticked row; when selectLine_num is 3 the bar is moved to x 415
	/// and narrowed from 820 to 620.
	/// </summary>
	void OnCheckClick (bool state){
		for (int i = 0; i < 8; i++) {
			if (selectLine_num == 3) {
				selectProList [i].transform.localPosition = new Vector3 (415f, selectProList [i].transform.localPosition.y);
				selectProList [i].SetDimensions (620, 33);
			}
			selectProList [i].gameObject.SetActive (selectArr [i].Selected);
		}
	}

	private void onLockCheck (GameObject gameObject)
	{
		// At most washNum - 1 columns may be locked, e.g. washNum 4 allows 3 locks. lockList still
		// holds the count from before this click, so at the limit the clicked button is forced
		// back to unlocked, with the limit message only if the click had locked it.
		if (lockList.Count >= EquipWashConfig.washNum - 1) {
			CustomInlayButton tmpButton = gameObject.GetComponent<CustomInlayButton> ();
			if (tmpButton.Selected)
				OperateAlert.getInstance ().show (string.Format (LanUtil.getValue ("100540"), EquipWashConfig.washNum - 1));
			tmpButton.showNormalState ();
			tmpButton.Selected = false;
		}

		// lockList is rebuilt from every button and mirrored into EquipWashConfig.lockStatus,
		// which must already hold an entry per lock button; the material line is then repriced.
		lockList = new List<int> ();
		for (int i = 0; i < lockArr.Count; i++) {
			EquipWashConfig.lockStatus [i] = lockArr [i].Selected;
			if (lockArr [i].Selected) {
				lockList.Add (i + 1);
				cellBgList [i].spriteName = "itemSelect";
			} else {
				cellBgList [i].spriteName = "defaultBaseboard6";
			}
		}
		updateMaterial ();
		AppFacade.getInstance ().SendNotification ("washlockNoti");
	}
	private void OnLockPress (GameObject gameObject, bool state)
	{ 
		CustomInlayButton tmpButton = gameObject.GetComponent<CustomInlayButton> ();
		tmpButton.Selected = tmpButton.Selected; 
	}

	private void onBoxState (bool state)
	{
		// The box and the no-more-tips popup share the "volumeWashEquip" key; setUI and
		// sendWashNoti read it back into the box.
		NoMoreTipsWindow.tipsDic2 ["volumeWashEquip"] = autoUseBox.Selected;
		if (autoUseBox.Selected) {
			moneylabel.gameObject.SetActive (true);
		} else {
			moneylabel.gameObject.SetActive (false);
		}
	}

	public void showWindow ()
	{
		this.show ();
	}

	public void setData (Hashtable data)
	{
		currData = data;
		currentVo = data ["item"] as EquipVO;
		luckValue = (int)data ["luckValue"];

		// Washable columns are one fewer than the item color, e.g. color 5 gives 4 columns.
		EquipWashConfig.washNum = currentVo.color - 1;
		
		// setUI is delayed 0.1 s and is only scheduled while the window is shown.
		if (this.isShow) {
			Invoke ("setUI", 0.1f);
		}
	}

	private void setUI ()
	{
		// Columns at or beyond washNum are hidden along with their lock, labels and backgrounds.
		for (int i = 0; i < lockArr.Count; i++) {
			lockArr [i].gameObject.SetActive (i < EquipWashConfig.washNum);
			currProArr [i].gameObject.SetActive (i < EquipWashConfig.washNum);
			washProArr [i].gameObject.SetActive (i < EquipWashConfig.washNum);
			cellBgList [i].gameObject.SetActive (i < EquipWashConfig.washNum);
			proBgLis [i].gameObject.SetActive (i < EquipWashConfig.washNum);
			if (lockArr [i].gameObject.activeSelf)
				selectLine_num++;
		}

		int count;
		for (int i = 0; i < currProArr.Count; i++) {
			currProArr [i].text = "";
		}
		// Current attributes fill only the visible columns, and a value of 0 or less leaves the
		// label empty.
		if (currentVo.washInfo != null) {
			count = currentVo.washInfo.currWashInfo.Count;
			for (int i = 0; i < count; i++) {
				if (i > EquipWashConfig.washNum - 1) {
					continue;
				}
				currProArr [i].text = "";
				if (currentVo.washInfo.currWashInfo [i].currPro > 0) {
					currProArr [i].color = ToolUtil.getPropsColor (currentVo.washInfo.currWashInfo [i].color);
					currProArr [i].text = IntensifyUtil.switchProStringToName ( currentVo.washInfo.currWashInfo [i].attribute_type) + ": +" + currentVo.washInfo.currWashInfo [i].currPro;
				}
			}
		}

		resetSelected ();
		

		// 清除 
		for (int i = 0; i < washListArr.Count; i++) {
			List<UILabel> list = washListArr [i];
			for (int j = 0; j < list.Count; j++) {
				list [j].text = "";
			}
		}
		// 刷洗出来的信息
		List<Proto.ProtoEquipPolishStruct> washList = currData ["washPro"] as List<Proto.ProtoEquipPolishStruct>;
		// Each "washPro" entry is one batch result row and row i writes washListArr[i], so the
		// list must not exceed the eight rows.
		if (washList != null) {
			for (int i = 0; i < washList.Count; i++) {
				Proto.ProtoEquipPolishStruct vo = washList [i];
				for (int j = 0; j < vo.equip_polish_info.Count; j++) {
					if(j > EquipWashConfig.washNum-1)
						continue;
					washListArr [i] [j].color = ToolUtil.getPropsColor (vo.equip_polish_info [j].color);
					washListArr [i] [j].text = IntensifyUtil.switchProStringToName (vo.equip_polish_info [j].attr_type) + ": +" + vo.equip_polish_info [j].cur_value;
				}
			}
		}
		// refreshLock restores lock states first; SetLockEnable runs 0.05 s later so its disabled
		// look is not overwritten.
		Invoke ("refreshLock", 0.2f);
		Invoke ("SetLockEnable", 0.25f);

		
		// 自动操作
		bool status = true;
		// When the key is missing, TryGetValue leaves status false, so the box is unticked; when
		// the key exists the box is left as it is.
		if (!NoMoreTipsWindow.tipsDic2.TryGetValue ("volumeWashEquip", out status)) {
			autoUseBox.Selected = status;
		}

		// The bar runs from 0 to batchValue; once luck reaches it, batch washing is disabled and a
		// message is shown.
		expBar.setMax (EquipWashConfig.batchValue);
		expBar.setValue (luckValue);
		expBar.setText(luckValue + "/" + EquipWashConfig.batchValue);
		expBar.gameObject.SetActive (true);
		
		if (luckValue >= EquipWashConfig.batchValue) {
			OperateAlert.getInstance ().show (LanUtil.getValue ("100538"));
			volumeWashBtn.enable = false;
		} else {
			volumeWashBtn.enable = true;
		}
		// 材料更新
		updateMaterial ();
	}
	/// <summary>
	/// 不能洗得不显示锁
	/// </summary>
	private void SetLockEnable ()
	{
		// If the item has never been washed, every visible lock is shown disabled.
		for(int i=0;i<EquipWashConfig.washNum;i++)
		{
			if(!currentVo.isWashed())
				lockArr[i].showDisableState();
		}
	}


	/// <summary>
	/// Rebuilds the material line and prices any shortfall. The wash item and its per-wash count
	/// come from cost_item at index item color minus EquipWashConfig.color, and the count is
	/// multiplied by 8 for the batch. For example, 3 per wash needs 24; with 10 in the bag,
	/// itemRest is 14 and itemCost grows by 14 × that item's goldPrice. Returns early when no item
	/// is set.
	/// </summary>
	public void updateMaterial ()
	{
		if (currentVo == null)
			return;

		materialText.text = "";
		int count = 0;
		itemCost = 0;
		string item = "";

		materialText.text += LanUtil.getValue (100661) + "：";//洗练材料  

		List<object> list = JsonUtil.getMiniObject (objData, "cost_item." + (currentVo.color - EquipWashConfig.color)) as List<object>;
		item = JsonUtil.getInt (list, "0").ToString ();
		count = JsonUtil.getInt (list, "1") * pageNum;
		PackInfoVO vo = PackListUtil.getInstance ().getDragInfoVO (item);
		if (vo.counts >= count) {
			isEnough = true;
			itemRest = 0;
		} else {
			isEnough = false;
			itemRest = count - vo.counts;
		}
		itemCost += itemRest * MoreUtil.getVoById (item).goldPrice;
		materialText.text += ToolUtil.makeMaterialString (item, count, materialText, 2, true) + "  ";

		// Locks cost lockList.Count × 8 lock items. itemRest is overwritten here, and a lock
		// shortage also clears isEnough.
		if (lockList.Count > 0) {
			count = 0;
			item = JsonUtil.getInt (objData, "cost_lock").ToString ();
			PackInfoVO lockVO = PackListUtil.getInstance ().getDragInfoVO (item);
			count += lockList.Count * pageNum;
			if (lockVO.counts >= count) {
				itemRest = 0;
			} else {
				isEnough = false;
				itemRest = count - lockVO.counts;
			}
			itemCost += itemRest * MoreUtil.getVoById (item).goldPrice;
			materialText.text += ToolUtil.makeMaterialString (item, count, materialText, 2, true);
		}
		moneylabel.setText (MoneyConfig.makeMoneyString (itemCost, 3, true));
	}

	private void checkMaterial ()
	{
		// Sends at once when auto-buy is ticked or materials suffice; otherwise isClickNoMore is
		// set so the request still asks to auto-buy.
		if (!autoUseBox.Selected && !isEnough) {
			bool status = true;
			// The popup is shown only if the "no more tips" key is missing or false. Otherwise
			// the wash is sent at once, buying what is short.
			if (!NoMoreTipsWindow.tipsDic2.TryGetValue ("volumeWashEquip", out status) || status == false) {
				isClickNoMore = true;
				NoMoreTipsWindow.boxShow = true;
				string content = string.Format (LanUtil.getValue ("100521"), itemCost, MoneyConfig.MONEY_TYPE_ARR[3]);
				// Here the wash is sent only through the popup's callback.
				NoMoreTipsWindow.showPopup ("volumeWashEquip", content, sendWashNoti, null, LanUtil.getValue("100522"));
			} else {
				isClickNoMore = true;
				sendWashNoti ();
			}
		} else {
			isClickNoMore = false;
			sendWashNoti ();
		}

	}

	/// <summary>
	/// Restores every lock button from EquipWashConfig.lockStatus, which keeps locks across setData
	/// calls, then rebuilds lockList and reprices materials.
	/// </summary>
	public void refreshLock ()
	{
		lockList = new List<int> ();
		for (int i = 0; i < lockArr.Count; i++) {
			lockArr [i].Selected = EquipWashConfig.lockStatus [i];
			if (lockArr [i].Selected) {
				lockList.Add (i + 1);
				lockArr [i].showClickState ();
				cellBgList [i].spriteName = "itemSelect";
			} else {
				lockArr [i].showNormalState ();
				cellBgList [i].spriteName = "defaultBaseboard6";
			}
		}
		updateMaterial ();
	}

	public void resetSelected ()
	{
		for (int i = 0; i < selectArr.Count; i++) {
			selectArr [i].Selected = false;
		}
	}

	private void onVolumeClick (GameObject gameObject)
	{
		checkMaterial ();
	}

	private void onSaveClick (GameObject gameObject)
	{
		if (currentVo.washInfo != null) {
			for (int i = 0; i < EquipWashConfig.washNum; i++) {
				if (i > EquipWashConfig.lockStatus.Count - 1 || i > currentVo.washInfo.currWashInfo.Count - 1) {
					continue;
				}
				// Asks for confirmation before saving when any unlocked current attribute has a
				// color above 3; indices past either lockStatus or currWashInfo are skipped.
				if (!EquipWashConfig.lockStatus [i] && currentVo.washInfo.currWashInfo [i].color > 3) {
					MyAlert.getInstance ().showWindow (LanUtil.getValue (100596),
					                                  sendSaveMsg, "");
					return;
				}
			}
		}
		sendSaveMsg ();
	}

	private void sendSaveMsg ()
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("id", int.Parse (currentVo.id));
		ht.Add ("packIndex", currentVo.index);
		ht.Add ("type", currentVo.packType);
		ht.Add ("is_batch", 1);
		ht.Add ("lockList", lockList);
		// Only the first ticked row is sent, as a 0-based index next to the 1-based lockList; with
		// no row ticked, a message is shown instead.
		bool check = false;
		for (int i = 0; i < selectArr.Count; i++) {
			if (selectArr [i].Selected) {
				ht.Add ("index", i);
				check = true;
				break;
			}
		}
		if (check)
			AppFacade.getInstance ().SendNotification ("sEquipWashSave", ht);
		else
			OperateAlert.getInstance ().show (LanUtil.getValue ("100542"));
		
	}

	private void onCancelBtnClick (GameObject gameObject)
	{
		destroy ();
	}

	private void sendWashNoti ()
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("id", int.Parse (currentVo.id));
		ht.Add ("type", currentVo.packType);
		ht.Add ("index", currentVo.index);
		ht.Add ("is_special", 0);
		ht.Add ("is_batch", 1);
		// Auto-buy is requested when the box is ticked or checkMaterial set isClickNoMore.
		ht.Add ("is_auto_buy", Convert.ToInt32((autoUseBox.Selected||isClickNoMore)));
		ht.Add ("lockList", lockList);
		AppFacade.getInstance ().SendNotification ("sEquipWash", ht);

		bool status = true;
		// After sending, the box is set from the shared key so it reflects any change made to that
		// key since it was last read.
		if (NoMoreTipsWindow.tipsDic2.TryGetValue ("volumeWashEquip", out status)) {
			autoUseBox.Selected = status;
		}
	}

	#endregion

	public static EquipVolumeWashWindow getInstance ()
	{
		// Lazily creates the window on a new GameObject the first time it is asked for.
		if (instance == null) {
			GameObject gameObject = new GameObject ();
			instance = gameObject.AddComponent<EquipVolumeWashWindow> ();
			gameObject.name = "EquipVolumeWashWindow";
		}
		return instance;
	}
}

namespace AssemblyCSharp
{
	using PureMVC.Interfaces;
	using PureMVC.Patterns;

	/// <summary>
	/// Routes the three wash notifications to the matching EquipWashProxy calls and ignores other
	/// names; the proxy is looked up once, when the command is built.
	/// </summary>
	public class EquipWashCommand : SimpleCommand
	{
		private EquipWashProxy proxy;
		public EquipWashCommand ()
		{
			proxy = Facade.RetrieveProxy (EquipWashProxy.NAME) as EquipWashProxy;
		}

		override
		public void Execute (INotification notification)
		{
			var data = notification.Body;

			string notificationName = notification.Name;
			switch (notificationName) { 
				case "sEquipWash" :
					proxy.sWashEquip (data);
					break;
				case "sEquipWashSave":
					proxy.sEquipWashSave (data);
					break;
				case "sEquipWashInfo" :
					proxy.sEquipWashInfo(data);
					break;

			}
		}
	}
}
