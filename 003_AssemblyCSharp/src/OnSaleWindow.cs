/*
 * Single-instance popup for listing an item from the player's bag on the auction. On start it
 * builds its widgets and registers an OnSaleWindowMediator. showWindow then requests the item's
 * last sale prices with "sGetLastAuctionPrice", and the widgets are filled only when the mediator
 * hands the reply to setLastPrice. The player picks copper or gold, a quantity capped at the bag
 * count and a unit price. The sell button validates these and sends "sAuctionOnSale", and destroy
 * unregisters the mediator and clears the static instance.
 */
using UnityEngine;
using System.Collections;
using System;
using AssemblyCSharp;
using PureMVC.Patterns;
using Proto;

public class OnSaleWindow : Window
{
    public static OnSaleWindow instance;
    OnSaleWindowMediator mediator;
    ToolImage itemImage;
    UILabel itemNameText;
    CheckBox copperBox;
    CheckBox goldBox;
    UILabel numText;
    NumTextInput numInput;
    UILabel costPerPriceText;
    NumTextInput priceInput;
    UILabel costTotalPriceText;
    CheckBox broadcastBox;
    /// <summary>
    /// The last sale price for each currency and the tax value, all taken from the server reply.
    /// The prices seed the price input whenever a currency is chosen.
    /// </summary>
    int lastCopper = 0;
    int lastGold = 0;
    int tax = 0;
    ToolVO _data;
    UILabel titleLabel;
    UISprite titleBg;
    UISprite onSaleBG;
    UISprite cutoff;
    UILabel tipLabel;
    // Use this for initialization
    protected override void OnStart()
    {
        initUI();
        // Without this registration, the price reply would never reach setLastPrice and the window
        // would stay unfilled.
        mediator = new OnSaleWindowMediator(this);
        gameObject.name = "OnSaleWindow";
        AppFacade.getInstance().RegisterMediator(mediator);
    }

    protected void initUI()
    {
        setSize(355,490);
        onSaleBG = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard2", 180, -240+4, null, null, 0);
        onSaleBG.SetDimensions(320,440);
        onSaleBG.name = "OnSaleBg";
        onSaleBG.depth = 0;


        titleBg = UICreate.createUISprite(imageContain.gameObject, "titleBg2", 171, -35, null, null, 0);
        titleBg.name = "TitleBg";
        titleBg.depth = 1;
        titleBg.SetDimensions(295,36);
        titleLabel = UICreate.createColorLabel(titleBg.gameObject, LanUtil.getValue(100321), -44, 0, 100, 30, 20);
        titleLabel.fontSize = 22;
        titleLabel.depth = 2;
        titleLabel.name = "titleLabel";
        #region 初始化背包物品信息
        GameObject itemImageObject = new GameObject();
        itemImage = itemImageObject.AddComponent<ToolImage>();
        itemImageObject.name = "itemImage";
        itemImage.ShowSingleGrid = true;
        itemImageObject.layer = content.layer;
        itemImageObject.transform.parent = content.transform;
        itemImage.setSize(68, 68);
        itemImage.setPackImageDepth(2);
        itemImage.setLocation(80, -50, 0);
        itemImage.showItemCount = false;

        itemNameText = UICreate.createLabel(content, "", 125, -50, 100, 30, 20);
        itemNameText.name = "itemNameText";
        itemNameText.pivot = UIWidget.Pivot.Left;
        itemNameText.depth = 1;
        #endregion
    
        #region 初始化货币信息
        cutoff = UICreate.createUISprite(content, "cutoffRule", 0 + 173, -100, null, null, 0);
        cutoff.depth = 1;
        cutoff.SetDimensions(300, 2);
        cutoff.name = "Cutoff";

         copperBox = UICreate.createCheckBox(content,"checkbox",0,0);
        copperBox.setLocation(90, -125, 0);
        copperBox.transform.localScale = new Vector3(120, 22, 1);
        copperBox.setText(MoneyConfig.MONEY_TYPE_ARR[1]);
        copperBox.groupName = "AuctionOnSaleWindowMoneyType";
        copperBox.name = "copperBox";
        // Choosing a currency replaces the unit price with that currency's last price and
        // recomputes the total.
        copperBox.onStateChange = onCopperclick;
        goldBox = UICreate.createCheckBox(content,"checkbox",0,0);
        goldBox.setLocation(200, -125, 0);
        goldBox.transform.localScale = new Vector3(120, 22, 1);
        goldBox.setText(MoneyConfig.MONEY_TYPE_ARR[3]);
        goldBox.groupName = "AuctionOnSaleWindowMoneyType";
        goldBox.name = "goldBox";
        goldBox.onStateChange = onGoldclick;
        numText = UICreate.createLabel(content, LanUtil.getValue("100309"), 50, -165, 100, 30, 20);
        numText.pivot = UIWidget.Pivot.Left;
        numText.name = "numText";

        // Both inputs share setTotalPrice as their change callback.
        numInput = UICreate.CreateNumTextInput(content, "numInput", 160, 30, 100, -165, setTotalPrice);

        costPerPriceText = UICreate.createLabel(content, LanUtil.getValue("100308"), 50, -200, 100, 30, 20);
        costPerPriceText.pivot = UIWidget.Pivot.Left;
        costPerPriceText.name = "costPerPriceText";
        priceInput = UICreate.CreateNumTextInput(content, "priceInput", 160, 30, 100, -200, setTotalPrice);

        costTotalPriceText = UICreate.createLabel(content, LanUtil.getValue("100307"), 50, -230, 100, 30, 20);
        costTotalPriceText.pivot = UIWidget.Pivot.Left;
        costTotalPriceText.name = "costTotalPriceText";

        broadcastBox = UICreate.createCheckBox(content, "checkbox", 0, 0);
        broadcastBox.setLocation(60, -265, 0);
        broadcastBox.transform.localScale = new Vector3(120, 22, 1);
        #endregion

        #region 初始化按
        Button onSaleButton = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        onSaleButton.setText(LanUtil.getValue("100203"));
        onSaleButton.setLocation(87, -315, -10);
        onSaleButton.setSize(104, 52);
        onSaleButton.setDepth(2);
        onSaleButton.onClick = onBtnClick;

        Button cancelButton = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        cancelButton.setText(LanUtil.getValue("100204"));
        cancelButton.setLocation(255, -315, -10);
        cancelButton.setSize(104, 52);
        cancelButton.setDepth(2);
        cancelButton.onClick = onCancelBtnClick;
        #endregion
        // Shows the tax text once the server reply supplies it.
        tipLabel = UICreate.createBlackLabel(content, "",60, -370, 100, 30, 20);
        tipLabel.alignment = NGUIText.Alignment.Center;
        tipLabel.depth = 5;
        tipLabel.name = "tipLabel";
    }

    public override void destroy()
    {
        base.destroy();
        if (titleLabel!=null)
        {
            titleLabel.text = "";
            titleLabel = null;
        }
        if (onSaleBG != null)
        {
            onSaleBG = null;
        }
        
        titleBg = null;
        cutoff = null;
        if (itemImage != null)
        {
            itemImage.Clean();
            itemImage = null;
        }
        if(priceInput!=null)
        {
            priceInput = null;
        }
        if(numInput!=null)
        {
            numInput = null;
        }
        instance = null;
        // Removing the mediator by name stops further price replies from being routed to this
        // destroyed window.
        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
        
    }

    public void showWindow(ToolVO Value)
    {
        this.show();
        this._data = Value;
        Hashtable reqObj = new Hashtable();
        reqObj.Add("item_id",_data.id);
        // No widgets are filled here; setUI runs from setLastPrice when the reply for this item_id
        // comes back.
        AppFacade.getInstance().SendNotification("sGetLastAuctionPrice",reqObj);
    }

    private void setUI()
    {
        // Copper is preselected, so the price input starts at lastCopper. For example, a
        // lastCopper of 15 with 4 items in the stack gives a total of 60.
        copperBox.Selected = true;
        itemImage.Value = this._data;
        itemNameText.text = ToolUtil.getItemNameWithColor(this._data);
        UISprite money = UICreate.createUISprite(broadcastBox.gameObject, "money_0", 58, 0, null, null, 0);money.depth = 2;
        broadcastBox.setText("20      "+ LanUtil.getValue(100323));
        numInput.text = _data.counts;
        // The quantity starts at the count of this bag stack and is limited to it.
        numInput.setMax(_data.counts);
        costPerPriceText.text = LanUtil.getValue("100308");
        priceInput.text = copperBox.Selected ? lastCopper : lastGold;
        costTotalPriceText.text = LanUtil.getValue("100307") + ((copperBox.Selected?lastCopper:lastGold) * _data.counts).ToString();
        // The tax value from the reply is formatted into a localized tip.
        tipLabel.text = string.Format(LanUtil.getValue(100322),tax);
    }

    /// <summary>
    /// The state argument is ignored: the handler applies the copper price whenever it fires, and
    /// onGoldclick does the same for gold.
    /// </summary>
    private void onCopperclick(bool state)
    {
        priceInput.text = lastCopper;
        costTotalPriceText.text = LanUtil.getValue("100307") + (lastCopper * Convert.ToInt32(numInput.text)).ToString();
    }

    private void onGoldclick(bool state)
    {
        priceInput.text = lastGold;
        costTotalPriceText.text = LanUtil.getValue("100307") + (lastGold * Convert.ToInt32(numInput.text)).ToString();
    }

    private void onBtnClick(GameObject gameObject)
    {
        // Example: a unit price of 1 or a quantity of 0 shows an alert and sends nothing. The
        // minimum accepted is a price of 2 and a quantity of 1.
        if(Convert.ToInt32(priceInput.text) < 2 || Convert.ToInt32(numInput.text) < 1)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(100324));
            return;
        }
        Hashtable bodyObject = new Hashtable();
        bodyObject.Add("sale_type", 0);
        // Gold (3) is sent whenever copper is not selected.
        bodyObject.Add("money_type", copperBox.Selected?1:3);
        bodyObject.Add("money_amount", priceInput.text);
        // The bag slot index identifies which stack is listed, and the count sent may be less than
        // the whole stack.
        bodyObject.Add("item_index", _data.index);
        bodyObject.Add("count", numInput.text);
        bodyObject.Add("broadcast", Convert.ToInt32(broadcastBox.Selected));
        AppFacade.getInstance().SendNotification("sAuctionOnSale", bodyObject);
        // The window closes immediately after sending, without waiting for a reply.
        destroy();
    }

    private void onCancelBtnClick(GameObject gameObject)
    {
        destroy();
    }

    private void setTotalPrice()
    {
        // Re-reads the bag on each edit, so a quantity above the current stack size is pulled back
        // to it. Example: typing 8 with 5 in the bag resets the input to 5, and a price of 10 then
        // shows a total of 50.
        if(Convert.ToInt32(numInput.text) > PackListUtil.getInstance().getVoInBag(_data.id).counts)
        {
            numInput.text = PackListUtil.getInstance().getVoInBag(_data.id).counts;
        }
        costTotalPriceText.text = LanUtil.getValue("100307") + (priceInput.text  * numInput.text).ToString();
    }

    public void setLastPrice(object data)
    {
        Hashtable tempData = data as Hashtable;
        // The direct (int) casts need each value boxed as an int. A missing key, or a value of
        // another numeric type, makes the cast throw.
        lastCopper = (int)tempData["last_copper"];
        lastGold = (int)tempData["last_gold"];
        tax = (int)tempData["tax"];
        // setUI is reached only through here, so the window is refilled once per price reply.
        setUI();
    }


    /// <summary>
    /// Returns the live window, or builds a GameObject with a new one when none exists; destroy
    /// resets the field.
    /// </summary>
    public static OnSaleWindow getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<OnSaleWindow>();
            go.name = "OnSaleWindow";
        }
        return instance;
    }



}
