/*
 * Shows one row for each of the player's own auction listings: item icon, name, level, unit and
 * total price, and either time left or a relist button, plus a reclaim button. setData builds a
 * ToolVO from the listing's item id and attaches the listing to it. The reclaim button sends
 * market_index in the "sGetBackAuctionItem" notification. The relist button opens OnContinueWindow
 * with that ToolVO.
 */
using UnityEngine;
using AssemblyCSharp;

public class MyAuctionListItem : DragListCell
{
	
	private UILabel itemPriceText;//物品价钱等
	private UILabel itemNameText;//物品名称等
	private UILabel itemLevel;
	
	private PackImage itemImage;
	private UILabel leftTimeLabel;
	private Button getBackBtn;
	private Button continueBtn;
	private UISlicedSprite moneyIcon;
	private UISlicedSprite moneyIcon2;
	private ToolVO toolData; // 当前物品的ToolVO值
	private UISprite list_bg;
	
	private AuctionBrowseVO auctionData;
	
	public MyAuctionListItem ()
	{
		
	}
	
	
	protected override void createChildren ()
	{
		base.createChildren ();

		// Two money icons, at y 13 and −16, line up with the two lines of itemPriceText.
		moneyIcon = UICreate.createMoneyIcon(this.gameObject, 3, 395, 13, -0.01f);
		moneyIcon2 = UICreate.createMoneyIcon(this.gameObject, 3, 395, -16, -0.01f);

		itemPriceText = UICreate.createLabel (this.gameObject,"",0,0,100,30,20);
		itemPriceText.name = "itemPriceText";
		itemPriceText.pivot = UIWidget.Pivot.Left;
		itemPriceText.spacingY = 10;
		itemPriceText.transform.localPosition = new Vector3(335,-8,0);
		
		itemNameText = UICreate.createLabel (this.gameObject,"",0,0,100,30,20);
		itemNameText.name = "itemNameText";
		itemNameText.pivot = UIWidget.Pivot.Center;
		itemNameText.effectStyle = UILabel.Effect.Shadow;
		itemNameText.effectDistance = FontConfig.stroke_1;
		itemNameText.effectColor = FontConfig.itemnameColor;
		itemNameText.transform.localPosition = new Vector3(130,0,0);
		
		// The icon is built by hand and given this row's layer and parent.
		GameObject go = new GameObject();
		itemImage = go.AddComponent<PackImage>();
		go.name = "itemImage";
		itemImage.ShowSingleGrid = true;
		go.layer = gameObject.layer;
		go.transform.parent = gameObject.transform;
		itemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
		itemImage.setLocation(-22,0,-1);
		
		leftTimeLabel = UICreate.createLabel (this.gameObject,"",0,0,100,30,20);
		leftTimeLabel.name = "leftTimeLabel";
		leftTimeLabel.pivot = UIWidget.Pivot.Center;
		leftTimeLabel.transform.localPosition = new Vector3(555,0,0);
		leftTimeLabel.gameObject.SetActive(false);
		
		itemLevel = UICreate.createLabel (this.gameObject,"",0,0,100,30,20);
		itemLevel.name = "itemLevel";
		itemLevel.pivot = UIWidget.Pivot.Center;
		itemLevel.transform.localPosition = new Vector3(260,0,0);
		
		
		getBackBtn = UICreate.createButton(this.gameObject,LanUtil.getValue("100314"),700,0,95,40, 24);
		getBackBtn.name = "getBackBtn";
		getBackBtn.styleName = "ButtonEquip";
		getBackBtn.onClick = onGetBackClick;
		getBackBtn.setDepth(1);
		getBackBtn.gameObject.SetActive(false);
		
		continueBtn = UICreate.createButton(this.gameObject,LanUtil.getValue("100315"),560,0,95,40,24);
		continueBtn.name = "continueBtn";
		continueBtn.onClick = onContinueClick;
		continueBtn.styleName = "ButtonEquip";
		continueBtn.setDepth(1);
		continueBtn.gameObject.SetActive(false);

		list_bg = UICreate.createUISprite(this.gameObject,"defaultBaseboard11",350,0);
		list_bg.SetDimensions(890, 104);
		list_bg.name = "list_bg";
		list_bg.depth = -1;
	}
	//赎回
	private void onGetBackClick (GameObject gameObject)
	{
		// Reclaim needs only the listing's market index.
		AppFacade.getInstance().SendNotification("sGetBackAuctionItem",auctionData.market_index);
	}
	//继续拍卖
	private void onContinueClick (GameObject gameObject)
	{
		OnContinueWindow.getInstance().showWindow(toolData);
	}

	/// <summary>
	/// Rows are pooled cells, so continueBtn and leftTimeLabel are switched on or off here for
	/// every listing, whatever an earlier listing left them as.
	/// </summary>
	protected override void setData (object v)
	{
		auctionData = v as AuctionBrowseVO;
		itemImage.cellType = 3;
		getBackBtn.gameObject.SetActive(true);
		
		// A left_time of zero or less means the listing has ended, so relisting replaces the
		// countdown.
		if(auctionData.left_time <= 0)
		{
			continueBtn.gameObject.SetActive(true);
			leftTimeLabel.gameObject.SetActive(false);
		}
		else 
		{
			continueBtn.gameObject.SetActive(false);
			leftTimeLabel.gameObject.SetActive(true);
			leftTimeLabel.text = TimeTransform.getInstance().transSeconds3(auctionData.left_time , true );
		}
		
		// Unit price on the first line, total on the second: price 50 with counts 3 shows 50 and
		// 150.
		itemPriceText.text = LanUtil.getValue("100316")+"       " + auctionData.price+"\n"+LanUtil.getValue("100317")+"       "
			+ auctionData.price*auctionData.counts;
		moneyIcon.spriteName = "money_"+auctionData.moneyType;
		moneyIcon2.spriteName = "money_"+auctionData.moneyType;
		
		// bind is forced to 0 and counts is copied from the listing, so the icon and name reflect
		// the listed stack.
		toolData = MoreUtil.PackVo (auctionData.id);
		toolData.bind = 0;
		toolData.counts =  auctionData.counts;
		// Wash info is applied only when the item is equipment and the listing carries equipInfo.
		if(toolData is EquipVO && auctionData.equipInfo != null)
		{
			PackUtil.SetEquipWashInfo(toolData as EquipVO, auctionData.equipInfo);
		}
		toolData.auctionData = auctionData;
		
		itemImage.Value = toolData;
		itemNameText.text = ToolUtil.getItemNameWithColor (toolData);
		itemLevel.text = toolData.use_lvl.ToString ();
	}
	
	/// <summary>
	/// Only itemImage is actively cleaned; the other references are just dropped.
	/// </summary>
	public override void clean ()
	{
		if(moneyIcon!=null)
			moneyIcon=null;
		if(moneyIcon2!=null)
			moneyIcon2=null;
		if(itemImage != null)
		{
			itemImage.Clean();
		}
		if(list_bg != null)
		{
			list_bg = null;
		}
	}
}
