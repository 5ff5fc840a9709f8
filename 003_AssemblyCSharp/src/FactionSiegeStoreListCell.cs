/*
 * Builds the cell's widgets in createChildren and then applies whatever value the cell already
 * holds. setMyData turns the shop entry into a ToolVO, which the icon shows and the buy button
 * hands to ShopBuyWindow. A click anywhere on the cell is passed on to the icon's own click.
 */
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Shows one siege-store ShopItemVO: icon, name, unit price and materials, and a buy button that
/// opens ShopBuyWindow on the siege route (setIsShopBuy(false), as ItemDetailWindow's siege-shop
/// button does), so the purchase goes out as "sFactionSiegeBuy". itemcell is the entry shown, so the
/// window can find the cell of an item a purchase reply updates and hand it setMyData.
/// </summary>
public class FactionSiegeStoreListCell : DragListCell
{
	public ShopItemVO itemcell;
	private ToolImage itemImage;
	private ToolVO toolData;
	private UILabel itemNameText;
	private UILabel itemPriceText;
	private UILabel materialText;
	private UISlicedSprite moneyIcon;
	private Button buyBtn;

	protected override void createChildren()
	{
		this.onClick = new UIEventListener.VoidDelegate(this.onAllClick);
		base.createChildren();
		UISprite bgImage = UICreate.createUISprite(gameObject, "defaultBaseboard11", 150f, 0f, null, null, 0);
		bgImage.SetDimensions(300, 196);
		bgImage.name = "bgImage";

		GameObject child = new GameObject();
		child.name = "itemImage";
		child.transform.parent = gameObject.transform;
		itemImage = child.AddComponent<ToolImage>();
		itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		itemImage.isCountLabelShow = false;
		itemImage.cellType = 4;
		itemImage.setLocation(30f, 5f, -1f);
		itemImage.setPackImageDepth(3);

		itemNameText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
		itemNameText.name = "itemNameText";
		itemNameText.pivot = UIWidget.Pivot.Center;
		itemNameText.depth = 2;
		itemNameText.transform.localPosition = new Vector3(150f, 72f);

		moneyIcon = UICreate.createMoneyIcon(gameObject, 3, 135f, 18f, -0.01f, 0);
		moneyIcon.SetDimensions(24, 24);
		moneyIcon.depth = 2;
		itemPriceText = UICreate.createBlackLabel(gameObject, "", 0, 0, 100, 30, 20);
		itemPriceText.name = "itemPriceText";
		itemPriceText.pivot = UIWidget.Pivot.Left;
		itemPriceText.depth = 2;
		itemPriceText.transform.localPosition = new Vector3(152f, 18f, 0f);

		materialText = UICreate.createBlackLabel(gameObject, "", 0, 0, 160, 20, 18);
		materialText.name = "materialText";
		materialText.pivot = UIWidget.Pivot.TopLeft;
		materialText.overflowMethod = UILabel.Overflow.ResizeHeight;
		materialText.depth = 2;
		materialText.transform.localPosition = new Vector3(120f, -5f, -1f);

		buyBtn = UICreate.createButton(gameObject, "buyBtn", 0, 0, 104, 50, 24);
		buyBtn.name = "buyBtn";
		buyBtn.setText(LanUtil.getValue("100906"));
		buyBtn.setLocation(240, -65, -1);
		buyBtn.setDepth(3);
		buyBtn.onClick = onBuyClick;
		// Applies a value bound before the widgets existed; setMyData skips the drawing while
		// itemImage is null.
		setData(data);
	}

	protected override void setData(object v)
	{
		// A value that is not a ShopItemVO is ignored, and the cell keeps showing its previous
		// entry.
		if (v is ShopItemVO)
			setMyData(v as ShopItemVO);
	}

	public void setMyData(ShopItemVO vo)
	{
		// itemcell is stored before the widget check, so the window can still find this cell by
		// its item.
		itemcell = vo;
		if (itemImage == null)
			return;
		// This is a fresh pack VO overlaid with the shop's bind flag and count; it also carries
		// the shop entry itself.
		toolData = MoreUtil.PackVo(vo.id);
		toolData.bind = vo.bind;
		toolData.counts = vo.counts;
		toolData.shopData = vo;
		itemImage.Value = toolData;
		itemNameText.text = toolData.name;
		moneyIcon.spriteName = "money_" + vo.moneyType;
		// A price of 0 hides the coin and blanks the text, which suits an item paid for only in
		// materials.
		moneyIcon.gameObject.SetActive(vo.price != 0);
		itemPriceText.text = vo.price != 0 ? vo.price.ToString() : "";
		string materials = "";
		// Each material is an ArrayList of item id and count; an entry with count 5 prints as the
		// item name followed by "x5", and entries are joined by newlines. A null materialArr
		// leaves the text empty.
		for (int i = 0; vo.materialArr != null && i < vo.materialArr.Count; i++)
		{
			System.Collections.ArrayList material = vo.materialArr[i] as System.Collections.ArrayList;
			materials += (i > 0 ? "\n" : "") + MoreUtil.PackVo(material[0].ToString()).name + "x" + material[1];
		}
		materialText.text = materials;
	}

	private void onBuyClick(GameObject go)
	{
		// toolData is still null until setMyData has run with widgets in place, so an earlier
		// click does nothing.
		if (toolData != null)
		{
			ShopBuyWindow.getInstance().showWindow(toolData);
			ShopBuyWindow.getInstance().setIsShopBuy(false);
		}
	}

	private void onAllClick(GameObject go)
	{
		itemImage.OnClick();
	}
}
