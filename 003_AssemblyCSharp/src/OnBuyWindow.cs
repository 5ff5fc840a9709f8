/*
 * Single-instance popup for buying from an auction listing. getInstance creates the window's
 * GameObject on first use, and OnStart builds the widgets. showWindow stores the ToolVO and fills
 * the widgets from its auctionData shortly afterwards. The quantity input recomputes the total
 * cost whenever it changes. The buy button first opens a confirmation alert, and only that alert's
 * confirm callback sends "sAuctionOnBuy" and closes the window; destroy then clears the static
 * instance.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using PureMVC.Patterns;

public class OnBuyWindow :Window{
    public static OnBuyWindow instance;
    ToolImage itemImage;
    UILabel itemNameText;
    UILabel numText;
    NumTextInput numInput;
    UISlicedSprite moneyIcon;
    UISlicedSprite moneyIcon2;
    UILabel costPerPriceText;
    UILabel costTotalPriceText;
    /// <summary>
    /// The item being bought. Every price, count, currency and listing index the window shows or
    /// sends is read from its auctionData.
    /// </summary>
    ToolVO data;
    public UIEventListener.VoidDelegate onClick;
    protected BoxCollider collider;
    private UILabel title;
    private UISprite titleBg;
    private UISprite Bg;
    private UISprite cutoff;
    
	// Use this for initialization
	protected override void OnStart () {
        initUI();
	}
    protected void initUI()
    {
        setSize(355,360);
        setBGStyle("defaultBaseboard7");
        Bg = UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard2",176,-180,null,null,0);
		Bg.SetDimensions(322,315);
		Bg.depth = 0;
		Bg.name = "Bg";

        cutoff = UICreate.createUISprite(Bg.gameObject, "cutoffRule", 0, 160 - 150, null, null, 0);
		cutoff.SetDimensions(280,2);
		cutoff.depth = 1;

        titleBg = UICreate.createUISprite(imageContain.gameObject, "titleBg2", 172, -50, null, null, 0);
		titleBg.name = "TitleBg";
		titleBg.depth = 1;
		titleBg.SetDimensions(296,36);

        title = UICreate.createColorLabel(titleBg.gameObject, LanUtil.getValue(100306), -25, 0, 100, 30, 20);
		title.fontSize = 22;
		title.depth = 2;

        #region 初始化背包物品信息
        GameObject itemImageObject = new GameObject();
        itemImage = itemImageObject.AddComponent<ToolImage>();
        itemImageObject.name = "itemImage";
        itemImageObject.transform.parent = content.transform;
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(75, -70, 0);
        itemImage.setPackImageDepth(3);
        itemImage.showItemCount = false;
		
        itemNameText = UICreate.createLabel(content,"",125,-53,100,30,20);
        itemNameText.name = "itemNameText";
        itemNameText.pivot = UIWidget.Pivot.Left;
        #endregion

        #region 初始化货币信息

        numText = UICreate.createLabel(content, LanUtil.getValue("100309"), 50, -140, 100, 30, 20);
        numText.pivot = UIWidget.Pivot.Left;
        numText.name = "numText";
        numInput = UICreate.CreateNumTextInput(content, "numInput", 155, 25, 95+15, -138, setTotalPrice);

        // Both currency icons start as type 3 and are switched to the listing's currency in setUI.
        moneyIcon = UICreate.createMoneyIcon(gameObject, 3, (100+15), -228, -0.01f);
        moneyIcon2 = UICreate.createMoneyIcon(gameObject, 3, (100+15), -258, -0.01f);

        costPerPriceText = UICreate.createLabel(content, LanUtil.getValue("100308"), 50, -180, 100, 30, 20);
		costPerPriceText.pivot = UIWidget.Pivot.Left;
        costPerPriceText.name = "costPerPriceText";

        costTotalPriceText = UICreate.createLabel(content, LanUtil.getValue("100307"), 50, -210, 100, 30, 20);
		costTotalPriceText.pivot = UIWidget.Pivot.Left;
        costTotalPriceText.name = "costTotalPriceText";
        #endregion

        #region 初始化按钮
        Button buyButton = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        buyButton.setText(LanUtil.getValue("100310"));
        buyButton.setLocation(175, -250, -10);
        buyButton.setSize(100, 50);
        buyButton.setDepth(2);
        buyButton.onClick = onBtnClick;
        #endregion
    }

    public void showWindow(ToolVO Value)
    {
        this.show();
        this.data = Value;
        // setUI is called by name through MonoBehaviour.Invoke 0.1 seconds later, so renaming
        // setUI breaks this call without any compile error.
        base.Invoke("setUI", 0.1f);
    }

    private void setUI()
    {
        itemImage.Value = this.data;
        itemNameText.text = ToolUtil.getItemNameWithColor(this.data);
        numText.text = LanUtil.getValue("100309");
        numInput.text = data.auctionData.counts;
        // The input starts at the full listed count and is given that count as its maximum.
        numInput.setMax(data.auctionData.counts);
        moneyIcon.spriteName = "money_" + data.auctionData.moneyType;
        moneyIcon.SetDimensions(25, 25);
        moneyIcon2.spriteName = "money_" + data.auctionData.moneyType;
        moneyIcon2.SetDimensions(25, 25);
        costPerPriceText.text = LanUtil.getValue("100308") + "     " + data.auctionData.price.ToString();
        // Example: a listing of 4 items at 50 each shows a total of 200.
        costTotalPriceText.text = LanUtil.getValue("100307") + "     " + (data.auctionData.price * data.auctionData.counts).ToString();
    }

    private void onBtnClick(GameObject gameObject)
    {
        // The confirmation text is built from the cost for the currently entered quantity, the
        // currency name indexed by moneyType, the coloured item name and the quantity. sendBuyNoti
        // runs only if the player confirms.
        MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100311"),data.auctionData.price * numInput.text,MoneyConfig.MONEY_TYPE_ARR[data.auctionData.moneyType],"",ToolUtil.getItemNameWithColor(data),numInput.text),sendBuyNoti,LanUtil.getValue(105801),null,0,false,24,400,250);
    }

    private void setTotalPrice()
    {
        // Runs on each change of the quantity input, multiplying it by the listing's per-unit
        // price.
        costTotalPriceText.text = LanUtil.getValue("100307") + "     " + (data.auctionData.price * numInput.text).ToString();
    }
    private void sendBuyNoti()
    {
        Hashtable bodyObject = new Hashtable();
        bodyObject.Add("market_index",data.auctionData.market_index);
        bodyObject.Add("id",data.auctionData.id);
        // The count sent is the entered quantity, not the listed count.
        bodyObject.Add("count",numInput.text);
        AppFacade.getInstance().SendNotification("sAuctionOnBuy", bodyObject);
        destroy();
    }
    public override void destroy()
    {
        base.destroy();
        itemImage.Clean();
        title.text = "";
        title = null;
        cutoff = null;
        titleBg = null;
		Bg = null;
        // Cleared so getInstance creates a new window next time instead of returning this
        // destroyed one.
        instance = null;
    }

    /// <summary>
    /// Returns the existing window if there is one; otherwise builds a new GameObject carrying it.
    /// </summary>
    public static OnBuyWindow getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<OnBuyWindow>();
            go.name = "OnBuyWindow";
        }
        return instance;
    }
}
