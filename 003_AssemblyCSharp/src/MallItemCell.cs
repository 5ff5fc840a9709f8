/*
 * One row of a draggable mall list. It shows an item's icon and name, original and current price,
 * up to three tag icons, a VIP requirement and a purchase-limit line. createChildren builds the
 * widgets once. Either setData overload stores the MallItemVO and schedules waitwait 0.1 s later,
 * which builds a ToolVO from the id and fills every widget. The buy button opens MallBuyWindow
 * with that ToolVO and posts "clickMallList" with this cell.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class MallItemCell : DragListCell
{
	//背景
	public UISprite bgImage;
	private UISprite cutoff;
	private UISprite delLineImage;
	
	//价格文本
	private UILabel itemBasePriceText;
	private UILabel itemCurrPriceText;
	
	//VIP限制
	private UILabel itemVIPLimitText;
	private UILabel itemNameText;
	private UILabel buyLimitText;
	
	//物品图片
	private ToolImage itemImage;
	//类型图片
	private List<UIAtlasSimpleBg> typeImageArr = new List<UIAtlasSimpleBg>();

	//数据
	private ToolVO toolData;
	//商城物品数据
	private MallItemVO mallVO;
	
	/// <summary>
	/// Index 0 sits beside the original price and index 1 beside the current price.
	/// </summary>
	private List<UISlicedSprite> moneyIconArr = new List<UISlicedSprite>();	
	
	private Button buyBtn;
	private bool hiddenBg = false;
	
	public MallItemCell()
	{
		
	}
	
	public MallItemVO getMallVO {get {return mallVO;}}	

	/// <summary>
	/// Tag icon images are released before the base clean-up runs.
	/// </summary>
	public override void clean(){
		DestoryUtil.disposeUIAtlasSimpleBg(typeImageArr);
		base.clean ();
	}
	
	protected override void createChildren(){
		base.createChildren ();
		gameObject.transform.localScale = Vector3.one;
				
	    bgImage = UICreate.createUISprite(gameObject , "defaultBaseboard8" , -35f , -95f);
		bgImage.SetDimensions(460,135);
		bgImage.name="bgImage";
			
		cutoff = UICreate.createUISprite(gameObject , "cutoffRule2" , 0f , -70f);
		cutoff.SetDimensions(300,4);
		cutoff.name = "cutoff";
		
		//删除线		
		delLineImage = UICreate.createUISprite(gameObject , "del_line" , -100f , -90f);
		delLineImage.depth = 5;
		delLineImage.name = "delLineImage";
		delLineImage.SetDimensions(120,5);
		delLineImage.gameObject.SetActive(false);
		
		//类型图片
		for (int i=0; i<3; i++) {
			// Three tag slots are laid out right to left at x = 145, 70 and -5; slot i shows
			// typeList entry i.
			UIAtlasSimpleBg bg = UICreate.createUIAtlasSimpleBg (gameObject , "", 145 - 75 * i , -57 , 60 , 60 , 0);
			bg.setDepth (1);
			typeImageArr.Add (bg);
		}
		
		//原价
		itemBasePriceText = UICreate.createLabel(gameObject , "" , -155 , -90 , 100 , 30 , 20);
		itemBasePriceText.name = "itemBasePriceText";
		itemBasePriceText.SetDimensions(100,18);
		itemBasePriceText.depth = 2;
		moneyIconArr.Add (UICreate.createMoneyIcon (itemBasePriceText.gameObject , 3 , 66 , 2 , 0.01f , 2));
		moneyIconArr[0].gameObject.SetActive(false);
		
		//当前价格
		itemCurrPriceText = UICreate.createLabel(gameObject , "" , -5 , -90 , 100 , 30 , 20);
		itemCurrPriceText.name = "itemCurrPriceText";
		itemCurrPriceText.SetDimensions(100,18);
		itemCurrPriceText.depth = 2;
		moneyIconArr.Add(UICreate.createMoneyIcon (itemCurrPriceText.gameObject , 3 , 65 , 2 , 0.01f , 2));
		moneyIconArr[1].gameObject.SetActive(false);

		//VIP说明
		itemVIPLimitText = UICreate.createLabel(gameObject , "" , -235 , -138 , 100 , 30 , 20);
		itemVIPLimitText.name = "itemVIPLimitText";
		itemVIPLimitText.depth = 2;

		//物品名称
		itemNameText = UICreate.createLabel(gameObject , "", -155 , -55 , 100 , 30 , 20);
		itemNameText.name = "itemNameText";
		itemNameText.depth = 2;
				
		//限购文本
		buyLimitText = UICreate.createLabel(gameObject , "", -155 , -115 , 100 , 30 , 20);
		buyLimitText.name = "buyLimitText";
		buyLimitText.depth = 2;		
											
		//图标
		GameObject imgO = new GameObject();		
		itemImage = imgO.AddComponent<ToolImage>();
		itemImage.name = "itemImage";
		imgO.layer = gameObject.layer;
		imgO.transform.parent = gameObject.transform;	
		itemImage.setSize (PackUtil.packImageWidth , PackUtil.packImageHeight);
		itemImage.setPackImageDepth(3);
		itemImage.setLocation (-200f , -85f , -1f);		
		itemImage.showItemCount = false;
		itemImage.gameObject.AddComponent<UIDragPanelContents>();		
		itemImage.cellType = 9;
		
		buyBtn = UICreate.createButton (gameObject , "chargeBtn" , 132 , -125 , 104 , 50 , 24);
		buyBtn.setText(LanUtil.getValue("100906"));
		buyBtn.onClick = onCellClick;
		buyBtn.setDepth(3);
		buyBtn.name="buyBtn";
	}
	
	/// <summary>
	/// Passes the ToolVO built in waitwait to MallBuyWindow, then sends the click notification with
	/// this cell as its body.
	/// </summary>
	public void onCellClick(GameObject go){
		MallBuyWindow.getInstance().showWindow(toolData);
		AppFacade.getInstance().SendNotification("clickMallList" , this);
	}

	/// <summary>
	/// Invoked by name from setData. money_type 2 forces bind 2 and icon cell type 17.
	/// </summary>
	public	void waitwait () {
		toolData = MoreUtil.PackVo(mallVO.id.ToString());
		toolData.counts = 1;
		toolData.mallData = mallVO;
		toolData.bind = mallVO.item_bind;
		
		//将货币兑换物品图标可见
		if(toolData.mallData.money_type == 2) {
			toolData.bind = 2;
			itemImage.cellType = 17;
		}
		
		itemImage.Value = toolData;
		
		itemNameText.text = FontConfig.makeColorStr (toolData.name , ToolUtil.QuasInt[toolData.color].ToString());
		
		// A positive original price shows its label, money icon and strike line; a price of zero
		// or below hides all three.
		if (mallVO.base_price>0 ){
			itemBasePriceText.text = LanUtil.getValue ("100910") + "    " + mallVO.base_price;
			moneyIconArr[0].gameObject.SetActive(true);
			delLineImage.gameObject.SetActive(true);
		}
		else {
			itemBasePriceText.text = "";
			moneyIconArr[0].gameObject.SetActive(false);
			delLineImage.gameObject.SetActive(false);
		}
		moneyIconArr[0].spriteName = "money_"+mallVO.money_type;
		
		if (mallVO.curr_price > 0){
			itemCurrPriceText.text = LanUtil.getValue ("100911") + "    " + mallVO.curr_price;
			moneyIconArr[1].spriteName = "money_"+mallVO.money_type;
			// Places the current price 15 units right of the original price's printed text, e.g. x
			// -155 with a printed width of 80 gives -60.
			itemCurrPriceText.transform.localPosition = new Vector3 (itemBasePriceText.transform.localPosition.x + (int)itemBasePriceText.printedSize.x + 15 , -90 , 0);
			moneyIconArr[1].gameObject.SetActive(true);
		}
		else {
			itemCurrPriceText.text = "";
			moneyIconArr[1].gameObject.SetActive(false);
		}
		
		// Every slot is unloaded first, so tags left from an item this cell showed earlier do not
		// remain.
		for(int i = 0; i < typeImageArr.Count; i++){
			typeImageArr[i].Unload ();
		}
				
		itemVIPLimitText.text = "";
		buyLimitText.text = "";
		for (int i=0; i<mallVO.typeList.Count; i++) {
			int type = mallVO.typeList[i];
			
			string url = "";
			switch (type){
			case 1001:
			case 1002:
			case 1003:
				switch (type) {
					case 1001:
						url = "hot";
						break;
					case 1002:
						url = "discount";
						break;
					case 1003:
						url = "push";
						break;
				}
				// Only the first three entries can get an icon. A VIP or limit type at index i
				// leaves slot i empty.
				if (i < typeImageArr.Count)	typeImageArr[i].Url = UrlManager.ModuleAtlasPath("mall" , url , "uiatlas");
				break;
			
			case 1008:
			case 1009:
			case 1010:
			case 1011:
			case 1012:
			case 1013:
			case 1014:
			case 1015:
			case 1016:
			case 1017:
				// Types 1008 to 1017 map to required VIP levels 1 to 10, e.g. 1010 needs level 3.
				// The player's level is vipType % 100 + 1, so vipType 102 gives 3 and the text is
				// white. The text turns red when the requirement is higher or vipType is 0.
				int needVIPLevel = type - 1008  + 1;
								
				int nowVIPLevel = PlayerData.getInstance().data.vipType%100 +1;
				if (needVIPLevel>nowVIPLevel || PlayerData.getInstance().data.vipType==0) {
					itemVIPLimitText.text = "[ff0000]";
				}else{
					itemVIPLimitText.text = "[ffffff]";
				}
				itemVIPLimitText.text +=  string.Format (LanUtil.getValue(100932) , needVIPLevel);
				break;
			}
			
			// Checked for every entry. With limit_type above 0, a 1006 entry writes the personal
			// limit and a 1007 entry writes the server limit (left and max counts); other entries
			// keep the text. With limit_type 0 the text is cleared.
			if (mallVO.limit_type>0) {
				if (type == 1006)
					buyLimitText.text = string.Format(LanUtil.getValue(100933) , mallVO.left_num , mallVO.max_num);
				else if (type == 1007)
					buyLimitText.text = string.Format(LanUtil.getValue(100934) , mallVO.left_num , mallVO.max_num);
			}else {
				buyLimitText.text = "";
			}
		}

	}
	
	/// <summary>
	/// Calls the base setData first; the overload below skips it and records hidden instead.
	/// </summary>
	protected override void setData(object data){		
		base.setData (data);		
		this.mallVO = data as MallItemVO;	
		
		Invoke ("waitwait" , 0.1f);
	} 
	
	public void setData(object v, bool hidden=true) {
		this.hiddenBg = hidden;
		this.mallVO = v as MallItemVO;
		
		Invoke ("waitwait" , 0.1f);
	}
}
