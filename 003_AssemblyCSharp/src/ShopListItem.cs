/*
 * A DragList cell that draws one ShopItemVO: background, money icon, item image, name, price and
 * material lines. createChildren builds the widgets, and setData refills them for each item the
 * list assigns to the cell. setData picks the price display from the first nonzero of price,
 * aifuben_price, exploit and reputation. For the last three it sets counts to how many the player
 * can afford, and that count passes into the ToolVO the item image and buy window use. A click
 * anywhere on the cell is forwarded to the item image.
 */
using AssemblyCSharp;
using System.Collections;
using UnityEngine;

public class ShopListItem : DragListCell
{
    private UISprite bgImage;
    private ToolImage itemImage;
    private UILabel itemNameText;
    private UILabel materialText;
    private UILabel itemPriceText;
    private Button buyBtn;
    private Button buyBackBtn;
    private ToolVO toolData;
    public ShopItemVO itemData;
    private UISlicedSprite moneyIcon;
    private UISprite zhuguangSprite;

    public ShopListItem()
    {
    }

    /// <summary>
    /// Drops the reference to zhuguangSprite before the base cleanup.
    /// </summary>
    public override void clean()
    {
        if (this.zhuguangSprite != null)
        {
            this.zhuguangSprite = null;
        }
        base.clean();
    }

    protected override void createChildren()
    {
        // Routes clicks on the whole cell to onAllClick.
        this.onClick = new UIEventListener.VoidDelegate(this.onAllClick);
        base.createChildren();
        this.bgImage = UICreate.createUISprite(base.gameObject, "defaultBaseboard11", 85f, -75f, null, null, 0);
        this.bgImage.SetDimensions(220, 145);
        this.bgImage.name = "bgImage";
        this.bgImage.depth = 0;
        this.moneyIcon = UICreate.createMoneyIcon(base.gameObject, 3, 97f, -67f, -0.01f, 0);
        this.moneyIcon.SetDimensions(24, 24);
        this.moneyIcon.depth = 2;
        // The item image lives on its own child GameObject parented under the cell, so it moves
        // with the cell.
        GameObject child = new GameObject();
        this.itemImage = child.AddComponent<ToolImage>();
        child.name = "itemImage";
        child.transform.parent = base.gameObject.transform;
        this.itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        this.itemImage.setPackImageDepth(3);
        this.itemImage.isCountLabelShow = false;
        this.itemImage.setLocation(40f, -85f, -1f);
        this.itemPriceText = UICreate.createBlackLabel(base.gameObject, "", 0, 0, 100, 30, 20);
        this.itemPriceText.name = "itemPriceText";
        // Left pivot lets the price digits grow rightward from beside the money icon.
        this.itemPriceText.pivot = UIWidget.Pivot.Left;
        this.itemPriceText.transform.localPosition = new Vector3(115f, -70f, 0f);
        this.itemPriceText.depth = 2;
        this.materialText = UICreate.createBlackLabel(base.gameObject, "", 0, 0, 100, 30, 20);
        this.materialText.name = "materialText";
        this.materialText.pivot = UIWidget.Pivot.TopLeft;
        this.materialText.multiLine = true;
        this.materialText.SetDimensions(100, 20);
        // ResizeHeight lets the label grow downward as setData appends one line per material.
        this.materialText.overflowMethod = UILabel.Overflow.ResizeHeight;
        this.materialText.depth = 2;
        this.materialText.transform.localPosition = new Vector3(80f, -85f, -1f);
        this.itemNameText = UICreate.createLabel(base.gameObject, "", 0, 0, 100, 30, 20);
        this.itemNameText.name = "itemNameText";
        this.itemNameText.pivot = UIWidget.Pivot.Center;
        this.itemNameText.depth = 2;
        this.itemNameText.transform.localPosition = new Vector3(90f, -30f);
    }

    /// <summary>
    /// Expects a ShopItemVO. Buyback entries use cell type 6 with the stack count shown; all others
    /// use type 4 with it hidden.
    /// </summary>
    protected override void setData(object v)
    {
        this.itemData = v as ShopItemVO;
        if (this.itemData.shopType == int.Parse(ShopConfig.BUYBACK))
        {
            this.itemImage.cellType = 6;
            this.itemImage.showItemCount = true;
        }
        else
        {
            this.itemImage.cellType = 4;
            this.itemImage.showItemCount = false;
        }
        if (this.itemData.price != 0)
        {
            this.moneyIcon.spriteName = "money_" + this.itemData.moneyType;
            // The shown total is unit price times counts, for example 20 times 3 gives 60.
            this.itemPriceText.text = (this.itemData.price * this.itemData.counts).ToString();
            this.moneyIcon.gameObject.SetActive(true);
            this.itemPriceText.gameObject.SetActive(true);
            this.materialText.transform.localPosition = new Vector3(80f, -95f, 0f);
        }
        else if (this.itemData.aifuben_price != 0)
        {
            this.moneyIcon.spriteName = "money_4";
            this.itemPriceText.text = (this.itemData.aifuben_price * this.itemData.counts).ToString();
            this.moneyIcon.gameObject.SetActive(true);
            this.itemPriceText.gameObject.SetActive(true);
            this.materialText.transform.localPosition = new Vector3(80f, -95f, 0f);
            // Sets counts to how many units the score affords, using integer division: a score of
            // 250 at 100 each gives 2. A result of 0 is raised to 1. The branch runs only when
            // aifuben_price is nonzero, so the divisor is never zero.
            this.itemData.counts = (int)PlayerData.getInstance().data.moneyData.score / this.itemData.aifuben_price;
            if (this.itemData.counts <= 0)
            {
                this.itemData.counts = 1;
            }
        }
        else if (this.itemData.exploit != 0)
        {
            this.moneyIcon.gameObject.SetActive(false);
            // Exploit and reputation prices hide the money icon and put the currency label text in
            // front of the number instead.
            this.itemPriceText.transform.localPosition = new Vector3(80f, -58f, 0f);
            this.itemPriceText.text = LanUtil.getValue(106707) + this.itemData.exploit.ToString();
            this.itemPriceText.gameObject.SetActive(true);
            this.materialText.transform.localPosition = new Vector3(80f, -95f, 0f);
            // Same affordable count for exploit: 7 exploit at 3 each gives 2, and 0 is raised to
            // 1.
            this.itemData.counts = PlayerData.getInstance().data.moneyData.exploit / this.itemData.exploit;
            if (this.itemData.counts <= 0)
            {
                this.itemData.counts = 1;
            }
        }
        else if (this.itemData.reputation != 0)
        {
            this.moneyIcon.gameObject.SetActive(false);
            this.itemPriceText.transform.localPosition = new Vector3(80f, -58f, 0f);
            this.itemPriceText.text = LanUtil.getValue(110369) + this.itemData.reputation.ToString();
            this.itemPriceText.gameObject.SetActive(true);
            this.materialText.transform.localPosition = new Vector3(80f, -95f, 0f);
            // The quotient is cast to int after dividing; 0 is again raised to 1.
            this.itemData.counts = (int)(PlayerData.getInstance().data.moneyData.reputation / this.itemData.reputation);
            if (this.itemData.counts <= 0)
            {
                this.itemData.counts = 1;
            }
        }
        else
        {
            // With no price of any kind, the icon and price are hidden and the materials move up
            // to -65.
            this.moneyIcon.gameObject.SetActive(false);
            this.itemPriceText.gameObject.SetActive(false);
            this.materialText.transform.localPosition = new Vector3(80f, -65f, 0f);
        }
        // A fresh ToolVO for the item id carries this entry's bind state, count and the
        // ShopItemVO, so the buy window and the buyback click can read them.
        this.toolData = MoreUtil.PackVo(this.itemData.id);
        this.toolData.bind = this.itemData.bind;
        this.toolData.counts = this.itemData.counts;
        this.toolData.shopData = this.itemData;
        this.itemImage.Value = this.toolData;
        this.itemNameText.text = this.toolData.name;
        this.itemImage.setPackImageDepth(2);
        // Cleared before rebuilding because the cell is reused for other items.
        this.materialText.text = "";
        for (int i = 0; i < this.itemData.materialArr.Count; i++)
        {
            // The points shop never lists materials. Otherwise each material becomes "name" + "x"
            // + amount, with a newline between entries but not after the last, for example
            // "Ax3\nBx1".
            if (this.itemData.shopType != int.Parse(ShopConfig.POINTS))
            {
                this.materialText.text = this.materialText.text + MoreUtil.PackVo((this.itemData.materialArr[i] as ArrayList)[0].ToString()).name + "x" + (this.itemData.materialArr[i] as ArrayList)[1].ToString();
                if (i < (this.itemData.materialArr.Count - 1))
                {
                    this.materialText.text = this.materialText.text + "\n";
                }
            }
        }
    }

    /// <summary>
    /// Opens the buy window for the ToolVO built in setData.
    /// </summary>
    private void onBuyClick(GameObject gameObject)
    {
        ShopBuyWindow.getInstance().showWindow(this.toolData);
    }

    private void onBuyBackClick(GameObject gameObject)
    {
        // Posts "sBuyback" with the entry's index, which ShopProxy.sBuyback places in the request.
        AppFacade.getInstance().SendNotification("sBuyback", this.toolData.shopData.index);
    }

    private void onAllClick(GameObject gameObject)
    {
        this.itemImage.OnClick();
    }
}
