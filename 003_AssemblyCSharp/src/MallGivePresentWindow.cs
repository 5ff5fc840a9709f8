/*
 * Popup for sending a mall item as a present to another player by name. getInstance creates the
 * single window on first use. showWindow stores the ToolVO and fills the widgets shortly
 * afterwards, and every change to the count recomputes the total against the player's gold or
 * copper. Editing the name field or picking a friend shows or hides a warning when the recipient
 * is not in the friend list. The give button checks the name and count and asks for confirmation;
 * once confirmed, sendBuyNoti posts "sMallPresent" and closes the window.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class MallGivePresentWindow : Window
{
	private static MallGivePresentWindow instance;
	private MallGivePresentMediator mediator;
	
	private UISprite bgImage;
	private ToolImage itemImage;
	private UISlicedSprite itemBg;
	private UISprite cutoffRule;
	
	private UILabel itemNameText;	
	private TextInput nameInput;
	
	private UILabel isFriendText;
	private Button friendBtn;
	
	private NumTextInput numInput;
	private UILabel costTotalPriceText;
	private UILabel restPriceText;
	private UISlicedSprite moneyIcon;
	
	/// <summary>
	/// Set by showWindow and read by setUI, setTotalPrice, onBtnClick and sendBuyNoti, so those all
	/// assume showWindow has already run.
	/// </summary>
	private ToolVO data;
	
	private UILabel priceLabel;
	private UILabel numLabel;
	private UILabel totalLabel;

	public MallGivePresentWindow()
	{
	}
	
	/// <summary>
	/// Widgets are built before the mediator is registered; destroy removes the mediator again by
	/// its MediatorName.
	/// </summary>
	protected override void OnStart ()
	{
		initUI();
		
		mediator = new MallGivePresentMediator(this);
	    AppFacade.getInstance().RegisterMediator(mediator);
	}
	
	public override void destroy(){
		base.destroy ();	
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
	}
	
	private void initUI(){
		setBGStyle ("cellbg1");	
		setSize (360,422);
		
		bgImage = UICreate.createUISprite(content , "defaultBaseboard2" , 183f , -140f);
		bgImage.SetDimensions(324,290);	
		
		cutoffRule = UICreate.createUISprite (content , "cutoffRule" , 185f , -100f);		
		cutoffRule.SetDimensions (300,2);
		cutoffRule.depth = 1;
		
		//样式标题
		priceLabel = UICreate.createLabel(content , "priceLabel" ,45 , -125 , 100 , 30 , 20);
		priceLabel.text = LanUtil.getValue("100907");
		priceLabel.depth = 1;
		
		numLabel = UICreate.createLabel(content , "numLabel" ,45 , -198 , 100 , 30 , 20);
		numLabel.text = LanUtil.getValue("12");
		numLabel.depth = 1;
		
		totalLabel = UICreate.createLabel(content , "totalLabel" ,45 , -240 , 100 , 30 , 20);
		totalLabel.text = LanUtil.getValue("100317");
		totalLabel.depth = 1;
		
		itemNameText = UICreate.createLabel(content , "" , 120 , -50 , 100 , 30 , 20);
		itemNameText.name="itemNameText";
		itemNameText.pivot = UIWidget.Pivot.Left;
		
		GameObject imgO = new GameObject();
		itemImage = imgO.AddComponent<ToolImage>();
		itemImage.name = "itemImage";
		imgO.layer = content.layer;
		imgO.transform.parent = content.transform;
		itemImage.setSize (PackUtil.packImageWidth , PackUtil.packImageHeight);
		itemImage.setLocation (72 , -52);
		itemImage.setPackImageDepth(2);
		itemImage.showItemCount = false;
		
		itemBg = UICreate.createImageGrid(base.gameObject , 72f , -102f);
		itemBg.depth = 1;
		
		moneyIcon = UICreate.createMoneyIcon (content , 0 , 95f , -235f , -0.01f);
		
		nameInput = UICreate.createInput (content , 0 , 0 , 100 ,30);
		nameInput.setLocation(85,-115);
		nameInput.setSize(130,25);
		// Every edit of the name schedules checkInput, which refreshes the not-a-friend warning.
		nameInput.onChange += onInputChange;
		
		isFriendText = UICreate.createLabel (content , LanUtil.getValue("100909") , 85 , -160 , 100 , 30 , 20);
		isFriendText.pivot = UIWidget.Pivot.Left;
		isFriendText.name = "isFriendText";
		isFriendText.gameObject.SetActive(false);
		
		friendBtn = UICreate.createButton (content , "button" , 0 , 0 , 125 , 60 , 24);
		friendBtn.setText(LanUtil.getValue("100000"));
		friendBtn.setLocation(280 ,-125 , -10);
		friendBtn.onClick = onFriendClick;
		
		// setTotalPrice is passed as this input's callback, so the price lines follow the count,
		// which is capped at 999.
		numInput = UICreate.CreateNumTextInput (content,"numInput",130, 25,85, -198,setTotalPrice);
		numInput.setMax(999);
		
		costTotalPriceText = UICreate.createLabel (content , "" , 110 , -240 , 100 , 30 ,20);
		costTotalPriceText.pivot = UIWidget.Pivot.Left;
		costTotalPriceText.name = "costTotalPriceText";
		restPriceText = UICreate.createLabel (content , "" , 85 , -265 , 100 , 30 , 20);
		restPriceText.pivot = UIWidget.Pivot.Left;
		restPriceText.name="restPriceText";
		
		Button giveBtn = UICreate.createButton(content , "button" , 0 , 0 , 125,60,24);
		giveBtn.setText(LanUtil.getValue("100907"));
		giveBtn.setLocation(180,-325,-10);
		giveBtn.onClick = onBtnClick;
	}
	
	/// <summary>
	/// data is assigned before setUI fires 0.1 s later. Unity's Invoke finds setUI by its string
	/// name, so renaming the method breaks that call.
	/// </summary>
	public void showWindow(ToolVO Value){
		show();
		data = Value;
		Invoke("setUI" , 0.1f);
	}
	
	private void setUI(){
		itemImage.Value = data;
		itemNameText.text = ToolUtil.getItemNameWithColor(data);
		numInput.text = 1;
		setTotalPrice ();
	}

	/// <summary>
	/// money_type 3 reads gold and 1 reads copper; any other type leaves the balance at 0. Example:
	/// curr_price 20, count 3 and gold 50 give a total of 60 &gt; 50, so the balance turns red and
	/// restPriceText reports a shortfall of 10. With gold 60 the balance is white and restPriceText
	/// is cleared.
	/// </summary>
	public void setTotalPrice () {
		int currPrice = data.mallData.curr_price;
		int moneyCount = 0;
		
		bool check = false;
		string moneyIsZeroColor = "ff0000";
		switch(data.mallData.money_type){
		case 3:
			moneyCount = PlayerData.getInstance().data.moneyData.gold;
			break;
		case 1:
			moneyCount = PlayerData.getInstance().data.moneyData.copper;
			break;
		}
		
		if(currPrice*numInput.text <= moneyCount) {
			check = true;
			moneyIsZeroColor = "ffffff";
		}
		
		if (!check) {
			restPriceText.text = string.Format (LanUtil.getValue("100917"), MoneyConfig.MONEY_TYPE_ARR[data.mallData.money_type] , (currPrice*numInput.text - moneyCount).ToString());
		}else {
			restPriceText.text = "";
		}
		
		// NGUI colour markup, e.g. "60/[ff0000]50[-]": the total, a slash, then the balance in the
		// chosen colour.
		costTotalPriceText.text = (currPrice*numInput.text).ToString()  + "/[" + moneyIsZeroColor + "]" + moneyCount + "[-]";
		moneyIcon.spriteName = "money_"+data.mallData.money_type;		
	}

	/// <summary>
	/// Expects a FriendVO. Fills the name field, closes FriendPopup, and shows the warning unless
	/// FriendUtil.isFriend accepts the id.
	/// </summary>
	public void setTargetName(object data){
		FriendVO friendVO = data as FriendVO;
		nameInput.setText (friendVO.name);
		FriendPopup.instance.destroy ();
		checkAlertText (friendVO.id);
	}
	
	private void checkAlertText (long id){
		if (FriendUtil.isFriend (id))
			isFriendText.gameObject.SetActive(false);
		else
			isFriendText.gameObject.SetActive(true);
	}
	
	private void onInputChange (GameObject gameObject){
		Invoke ("checkInput",0.1f);
	}
	
	/// <summary>
	/// A null friend list returns without touching the label; an empty list shows the warning at
	/// once.
	/// </summary>
	private void checkInput () {	
		bool show = true;
		//赠送非好友，需要提示
		string value = "";
		List<object> friendData = PlayerData.getInstance().data.friendList.friendList;
		if (friendData == null)
			return;
		
		if (friendData.Count <= 0){
			isFriendText.gameObject.SetActive(true);
			return;
		}
		
		FriendVO friend;
		for (int i=0; i<friendData.Count; i++) {
			friend = friendData[i] as FriendVO;
			if (friend !=null) {
				value = nameInput.getText();
				// Each friend's name is compared with the input text minus its last character; the
				// first match hides the warning.
				if (friend.name == value.Substring(0, value.Length-1)){
					show = false;
					break;
				}
			}
		}
		isFriendText.gameObject.SetActive(show);
	}

	private void onFriendClick (GameObject gameObject) {
		FriendPopup.show (gameObject.name);
	}
	
	/// <summary>
	/// Stops with an alert for an empty name or a count of 0. Otherwise it shows a confirmation
	/// with the total, currency, coloured item name and count, and sendBuyNoti is the callback.
	/// </summary>
	private void onBtnClick(GameObject gameObject)
	{	
		if (nameInput.getText() == "") {
			//请输入被赠送人姓名
			OperateAlert.getInstance().show(LanUtil.getValue("100923"));
			return;
		}
		
		if (numInput.text == 0) {
			OperateAlert.getInstance().show (LanUtil.getValue("100710"));
			return;
		}
		
		//现价
		int currPrice = data.mallData.curr_price;		
		//花费的总额
		string expendStr = string.Format(LanUtil.getValue("100914") , currPrice * numInput.text, MoneyConfig.MONEY_TYPE_ARR[data.mallData.money_type] , FontConfig.makeColorStr (data.name , ToolUtil.QuasInt[data.color]) , numInput.text);
		
		MyAlert.getInstance().showWindow (string.Format(LanUtil.getValue("100908") , expendStr , nameInput.getText()) , sendBuyNoti);
	}
	
	//请求购买数据
	private void sendBuyNoti () {		
		//item_amount:道具数量
		//item_id:道具id
		Hashtable sendData = new Hashtable();
		// Runs only from the confirmation dialog. item_id parses the ToolVO's string id with
		// int.Parse, which throws on a non-numeric id.
		sendData.Add("shop_type" , data.mallData.shop_type);
		sendData.Add("player_name" , nameInput.getText());
		sendData.Add("item_amount" , numInput.text);
		sendData.Add("item_id" , int.Parse(data.id));
		AppFacade.getInstance().SendNotification("sMallPresent", sendData);
		destroy();
	}
	
	//取消点击
	private void onCancelBtnClick (GameObject gameObject) {
		destroy();
	}
	
	//获取实例
	public static MallGivePresentWindow getInstance()
	{
		// The first call creates a GameObject named "MallPresentWindow" carrying the window; later
		// calls return that same component.
		if(instance == null)
		{
			GameObject gameObject = new GameObject();
			instance = gameObject.AddComponent<MallGivePresentWindow>();
			gameObject.name = "MallPresentWindow";
		}
		return instance;		
	}
}
