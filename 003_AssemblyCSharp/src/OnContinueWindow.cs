/*
 * Single-instance popup for putting an existing auction listing up again, possibly with a new
 * price, currency and broadcast choice. OnStart builds the widgets. showWindow stores the ToolVO
 * and fills the widgets 0.1 seconds later through setUI, which preselects the listing's currency
 * and price. Editing the price recomputes the total for the unchanged count. The confirm button
 * sends "sContinueAuctionItem" with the chosen terms before destroying the window, while cancel
 * only destroys it.
 */
using UnityEngine;
using System.Collections;
using System;
using AssemblyCSharp;
using PureMVC.Patterns;
using Proto;

public class OnContinueWindow : Window
{
    /// <summary>
    /// getInstance returns this window while the field is not null.
    /// </summary>
    static OnContinueWindow instance;
    ToolImage itemImage;
    UILabel itemNameText;
    CheckBox copperBox;
    CheckBox goldBox;
    UILabel numText;
    UILabel costPerPriceText;
    NumTextInput priceInput;
    UILabel costTotalPriceText;
    CheckBox broadcastBox;
    /// <summary>
    /// The listing being renewed. Its auctionData supplies the index, count, price and current
    /// currency.
    /// </summary>
    ToolVO data;
    UISprite titleSprite;
    UILabel titleLabel;
    UISprite onSaleBG;
    UISprite cutoff;
    // Use this for initialization
    protected override void OnStart()
    {
        initUI();
    }

    protected void initUI()
    {
        setSize(340,410);
        setBGStyle("defaultBaseboard7");
        onSaleBG = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard2", 170+3, -210+5, null, null, 0);
        onSaleBG.depth = 0;
        onSaleBG.SetDimensions(300,380);
        onSaleBG.name = "onSaleBG";
        cutoff = UICreate.createUISprite(onSaleBG.gameObject, "cutoffRule", 
            0, 67, null, null, 0);
        cutoff.depth = 1;
        cutoff.SetDimensions(282, 2);
        titleSprite = UICreate.createUISprite(imageContain.gameObject, "titleBg2", 172, -35, null, null, 0);
        titleSprite.SetDimensions(286,36);
        titleSprite.depth = 1;
        titleSprite.name = "TitleBg";
        titleLabel = UICreate.createColorLabel(titleSprite.gameObject, LanUtil.getValue(100315), -25, 0, 100, 30, 20);
        titleLabel.depth = 2;
        titleLabel.fontSize = 22;
        #region 初始化背包物品信息
        GameObject itemImageObject = new GameObject();
        itemImage = itemImageObject.AddComponent<ToolImage>();
        itemImageObject.name = "itemImage";
        itemImage.ShowSingleGrid = true;
        itemImageObject.layer = content.layer;
        itemImageObject.transform.parent = content.transform;
        itemImage.setSize(65,65);
        itemImage.setLocation(75, -50, 0);
        itemImage.showItemCount = false;

        itemNameText = UICreate.createLabel(content, "", 117, -45, 100, 30, 20);
        itemNameText.name = "itemNameText";
        itemNameText.pivot = UIWidget.Pivot.Left;
        #endregion

        #region 初始化货币信息
        copperBox = UICreate.createCheckBox(content,"checkbox",0,0);
        copperBox.setLocation(100, -110, 0);
        copperBox.transform.localScale = new Vector3(120,22,1);
        copperBox.setText(MoneyConfig.MONEY_TYPE_ARR[1]);
        // Copper and gold share one group name. In setUI and onBtnClick, money type 1 corresponds
        // to copperBox and type 3 to goldBox.
        copperBox.groupName = "AuctionOnSaleWindowMoneyType";
        copperBox.name = "copperBox";
        goldBox = UICreate.createCheckBox(content,"checkbox",0,0);
        goldBox.setLocation(185,-110,0);
        goldBox.transform.localScale = new Vector3(120, 22, 1);
        goldBox.setText(MoneyConfig.MONEY_TYPE_ARR[3]);
        goldBox.groupName = "AuctionOnSaleWindowMoneyType";
        goldBox.name = "goldBox";
        numText = UICreate.createLabel(content, LanUtil.getValue("100309"), 50-10, -145, 100, 30, 20);
        numText.pivot = UIWidget.Pivot.Left;
        numText.name = "numText";

        costPerPriceText = UICreate.createLabel(content, LanUtil.getValue("100308"), 50-10, -185, 100, 30, 20);
        costPerPriceText.pivot = UIWidget.Pivot.Left;
        costPerPriceText.name = "costPerPriceText";
        priceInput = UICreate.CreateNumTextInput(content, "priceInput", 130, 30, 95, -185, setTotalPrice);

        costTotalPriceText = UICreate.createLabel(content, LanUtil.getValue("100307"), 50-10, -220, 100, 30, 20);
        costTotalPriceText.pivot = UIWidget.Pivot.Left;
        costTotalPriceText.name = "costTotalPriceText";

        // Its label is set in setUI from a localized template filled with 20 and a second
        // localized string.
        broadcastBox = UICreate.createCheckBox(content, "checkbox", 0, 0);
        broadcastBox.setLocation(55, -317, 0);
        broadcastBox.transform.localScale = new Vector3(120, 22, 1);
        #endregion

        #region 初始化按
        Button continueButton = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        continueButton.setText(LanUtil.getValue("100203"));
        continueButton.setLocation(90, -265, -10);
        continueButton.setSize(85, 40);
        continueButton.styleName = "ButtonEquip";
        continueButton.setDepth(2);
        // Confirm sends the renewal request and closes the window.
        continueButton.onClick = onBtnClick;

        Button cancelButton = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        cancelButton.setText(LanUtil.getValue("100204"));
        cancelButton.setLocation(255, -265, -10);
        cancelButton.setSize(85, 40);
        cancelButton.setDepth(2);
        cancelButton.styleName = "ButtonEquip";
        cancelButton.onClick = onCancelBtnClick;
        #endregion
    }
    
    public void showWindow(ToolVO Value)
    {
        this.show();
        this.data = Value;
        // setUI is invoked by name 0.1 seconds later, so its method name must stay in step with
        // this string.
        base.Invoke("setUI", 0.1f);
    }

    private void setUI()
    {
        // Copper is selected first, then both boxes are set from the listing's money type. A type
        // other than 1 or 3 leaves neither box selected.
        copperBox.Selected = true;
        itemImage.Value = this.data;
        itemNameText.text = ToolUtil.getItemNameWithColor(this.data);
        copperBox.Selected = data.auctionData.moneyType == 1;
        goldBox.Selected = data.auctionData.moneyType == 3;
        broadcastBox.setText(string.Format(LanUtil.getValue("100312"), 20, LanUtil.getValue("107022")));
        // The count is shown as fixed text; only the price can be changed when renewing.
        numText.text = LanUtil.getValue("100309") + data.auctionData.counts.ToString();
        priceInput.text = data.auctionData.price;
        // Example: 10 items at 30 each show a total of 300.
        costTotalPriceText.text = LanUtil.getValue("100307") + (data.auctionData.price * data.auctionData.counts).ToString();
    }

    private void setTotalPrice()
    {
        // Runs whenever the price input changes, multiplying the new unit price by the listing's
        // unchanged count.
        costTotalPriceText.text = LanUtil.getValue("100307") + (priceInput.text * data.auctionData.counts).ToString();
    }

    private void onBtnClick(GameObject gameObject)
    {
        Hashtable bodyObject = new Hashtable();
        bodyObject.Add("market_index", data.auctionData.market_index);
        // Any state other than copper selected is sent as gold (3), including the case where
        // neither box is selected.
        bodyObject.Add("money_type", copperBox.Selected?1:3);
        bodyObject.Add("money_amount", priceInput.text);
        // The broadcast flag is sent as 1 or 0 rather than as a bool.
        bodyObject.Add("broadcast", Convert.ToInt32(broadcastBox.Selected));
        AppFacade.getInstance().SendNotification("sContinueAuctionItem", bodyObject);
        destroy();
    }

    private void onCancelBtnClick(GameObject gameObject)
    {
        destroy();
    }
    

    /// <summary>
    /// Returns the current window, or creates a new GameObject carrying one when the field is null.
    /// </summary>
    public static OnContinueWindow getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<OnContinueWindow>();
            go.name = "OnContinueWindow";
        }
        return instance;
    }

    /// <summary>
    /// Releases the title, background, divider and item image before the base window is torn down.
    /// The null check makes sure the item image is cleaned only once.
    /// </summary>
    public override void destroy()
    {
        titleLabel.text = "";
        titleLabel = null;
        titleSprite = null;
        onSaleBG = null;
        cutoff = null;
        if (itemImage != null)
        {
            itemImage.Clean();
            itemImage = null;
        }
        base.destroy();
    }
}
