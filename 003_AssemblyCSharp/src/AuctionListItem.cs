/*
 * Renders one row of the auction browse list. createChildren builds the background, item icon,
 * name, level, two price lines, two currency icons and a bid button, and setData fills them from
 * an AuctionBrowseVO. The listing is turned into a pack item (ToolVO) that keeps a reference back
 * to the listing, and the bid button opens OnBuyWindow with that item. clean cleans the icon and
 * button.
 */
using UnityEngine;

public class AuctionListItem : AssemblyCSharp.DragListCell {

    private UILabel itemPriceText;
    private UILabel itemNameText;
    private UILabel levelLabel;

    private PackImage itemImage;
    private Button buyBtn;

    private UISlicedSprite moneyIcon;
    private UISlicedSprite moneyIcon2;

    private ToolVO toolData;
    private UISprite bg;
    private AuctionBrowseVO auctionData;
    
    public AuctionListItem() { }

    protected override void createChildren()
    {
        base.createChildren();
        bg = UICreate.createUISprite(gameObject, "defaultBaseboard5",326,0);
        bg.SetDimensions(710, 104);
        bg.name = "bg";
        // Negative depth keeps the background beneath the row's other widgets.
        bg.depth = -1;
        GameObject icon = new GameObject();
        itemImage = icon.AddComponent<PackImage>();
        icon.name = "itemImage";
        icon.layer = gameObject.layer;
        icon.transform.parent = gameObject.transform;
        itemImage.ShowSingleGrid = true;
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(35, 0, -1f);

        itemNameText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemNameText.fontSize = 22;
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.transform.localPosition = new Vector3(170, 0);
        itemNameText.name = "itemNameText";

        levelLabel = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        levelLabel.fontSize = 22;
        levelLabel.pivot = UIWidget.Pivot.Center;
        levelLabel.transform.localPosition = new Vector3(300, 0);

        levelLabel.name = "levelLabel";
        itemPriceText = UICreate.createLabel(gameObject, "",360, -5, 100, 30, 20);
        itemPriceText.name = "itemPriceText";
        itemPriceText.fontSize = 22;
        itemPriceText.spacingY = 5;

        // The two icons, at y 15 and -15, sit beside the unit-price and total lines of
        // itemPriceText.
        moneyIcon = UICreate.createMoneyIcon(gameObject, 3, 420, 15, -0.01f, 0);
        moneyIcon2 = UICreate.createMoneyIcon(gameObject, 3, 420, -15, -0.01f, 0);
        
        buyBtn = UICreate.createButton(gameObject, LanUtil.getValue("100306"), 585, 0,95,40, 24);
        buyBtn.onClick = onBuyClick;
        buyBtn.name = "buyBtn";
		buyBtn.styleName = "ButtonEquip";
        buyBtn.setDepth(3);
    }
    /// <summary>
    /// 竞拍
    /// </summary>
    private void onBuyClick(UnityEngine.GameObject gameObject)
    {
        // toolData is set only by setData, so a click before data arrives passes null.
        OnBuyWindow.getInstance().showWindow(toolData);
    }

    protected override void setData(object v)
    {
        auctionData = v as AuctionBrowseVO;
        itemImage.cellType = 2;
        // The first line shows the unit price and the second the total for the stack; for example,
        // price 50 with counts 3 shows 50 and 150. Both lines share one currency, so both icons
        // get the same sprite.
        itemPriceText.text = LanUtil.getValue("100316") + "      " + auctionData.price + "\n" + LanUtil.getValue("100317") + "      " 
			+ auctionData.price * auctionData.counts;
        moneyIcon.spriteName = "money_" + auctionData.moneyType;moneyIcon.SetDimensions(25,25);
        moneyIcon2.spriteName = "money_" + auctionData.moneyType;moneyIcon2.SetDimensions(25,25);
        // PackVo builds the item from the id string. Its count comes from the listing and bind is
        // forced to 0.
        toolData = MoreUtil.PackVo(auctionData.id);
        toolData.bind = 0;
        toolData.counts = auctionData.counts;
        toolData.auctionData = auctionData;
        toolData.auctionData.moneyType = auctionData.moneyType;

        // Equipment gets wash data only when the server sent equip info.
        if (toolData is EquipVO && auctionData.equipInfo != null)
        {
            PackUtil.SetEquipWashInfo(toolData as EquipVO, auctionData.equipInfo);
        }

		itemImage.Value  = toolData;
		itemNameText.text = ToolUtil.getItemNameWithColor(toolData);
        levelLabel.text = toolData.use_lvl.ToString();



    }

    /// <summary>
    /// Only the item icon and button are cleaned; the other fields are just nulled or left alone.
    /// </summary>
    public override void clean()
    {
        if (moneyIcon != null) moneyIcon = null;
        if (moneyIcon2 != null) moneyIcon2 = null;
        if (itemImage != null) itemImage.Clean();
        if (bg != null)
        {
            bg = null;
        }
        if (buyBtn != null) { buyBtn.Clean(); buyBtn = null; }

    }
}
