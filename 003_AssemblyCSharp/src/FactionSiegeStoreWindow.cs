/*
 * Builds and drives the faction siege store window: a vertical tab list, a horizontal DragList of
 * store cells, the player's gold and bound gold, and a charge button. Choosing a shop type stores
 * it in the static selectIndex and sends a request carrying the numeric type from
 * FactionSiegeConfig. The registered mediator then calls setListData with the whole list,
 * setSingleData with one item after a purchase, and setMoney when money changes. On destroy the
 * window resets the selected type and unregisters the mediator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class FactionSiegeStoreWindow : Window {
	/// <summary>
	/// Static, so the last chosen shop type carries over between openings until destroy resets it
	/// to the gift shop.
	/// </summary>
	public static string selectIndex = FactionSiegeConfig.GIFT_SHOP;
	public MallItemCell clickMallItem;
	public static FactionSiegeStoreWindow instance = null;
	
	/// <summary>
	/// Maps each shop key to the numeric type sent with the request: giftshop 1, gold 2, chatelain
	/// 3.
	/// </summary>
	public class FactionSiegeConfig{
		public static string GIFT_SHOP = "giftshop";
		public static string GOLD = "gold";
		public static string CHATELAIN = "chatelain";
		public static Hashtable typeArr;
		public FactionSiegeConfig(){}
		/// <summary>
		/// Creates a new table on every call, so calling it again at each window start does not hit
		/// duplicate keys.
		/// </summary>
		public static void addTypeArr(){
			typeArr = new Hashtable();
			typeArr.Add(GIFT_SHOP,1);
			typeArr.Add(GOLD,2);
			typeArr.Add(CHATELAIN,3);
		}
	}
	
	private FactionSiegeStoreMediator mediator = null;
	private DragList dragList = null;
	private ButtonList buttonList = null;
	private UISprite moneyBg1 = null;
	private UISprite moneyBg2 = null;
	private UISlicedSprite goldbg = null;
	private UISlicedSprite bindGoldbg = null;
	private UILabel goldText = null;
	private UILabel bindGoldText = null;
	private UILabel mallDescText = null;
	private Button chargeBtn = null;
	private Hashtable buyInfo;
	private Hashtable data = new Hashtable();
	

	public FactionSiegeStoreWindow()
	{
		// Only the first window is kept until destroy clears the field.
		if(instance == null)
			instance = this;
	}
	
	protected override void OnStart ()
	{
		InitUI();
		mediator = new FactionSiegeStoreMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);
		
	}
	
	protected override void OnLaterStart(){
		base.OnLaterStart();
		setLocation(-458,316,-10);
		this.gameObject.transform.localPosition = new Vector3(-460,290,-10);
		z = -610;
	}
	
	protected void InitUI()
	{
		setSize(974,535);
		gameObject.name = "factionsiegestore";
		// Must run before setShopType below, which looks the numeric type up in typeArr.
		FactionSiegeStoreWindow.FactionSiegeConfig.addTypeArr();
		
		goldbg = UICreate.createMoneyIcon(content,3,372f,-457f);
        goldbg.depth = 2;
		bindGoldbg = UICreate.createMoneyIcon(content,2,552,-457);
        bindGoldbg.depth = 2;
		
		goldText = UICreate.createLabel(content,"",397,-458,100,30);
		goldText.name = "goldText";
		goldText.pivot = UIWidget.Pivot.Left;
		bindGoldText = UICreate.createLabel(content,"",569,-458,100,30);
		bindGoldText.name = "bindGoldText";
		bindGoldText.pivot = UIWidget.Pivot.Left;
		chargeBtn = UICreate.createButton(content,"chargeBtn",852,-462,104,52,24);
		chargeBtn.setText(LanUtil.getValue("100905"));
		chargeBtn.onClick = onChargeClick;

		if(moneyBg1 == null){
			moneyBg1 = UICreate.createUISprite(base.gameObject, "ComboBox_defaultImage", 427, -508);
			moneyBg1.SetDimensions(150,30);
			moneyBg1.depth = 1;
		}
		if(moneyBg2 == null){
			moneyBg2 = UICreate.createUISprite(base.gameObject, "ComboBox_defaultImage", 607, -508);
			moneyBg2.SetDimensions(150,30);
			moneyBg2.depth = 1;
		}
		
		//竖直标签栏
		if(buttonList == null){
			GameObject buttonListGo = new GameObject();
			buttonList = buttonListGo.AddComponent<ButtonList>();
			buttonListGo.name = "buttonList";
			buttonListGo.layer = content.layer;
			buttonListGo.transform.parent = content.transform;
			buttonList.setLocation(-133,-51,0);
			buttonList.setType(0, selectIndex);
		}
		
		dragList = new DragList(content, new Vector4(442,-214,954,410), DragList.Horizontal, "dragList");
		dragList.setCell<FactionSiegeStoreListCell>(206,310,3);
		dragList.setLocation(61,-10,-1);
		dragList.setBarLocation(785,-206,-1);
		dragList.isHorizontalPage = false;//不翻页
		dragList.depth = getParentDepth() + 1;
		
		dragList.refresh();
		setShopType(selectIndex);
		setMoney();
	}
	
	/// <summary>
	/// Builds the tab list if it does not exist yet. The grid first gets an empty list and then the
	/// new one; a body that is not a List&lt;object&gt; reaches the grid as null.
	/// </summary>
	public void setListData(object obj){
		if(buttonList == null){
			GameObject buttonListGo = new GameObject();
			buttonList = buttonListGo.AddComponent<ButtonList>();
			buttonListGo.name = "buttonList";
			buttonListGo.layer = content.layer;
			buttonListGo.transform.parent = content.transform;
			buttonList.setLocation(-133,-51,0);
			buttonList.setType(0, selectIndex);
		}
		dragList.setListData(new List<object>());
		dragList.setListData(obj as List<object>);
		buttonList.setType(0, selectIndex);
	}
	/// <summary>
	/// Rebuilds a ShopItemVO from the purchase reply the same way the proxy builds list entries. It
	/// then hands the VO to every cell in the grid whose item id string matches; if none matches,
	/// nothing changes.
	/// </summary>
	public void setSingleData(object obj){
		Hashtable value = obj as Hashtable;
		int cellNums = dragList.getTileList.cellList.Count;
		
		Proto.ProtoShopItem item = value["ProtoShopItem"] as ProtoShopItem;
		ShopItemVO data = new ShopItemVO();
		data.id = item.item_id.ToString();
		data.moneyType = item.money_type;
		data.price = item.cur_money;
		data.shopType = (int)value["type"];
		data.itemType = item.item_type;
		data.counts = item.total_amount;
		data.bind = item.bind_status;
		data.index = item.item_pos;
		data.aifuben_price = item.ai_script_score;
		data.exploit = item.exploit;
		data.buyed_counts = item.buyed_amount;
		
		ArrayList materialArr = new ArrayList();
		data.materialArr = materialArr;
		for(int j = 0;j<item.need_item.Count;++j) {
			int materialId = item.need_item[j].obj_id;
			int materialNums = item.need_item[j].obj_value;
			ArrayList itemData = new ArrayList();
			itemData.Add(materialId);
			itemData.Add(materialNums);
			materialArr.Add(itemData);
		}
		
		for(int i=0;i<cellNums;i++){
			FactionSiegeStoreListCell cell = dragList.getTileList.cellList[i] as FactionSiegeStoreListCell;
			if(cell.itemcell.id == item.item_id.ToString()){
				cell.setMyData(data);
			}
		}
	}
	private void onChargeClick(GameObject go){
		AudioUtil.playClickBtnSound();
		// Opens the pay window only when charging is enabled; otherwise shows a notice.
		if(MainWinUtil.isOpenCharge){
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("PayWindow"));
		}else{
			OperateAlert.getInstance().show(LanUtil.getValue("105709"));
		}
	}	
	/// <summary>
	/// For example, gold sends 2, and a key missing from typeArr sends null.
	/// </summary>
	public void setShopType(string type){
		selectIndex = type;
			AppFacade.getInstance().SendNotification("sGetFactionSiegeStoreInfo",FactionSiegeStoreWindow.FactionSiegeConfig.typeArr[selectIndex]);
	}
	public void setMoney(){
		goldText.text = PlayerData.getInstance().data.moneyData.gold.ToString();
		bindGoldText.text = PlayerData.getInstance().data.moneyData.bind_gold.ToString();
	}
	
	/// <summary>
	/// For a positive time only, starts a repeating countDown one second from now, then once a
	/// second.
	/// </summary>
	public void setCountDown(int time){
		if(time > 0)
			setText(TimeTransform.getInstance().transSeconds6(time));
		if(time>0){
			InvokeRepeating("countDown",1,1);
		}
	}
	
	/// <summary>
	/// Counts MallConfig.activity_time, not the value given to setCountDown. Starting from 2, it
	/// shows 1, then 0, then stops on the next tick and shows 0 again. CancelInvoke stops every
	/// pending Invoke on this component.
	/// </summary>
	private void countDown(){
		if(!(MallConfig.activity_time > 0)){
			stopCountDown();
		}else{
			MallConfig.activity_time--;
		}
		setText(TimeTransform.getInstance().transSeconds6(MallConfig.activity_time));
	}
	
	private void stopCountDown(){
		CancelInvoke();
	}
	
	public void setText(string str){
	}
	
	public void setClickMallItem(object obj){
		clickMallItem = obj as MallItemCell;
	}
	public void setBuyInfo(object obj){
		buyInfo = obj as Hashtable;
	}
	
	/// <summary>
	/// setBuyInfo must have run first, because buyInfo is read once a limited item has been
	/// clicked. The remaining count drops by the bought amount (5 left and 2 bought gives 3), and
	/// clearing clickMallItem makes a repeated call do nothing.
	/// </summary>
	public void refreshLeftNum(object obj){
		if(clickMallItem == null || clickMallItem.getMallVO.limit_type == 0 ||
				clickMallItem.getMallVO.id != (int)buyInfo["item_id"]){
			return;
		}
		clickMallItem.getMallVO.left_num -= (int)buyInfo["item_amount"];
		clickMallItem.setData(clickMallItem.getMallVO,true);
		clickMallItem = null;
	}
	
	
	public override void destroy ()
	{
		// Restores the siege action window's player even when this window is not shown; the steps
		// after this run only while it is shown.
		if(FactionSiegeActionWindow.Instance != null)
			FactionSiegeActionWindow.Instance.SetPlayerActive(true);
		
		if(!isShow)return;

		selectIndex = FactionSiegeConfig.GIFT_SHOP;

		if(dragList!=null){dragList.dispose();dragList=null;}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("mall","uiatlas"));
		// Removing the mediator stops store notifications from reaching the destroyed window.
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
		
		base.destroy ();
		instance = null;
	}
}
