/*
 * Builds the shop window and its purchase dialog on top of the game's Window base. MallWindow lays
 * out money labels, a recharge button and a paged item list, and registers a MallMediator on
 * start. It asks for shop data with an "sGetMallInfo" notification keyed by the static
 * selectIndex; setData then fills the list and starts the activity countdown kept in MallConfig.
 * MallBuyWindow is a lazily created single dialog that takes a ToolVO, clamps the quantity to the
 * item's remaining stock, checks the total against the player's balance, and after confirmation
 * sends one of three buy notifications before closing. setClickMallItem and setBuyInfo store the
 * clicked cell and the last purchase so that refreshLeftNum can subtract the bought amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using AssemblyCSharp;


/**
 * 商城窗口
 * 
 * */
public class MallWindow:Window
{
	/**当前显示类型**/
	public static string selectIndex = MallConfig.LIMIT;
	/// <summary>
	/// Created and registered in OnStart, and removed from the facade by name at the end of
	/// destroy.
	/// </summary>
	private MallMediator mediator;
	/// <summary>Depth the window asks for in OnStart; nothing reads it back.</summary>
	private int depth;
	private DragList dragList;

	private UISprite moneyBg1;
	private UISprite moneyBg2;
	
	private UISlicedSprite glodIcon;
	private UISlicedSprite bindGoldIcon;


	/**标题描述文本**/
	private UILabel mallDescText;
	
	private UILabel goldText;
	private UILabel bindGoldText;

	private Button chargeBtn;
	private ButtonList buttonList;
	private UIAtlasSimpleBg moneyDescBg;
	private UISprite bg;
	
	/// <summary>
	/// Cell whose stock refreshLeftNum updates; it is cleared after one update so a repeated result
	/// cannot subtract twice.
	/// </summary>
	private MallItemCell clickMallItem;
	
	/// <summary>
	/// Last payload given to setData, holding "activity_active", "activity_time" and "mall_list";
	/// while it is null, OnStart requests data and setMallType does nothing.
	/// </summary>
	private Hashtable mallData = null;

	/// <summary>
	/// Hashtable whose "item_id" and "item_amount" refreshLeftNum unboxes, so it must be set before
	/// a limited item is refreshed.
	/// </summary>
	private Hashtable buyInfo;

	public MallWindow ()
	{
	}

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart ()
	{
		depth = -2;
		// initUI runs before the mediator is registered, so notifications forwarded by the
		// mediator find the widgets already built.
		initUI ();
		mediator = new MallMediator (this);
		PureMVC.Patterns.Facade facade = AppFacade.getInstance ();

		facade.RegisterMediator (mediator);
		
		// The request carries the numeric shop id that MallConfig.typeArr maps from the current
		// tab key.
		if (mallData == null) {
			facade.SendNotification ("sGetMallInfo", MallConfig.typeArr [selectIndex]);
		}
	}

	/** 销毁 */
	public override void destroy ()
	{	
		// bg is dropped even for a window that was never shown; the rest of the cleanup, including
		// resetting the tab to MallConfig.LIMIT, runs only for a shown window.
		if (bg != null)
			bg = null;
		if (!isShow)
			return;
		selectIndex = MallConfig.LIMIT;
		if (dragList != null) {
			dragList.dispose ();
			dragList = null;
		}
		if (moneyDescBg != null) {
			moneyDescBg.Clean ();
		}
		
		// Releases the mall UI atlas path; MallBuyWindow.destroy releases the same path.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("mall","uiatlas"));
		base.destroy ();
		AppFacade.getInstance ().RemoveMediator (mediator.MediatorName);
	}

	/** 初始化UI */
	protected void initUI ()
	{
		setSize (974, 535);
		
		name = "Mall";
		
		// Depth -1 keeps the baseboard under the icons and labels, which use depths 1 and 2.
		bg = UICreate.createUISprite (imageContain, "defaultBaseboard2", 500, -330 );
		bg.SetDimensions(950, 490);
		bg.depth = -1;
		
		// Icon codes match MallBuyWindow.setTotalPrice: 3 reads gold and 2 reads bind gold, which
		// is the balance each neighbouring label shows.
		glodIcon = UICreate.createMoneyIcon (content, 3, 55, -495);
		glodIcon.depth = 2;
		glodIcon.name="glodIcon";
		bindGoldIcon = UICreate.createMoneyIcon (content, 2, 240, -495);
		bindGoldIcon.depth = 2;
		bindGoldIcon.name="bindGoldIcon";
		
		goldText=UICreate.createLabel (content, "", 75, -495, 100, 30);
		goldText.name="goldText";
		goldText.pivot = UIWidget.Pivot.Left;
		bindGoldText=UICreate.createLabel (content, "", 260, -495, 100, 30);
		bindGoldText.name="bindGoldText";
		bindGoldText.pivot = UIWidget.Pivot.Left;
		
		
		chargeBtn = UICreate.createButton (content, "chargeBtn", 897, -495, 104, 50);
		chargeBtn.setText (LanUtil.getValue("100905"));
		chargeBtn.onClick = onChargeClick;
		
		// The null checks stop these children from being created twice if initUI runs again on the
		// same window.
		if (moneyBg1 == null) {
			moneyBg1 = UICreate.createUISprite (gameObject, "ComboBox_defaultImage", 115, -545);
			moneyBg1.SetDimensions(160, 30);
			moneyBg1.name="moneyBg1";
			moneyBg1.depth = 1;
		}
		if (moneyBg2 == null) {
			moneyBg2 = UICreate.createUISprite (gameObject, "ComboBox_defaultImage", 300, -545);
			moneyBg2.SetDimensions(160, 30);
			moneyBg2.name="moneyBg2";
			moneyBg2.depth = 1;
		}
		
		if (mallDescText == null) {
			mallDescText = UICreate.createBlackLabel (gameObject, "", 50, -465, 100, 30);
			mallDescText.text = LanUtil.getValue("100924");
			mallDescText.gameObject.SetActive (false);
		}
		// The list starts empty; setData later supplies the item list for the selected tab.
		dragList = new DragList (content, new Vector4 (195, -235, 942, 420), DragList.Horizontal, "dragList");
		dragList.setCell<MallItemCell> (140, 465, 2, 1, -35, -95);
		dragList.setLocation (305, -20, -1);
		dragList.isHorizontalPage = false;
		dragList.depth =getParentDepth()+1;
		dragList.refresh ();
		// On first open mallData is still null, so this only records the tab and OnStart's request
		// supplies the data.
		setMallType (selectIndex);
		setMoney ();
	}

	/**
	 * 充值按钮点击时触发
	 * 
	 * @param gameObject GameObject
	 * 
	 * */
	private void onChargeClick (GameObject gameObject)
	{
		AudioUtil.playClickBtnSound();
		// PayWindow opens through "menuOpen" only while MainWinUtil.isOpenCharge is set; otherwise
		// a localized alert is shown.
		if(MainWinUtil.isOpenCharge){
		
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow", 0, 0, null));
		}
		else {
			OperateAlert.getInstance().show(LanUtil.getValue("105709"));
		}
	}

	/**
	 * 设置商店数据
	 * 
	 * @param type 类型
	 * 
	 * */
	public void setMallType (string type)
	{
		// The tab key is stored first so setData reads this tab's list. With cached data, a tab
		// whose list is present is redrawn locally, and a missing list triggers a server request
		// for that shop id.
		selectIndex = type;

		if (mallData != null) {
			Hashtable mallDataHashtable = mallData ["mall_list"] as Hashtable;
			List<object> mallDataList = mallDataHashtable [MallConfig.typeArr [selectIndex]] as List<object>;
			if (mallDataList != null) {
				setData (mallData);
			} else {
				AppFacade.getInstance ().SendNotification ("sGetMallInfo", MallConfig.typeArr [selectIndex]);
			}
		}
	}

	private void delaySet ()
	{
		// Builds a sample payload in the shape setData expects: shop types 1 to 6, each with ten
		// items whose ids run from 100011001 to 100011010, priced 20 against a base of 40 in money
		// type 3.
		Hashtable data = new Hashtable ();
		data.Add ("activity_active", 1);
		data.Add ("activity_time", 340);
		Hashtable hs = new Hashtable ();
		for (int i=1; i<=6; i++) {
			List<object> listValue = new List<object> ();
			for (int j=0; j<10; j++) {
				MallItemVO valueitem1 = new MallItemVO ();
				
				valueitem1.shop_type = i;
				valueitem1.index = j;
				valueitem1.id = 100011001 + j;
				for (int k=0; k<2; k++) {
					valueitem1.typeList.Add (1001 + k);
				}
				valueitem1.money_type = 3;
				valueitem1.base_price = 40;
				valueitem1.curr_price = 20;
				valueitem1.vip_price = 0;
				valueitem1.limit_type = 1;
				valueitem1.person_limit_num = 2;
				valueitem1.server_limit_num = 3;
				listValue.Add (valueitem1);
			}
			
			hs.Add (i, listValue);
		}
		data.Add ("mall_list", hs);
		
		setData (data);
	}

	/**
	 * 设置商店数据
	 * 
	 * @param obj Hashtable
	 * 
	 * */
	public void setData (object obj)
	{
		// The tab buttons are created on the first data arrival, parented to content and set to
		// the current tab.
		if (buttonList == null) {
			GameObject container = new GameObject ();
			buttonList = container.AddComponent<ButtonList> ();
			container.layer = content.layer;
			container.transform.parent = content.transform;
			buttonList.gameObject.transform.localPosition = new Vector3 (-127f, -7f, 0f);
			buttonList.setType (9, selectIndex);

		}
		// Clearing first means a payload without this tab's list leaves the list empty instead of
		// showing the previous tab.
		dragList.setListData (new List<object> ());
		mallData = obj as Hashtable;
		// Unboxing casts assume the payload stores ints; any other boxed type throws
		// InvalidCastException.
		MallConfig.isActivity = ((int)mallData ["activity_active"] == 1) ? true : false;
		MallConfig.activity_time = (int)mallData ["activity_time"];
		// Each call with a positive time replaces the running countdown invoke.
		setCountDown (MallConfig.activity_time);
		// "mall_list" is keyed by the numeric shop id from MallConfig.typeArr, not by the tab key
		// itself.
		Hashtable mallDataHashtable = mallData ["mall_list"] as Hashtable;
		List<object> mallDataList = mallDataHashtable [MallConfig.typeArr [selectIndex]] as List<object>;
		if (mallDataList != null && mallDataList.Count >= 0)
			dragList.setListData (mallDataList);
	}

	/**
	 * 设置钱
	 * 
	 * */
	public void setMoney ()
	{
		goldText.text = PlayerData.getInstance ().data.moneyData.gold.ToString ();
		bindGoldText.text = PlayerData.getInstance ().data.moneyData.bind_gold.ToString ();
	}

	/**
	 * 设置倒计时
	 * 
	 * @param time Int
	 * 
	 * */
	public void setCountDown (int time)
	{
		// A zero or negative time leaves both the label and any running countdown untouched. For
		// example, 340 formats 340 at once, then countdown fires after one second and every second
		// after that.
		if(time>0)
			setText (TimeTransform.getInstance ().transSeconds6 (time));

		if (time > 0) {
			CancelInvoke ("countdown");
			InvokeRepeating ("countdown", 1.0f, 1.0f);
		}
	}

	/**
	 * 结束商城活动
	 * 
	 * */
	private void countdown ()
	{
		// Ticks the shared MallConfig.activity_time down once a second and refreshes the label on
		// every tick. For example, starting from 2 the ticks show 1, then 0, then 0 again while
		// the repeat is cancelled.
		if (MallConfig.activity_time <= 0) {
			stopCountDown ();
		} else {
			MallConfig.activity_time--;
		}
		setText (TimeTransform.getInstance ().transSeconds6 (MallConfig.activity_time));
	}

	/**
	 * 停止计时
	 * 
	 * */
	private void stopCountDown ()
	{
		// CancelInvoke with no name cancels every pending Invoke on this MonoBehaviour, not only
		// the countdown.
		CancelInvoke ();
	}

	/**
	 * 设置文本
	 * 
	 * @param str 传入的倒计
	 * 
	 * */
	public void setText (string str)
	{
	}
	public void setClickMallItem(System.Object obj){
		clickMallItem=obj as MallItemCell;
	}
	public void setBuyInfo(System.Object obj){
		buyInfo=obj  as Hashtable;
	}
	public void refreshLeftNum(System.Object obj){
		// Only a limited item (limit_type not 0) whose id matches the stored purchase is updated;
		// any other case leaves both the cell and the stored reference alone.
		if (clickMallItem==null || clickMallItem.getMallVO.limit_type==0 || clickMallItem.getMallVO.id != (int)buyInfo["item_id"]) {
			return;
		}
		// For example, left_num 5 and item_amount 2 leave 3, and setValue redraws the cell with
		// the new count.
		clickMallItem.getMallVO.left_num=clickMallItem.getMallVO.left_num-(int)buyInfo["item_amount"];
		clickMallItem.setValue(clickMallItem.getMallVO);
		clickMallItem=null;
	}
}

public class MallBuyWindow : Window
{
	private UISprite titleBg;
	private UILabel titleLabel;
	
	private UISprite bgSprite;
	private UISprite bgImage;
	
	//必然的元素
	/**物品图标**/
	private ToolImage itemImage;
	/**截断线**/
	private UISprite cutoffRule;
	/**物物品描述**/
	private UILabel desLabel;
	/**物品名称**/
	private UILabel itemNameText;
	/**价格**/
	private UILabel priceText;
	
	private NumTextInput numInput;
	
	/**消费的总价**/
	private UILabel costTotalPriceText;
	
	private UISlicedSprite moneyIcon;
	private UISlicedSprite moneyIcon2;
	
	//商品数据
	
	private bool enough=false;
	
	/// <summary>
	/// Item being bought, set by showWindow; its mallData supplies the price, money type, remaining
	/// stock and which buy notification is sent.
	/// </summary>
	private ToolVO data;
	
	private CustomInlayButton add;
	private CustomInlayButton reduce;
	private CustomInlayButton batchAdd;
	
	private UILabel priceLabel;
	private UILabel numLabel;
	private UILabel totalLabel;
	
	//提供唯一的对象供单例~~~~
	public static MallBuyWindow instance;
	
	public MallBuyWindow()
	{
	}
	
	protected override void OnStart ()
	{
		setBGStyle("defaultBaseboard7");
		
		initUI();
	}
	
	private void initUI()
	{
		setSize (340, 510);
		
		titleBg = UICreate.createUISprite (content, "titleBg2", 170, 25);
		titleBg.name="titleBg";
		titleBg.depth = 0;
		titleBg.SetDimensions (300, 30);
		
		titleLabel = UICreate.createLabel (content, LanUtil.getValue("100906"), 145, 25, 100, 30);
		titleLabel.name="titleLabel";
		titleLabel.depth = 1;
		
		bgSprite = UICreate.createUISprite (content, "defaultBaseboard2", 170, -185);
		bgSprite.name="bgSprite";
		bgSprite.depth = 0;
		
		//商战数据信息
		bgSprite.SetDimensions (310, 370);
		
		GameObject obj = new GameObject ();
		itemImage = obj.AddComponent<ToolImage> ();
		obj.name = "itemImage";
		obj.layer = content.layer;
		obj.transform.parent = content.transform;
		
		itemImage.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
		
		
		itemImage.setLocation (72, -60, 0);
		
		itemImage.setPackImageDepth (2);
		itemImage.showItemCount = false;
		
		itemNameText = UICreate.createLabel (content, "", 125, -40, 100, 30);
		itemNameText.name="itemNameText";
		itemNameText.depth = 1;
		
		cutoffRule = UICreate.createUISprite (content, "cutoffRule", 170, -105);
		cutoffRule.SetDimensions (270, 3);
		cutoffRule.name="cutoffRule";
		cutoffRule.depth = 1;
		
		
		desLabel = UICreate.createLabel (content, "", 35, -122, 100, 30);
		desLabel.pivot = UIWidget.Pivot.TopLeft;
		desLabel.overflowMethod=UILabel.Overflow.ResizeHeight;
		desLabel.SetDimensions (275, 20);
		desLabel.name="desLabel";
		desLabel.depth = 1;
		
		
		bgImage = UICreate.createUISprite (content, "defaultBaseboard6", 170, -265);
		bgImage.name="bgImage";
		bgImage.depth = 1;
		bgImage.SetDimensions (290, 185);
		
		
		priceLabel=UICreate.createLabel (content, LanUtil.getValue("100926"), 35, -195, 100, 30);
		priceLabel.name = "priceLabel";
		priceLabel.depth = 2;
		
		moneyIcon = UICreate.createMoneyIcon (content, 3, 290, -190);
		moneyIcon.depth = 2;
		
		priceText = UICreate.createLabel (content, "", 0, 0, 100, 30);
		priceText.pivot = UILabel.Pivot.Right;
		priceText.transform.localPosition = new Vector3(270f, -195f);
		priceText.depth = 2;
		priceText.name = "priceText";
		
		cutoffRule = UICreate.createUISprite (content, "cutoffRule", 170, -215);
		cutoffRule.SetDimensions (270, 3);
		cutoffRule.name="cutoffRule";
		cutoffRule.depth = 2;
		
		
		numLabel=UICreate.createLabel (content, "numLabel", 36, -235, 100, 30);
		numLabel.text=LanUtil.getValue("100927");
		numLabel.name = "numLabel";
		numLabel.depth = 2;
		
		// The GameObject name given here is what OnNumBtnClick switches on, so renaming it breaks
		// the button.
		add=UICreate.createCustomInlayButton (content, "add", "add", "add", "", 195, -268, OnNumBtnClick, "mall",true);
		add.setSize (35, 35);
		add.setDepth (2);
		
		// confirmInputMaxValue is the input's callback, so typed values get the same stock clamp
		// as the buttons; 999 stays the cap unless setUI narrows it to the remaining stock.
		numInput=UICreate.CreateNumTextInput (content, "numInput", 95, 25, 77, -270, confirmInputMaxValue);
		numInput._depth = 2;
		numInput.setMax (999);
		
		reduce=UICreate.createCustomInlayButton (content, "reduce", "reduce", "reduce", "", 55, -268, OnNumBtnClick, "mall",true);
		reduce.setSize (35, 35);
		reduce.setDepth (2);
		
		batchAdd=UICreate.createCustomInlayButton (content, "batchAdd", "Button_defaultImage", "Button_pressedImage", "", 265, -268, OnNumBtnClick, "iconantlas1",false);
		batchAdd.setText (LanUtil.getValue(100929), true);
		batchAdd.setSize (90, 35);
		batchAdd.setTextlabelPosition (Vector3.zero);
		batchAdd.setTextlabelColor (Color.white);
		batchAdd.setDepth (2);
		
		
		bgImage = UICreate.createUISprite (content, "ComboBox_defaultImage", 170, -325);
		bgImage.name="totalBg";
		bgImage.depth = 2;
		bgImage.SetDimensions (275, 30);
		
		
		costTotalPriceText = UICreate.createLabel (content, "", 0, 0, 100, 30);
		costTotalPriceText.depth = 3;
		costTotalPriceText.pivot = UILabel.Pivot.Right;
		costTotalPriceText.transform.localPosition = new Vector3(265f, -325f);
		costTotalPriceText.name = "costTotalPriceText";
		
		totalLabel=UICreate.createLabel (content, "totalLabel", 35, -325, 100, 30);
		totalLabel.text=LanUtil.getValue("100930");
		totalLabel.depth = 3;
		totalLabel.name = "totalLabel";
		
		moneyIcon2 = UICreate.createMoneyIcon (content, 3, 285, -325);
		moneyIcon2.depth = 3;
		
		//按钮
		Button btn = UICreate.createButton (content, "button", 0, 0, 125, 60);
		btn.setText (LanUtil.getValue("100928"));
		btn.setLocation (170, -410, -10);
		btn.onClick = onBtnClick;
	}
	/** 输入数量监听 **/
	private void OnNumBtnClick (GameObject go)
	{
		string name = go.name;
		switch (name) {
		// Reduce never goes below 1, while add and batch add may overshoot and are clamped below.
		case "add":
			numInput.text = numInput.text + 1;
			break;
		case "reduce":
			if (numInput.text > 1)
				numInput.text = numInput.text - 1;
			break;
		case "batchAdd":
			numInput.text = numInput.text + 10;
			break;
		}
		
		// For example, with left_num 7 and input 3, batch add gives 13, which is clamped to 7 with
		// an alert; a left_num of 0 disables the clamp.
		if (numInput.text > data.mallData.left_num && data.mallData.left_num > 0) {
			OperateAlert.getInstance().show (string.Format (LanUtil.getValue(101029), data.mallData.left_num));
			numInput.text = data.mallData.left_num;
		}
		
		setTotalPrice ();
	}
	
	public void showWindow(ToolVO Value)
	{	
		show ();
		data = Value;
		// setUI runs 0.1 seconds after show(); the widgets it fills are created in OnStart.
		Invoke("setUI",0.1f);
	}
	
	private void setUI()
	{
		// A count of 0 becomes 1, so the dialog opens with a starting quantity of 1.
		if (data.counts == 0)
		{
			data.counts = 1;
		}
		
		itemImage.Value = data;
		itemNameText.text=ToolUtil.getItemNameWithColor(data);
		priceText.text=LanUtil.getValue("100309");
		numInput.text =data.counts;
		if (data.mallData.left_num > 0) {
			numInput.setMax (data.mallData.left_num);
		}
		desLabel.text=data.des;
		// setTotalPrice parses priceText, so it has to hold the plain number from curr_price.
		priceText.text=data.mallData.curr_price.ToString();
		
		setTotalPrice();
	}
	
	/**
	 * 按钮点击时触发
	 * 
	 * @param gameObject GameObject
	 * 
	 * */
	private void onBtnClick (GameObject gameObject)
	{
		int _buyPrice = data.mallData.curr_price;
		
		// Zero quantity only alerts; otherwise MyAlert asks for confirmation and calls sendBuyNoti
		// on accept. The total shown is curr_price times quantity, for example 20 × 3 = 60.
		if (numInput.text == 0) {
			OperateAlert.getInstance().show (LanUtil.getValue("100710"));
			return;
		} else
			MyAlert.getInstance().showWindow( string.Format(LanUtil.getValue("100311"), _buyPrice*numInput.text,MoneyConfig.MONEY_TYPE_ARR[data.mallData.money_type],"",FontConfig.makeColorStr(data.name,ToolUtil.QuasInt[data.color]),numInput.text),sendBuyNoti,LanUtil.getValue("100906")+FontConfig.makeColorStr(data.name,ToolUtil.QuasInt[data.color]));
	}
	
	private void sendBuyNoti()
	{
		// The three paths are exclusive: fashion items send only the item id, panic-buy items send
		// the ToolVO with counts set to the quantity, and all others send a Hashtable of shop
		// type, amount and id.
		if (data.mallData.isFashionPanel) {
			AppFacade.getInstance ().SendNotification ("sBuyFashionDirectly", int.Parse(data.id));
			//强制关闭界面
			destroy ();
			return;
		} else if (data.mallData.isPanicPanel) {
			data.counts = numInput.text;
			AppFacade.getInstance ().SendNotification ("sPanicBuy", data);
			//强制关闭界面
			destroy ();
		} else {
			Hashtable hs = new Hashtable ();
			hs.Add ("shop_type", data.mallData.shop_type);
			hs.Add ("item_amount", numInput.text);
			hs.Add ("item_id", int.Parse(data.id));
			// Limited items announce the purchase on "buyInfo" before the gift-shop balance check
			// runs.
			if (data.mallData.limit_type > 0)
				AppFacade.getInstance ().SendNotification ("buyInfo", hs);
			// For the gift shop, the enough flag from the last setTotalPrice must be true;
			// otherwise an alert shows and the dialog stays open.
			if(data.mallData.shop_type == MallConfig.typeArr[MallConfig.GIFT_SHOP]){
				if(!enough){
					OperateAlert.getInstance().show(LanUtil.getValue("102216"));
					return;
				}
			}
			AppFacade.getInstance ().SendNotification ("sMallBuy", hs);
			// Handling of "sMallBuy" may already have disposed the window, in which case destroy
			// is not called again.
			if (isDispose)
				return;
			destroy ();
		}
	}
	
	/**关闭按钮点击时触发**/
	private void onCancelBtnClick (GameObject gameObject)
	{
		//关闭
		destroy ();
	}
	
	private void confirmInputMaxValue ()
	{
		// Applies the same stock clamp as OnNumBtnClick to typed input.
		if (numInput.text > data.mallData.left_num && data.mallData.left_num > 0) {
			OperateAlert.getInstance().show (string.Format (LanUtil.getValue(101029), data.mallData.left_num));
			numInput.text = data.mallData.left_num;
		}
		//算算总价
		setTotalPrice ();
	}
	
	//更新总价
	private void setTotalPrice ()
	{
		
		int _playerGold = 0;
		string _color="ff0000";
		// Money type 3 reads gold, 1 reads copper and 2 reads bind gold; any other type leaves the
		// balance at 0, so any positive total counts as not enough.
		switch (data.mallData.money_type) {
		case 3:
			_playerGold  = PlayerData.getInstance ().data.moneyData.gold;
			break;
		case 1:
			_playerGold  = PlayerData.getInstance ().data.moneyData.copper;
			break;
		case 2:
			_playerGold  = PlayerData.getInstance ().data.moneyData.bind_gold;
			break;
		}
		
		// For example, price 20, quantity 3 and a balance of 50 give a total of 60, which is above
		// 50, so enough becomes false.
		if (int.Parse(priceText.text) * numInput.text > _playerGold) 
		{
			enough=false;
		}
		else
		{
			enough=true;
			_color="ffffff";
		}
		costTotalPriceText.text=(int.Parse(priceText.text) * numInput.text).ToString();
		// Both icons take a sprite name built from the money type, for example "money_3".
		moneyIcon.spriteName="money_"+data.mallData.money_type;
		moneyIcon2.spriteName="money_"+data.mallData.money_type;
	}
	/** 销毁*/
	public override void destroy ()
	{
		if (add != null) {
			add.dispose ();
			add = null;
		}
		if (reduce != null) {
			reduce.dispose ();
			reduce = null;
		}
		if (batchAdd != null) {
			batchAdd.dispose ();
			batchAdd = null;
		}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("mall","uiatlas"));
		base.destroy ();
	}

	/// <summary>
	/// Creates the dialog on a new GameObject on the first call and keeps it in the static
	/// instance; instance is assigned only here, so later calls return the same component.
	/// </summary>
	public static MallBuyWindow getInstance ()
	{
		if (instance == null) {
			GameObject container = new GameObject ();
			instance = container.AddComponent<MallBuyWindow> ();
			container.name = "MallBuyWindow";
		}
		return instance;
	}
}
