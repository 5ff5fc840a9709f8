/*
 * Shows a single shared purchase dialog for one shop item and sends the confirmed order.
 * showWindow stores the ToolVO, and 0.1 seconds later setUI fills in the icon, name, quantity,
 * unit and total cost in the currency chosen by shop type, and any material cost. Each quantity
 * edit calls setTotalPrice, which lowers the quantity to what the player's currency and bag
 * materials cover. The confirm button checks the quantity, destroys the dialog and opens a MyAlert
 * confirmation. Its callback, sendBuyNoti, sends the order as a Hashtable to "sBuyNpcShopItem", or
 * to "sFactionSiegeBuy" after setIsShopBuy(false).
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
public class ShopBuyWindow : Window
{

    /// <summary>
    /// Created lazily by getInstance on a new GameObject and reused afterwards.
    /// </summary>
    private static ShopBuyWindow instance;
    private UILabel itemNameText;
	private ToolImage itemImage;
    private UILabel numText;
    private NumTextInput numInput;
    private UISprite cutoffRule;
	protected UISlicedSprite inputBg;
    private UILabel costPerPriceText;
    private UILabel costMaterialText;
    private UILabel costTotalPriceText;
    /// <summary>
    /// Set by showWindow; setUI, setTotalPrice, onBtnClick and sendBuyNoti all read it, so
    /// showWindow must run first.
    /// </summary>
    private ToolVO data;
	public UIEventListener.VoidDelegate onClick;
	protected BoxCollider collider;

    private bool isShopBuy = true;//whether the purchase goes to the NPC shop or the faction siege shop
    public ShopBuyWindow()
	{

	}
	protected override void OnStart (){
		initUI ();
	}

	protected void initUI(){
        setSize(366, 384);
		//白色背景底板
        UISprite itemBg = UICreate.createUISprite(this.content, "defaultBaseboard2", 185, -115);
        itemBg.SetDimensions(322, 280);
		//横分割线
        cutoffRule = UICreate.createUISprite(this.content, "cutoffRule", 185, -90);
        cutoffRule.name = "cutoffRule";
        cutoffRule.SetDimensions(300, 2);
        cutoffRule.depth = 1;
		//图标
        GameObject go = new GameObject();
        itemImage = go.AddComponent<ToolImage>();
        itemImage.name = "itemImage";
        go.layer = content.layer;
        go.transform.parent = this.content.transform;
		itemImage.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(72, -35, 0);
        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;
		//名字
        itemNameText = UICreate.createLabel(this.content, "", 110, -35, 100, 30, 20);
        itemNameText.name = "itemNameText";
        itemNameText.pivot = UIWidget.Pivot.Left;
        itemNameText.depth = 1;
		//数量
		numText = UICreate.createLabel(this.content, LanUtil.getValue("100309"), 45, -155, 100 , 30, 20);
		numText.pivot = UIWidget.Pivot.Left;
		numText.name = "numText";
        numText.depth = 1;

		// setTotalPrice is handed to the input as its callback, so quantity edits re-clamp and
		// re-price.
		numInput = UICreate.CreateNumTextInput (content, "numInput", 130, 25, 93, -155, setTotalPrice);
		//单价
		costPerPriceText = UICreate.createLabel(this.content, LanUtil.getValue("100308"), 45, -115, 100 , 30, 20);
		costPerPriceText.pivot = UIWidget.Pivot.Left;
		costPerPriceText.name = "costPerPriceText";
		//总价
		costTotalPriceText = UICreate.createLabel(this.content, LanUtil.getValue("100307"), 45, -195, 100 , 30, 20);
		costTotalPriceText.pivot = UIWidget.Pivot.Left;
        costTotalPriceText.name = "costTotalPriceText";
		//扣除物品
        costMaterialText = UICreate.createLabel(this.content, HtmlUtil.Color(LanUtil.getValue("100505"), HtmlUtil.black), 40, -230, 100, 30, 20);
        costMaterialText.name = "costMaterialText";
        costMaterialText.gameObject.SetActive(false);

		//确定购买
        Button btn = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
        btn.setText(LanUtil.getValue("100310"));
        btn.setSize(104, 52);
        btn.setLocation(185, -290, -10);
        btn.onClick = this.onBtnClick;
	}

	public void showWindow(ToolVO Value){
        this.show();
        this.data = Value;
        // setUI runs 0.1 seconds after show rather than immediately. It reads data at that moment,
        // so a second showWindow within the delay makes both runs show the newer item.
        Invoke("setUI", 0.1f);
	}
	//设置显示内容
	private void setUI(){
        itemImage.Value = this.data;
        numText.text = LanUtil.getValue("100309");
        // The quantity starts at the item's configured count from shopData.counts.
        this.numInput.text = data.shopData.counts;
        itemNameText.text = ToolUtil.getItemNameWithColor(this.data);

        // Shop types 108 (EXPLOIT), 109 (REPUTATION) and 107 (POINTS) price in exploit, reputation
        // and aifuben_price; every other type uses price. The total multiplies by data.counts, not
        // the input: price 20 with counts 3 shows 60.
        if (data.shopData.shopType != int.Parse(ShopConfig.EXPLOIT) && data.shopData.shopType != int.Parse(ShopConfig.REPUTATION)
            && data.shopData.shopType != int.Parse(ShopConfig.POINTS))
        {
            costPerPriceText.text = LanUtil.getValue("100308") + data.shopData.price;
            costTotalPriceText.text = LanUtil.getValue("100307") + data.shopData.price * data.counts;
        }
        else
        {
            if (data.shopData.shopType == int.Parse(ShopConfig.REPUTATION))
            {
                costPerPriceText.text = LanUtil.getValue("100308") + data.shopData.reputation;
                costTotalPriceText.text = LanUtil.getValue("100307") + data.shopData.reputation * data.counts;
            }
            else if (data.shopData.shopType == int.Parse(ShopConfig.EXPLOIT))
            {
                costPerPriceText.text = LanUtil.getValue("100308") + data.shopData.exploit;
                costTotalPriceText.text = LanUtil.getValue("100307") + data.shopData.exploit * data.counts;
            }
             else if (data.shopData.shopType == int.Parse(ShopConfig.POINTS))
            {
                costPerPriceText.text = LanUtil.getValue("100308") + data.shopData.aifuben_price;
                costTotalPriceText.text = LanUtil.getValue("100307") + data.shopData.aifuben_price * data.counts;
            }
        }
        


        
        
      
        // Each materialArr entry is an ArrayList of [item id, count per item]; points shop items
        // skip materials. Text is appended to whatever the label already holds.
        for (int i = 0; i < data.shopData.materialArr.Count; i++)
        {
            if (data.shopData.shopType != int.Parse(ShopConfig.POINTS))
            {
                this.costMaterialText.gameObject.SetActive(true);
                ToolVO materialData = MoreUtil.PackVo((data.shopData.materialArr[i] as ArrayList)[0].ToString());
                int materialCounts = (int)(data.shopData.materialArr[i] as ArrayList)[1];
                costMaterialText.text += ToolUtil.makeMaterialString(materialData.id, materialCounts, costMaterialText, 2);
            }
        }
	}

    private void onBtnClick(GameObject gameObject)
    {
        // A zero quantity shows alert "100710" and stops before anything is sent.
        if (this.numInput.text == 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue("100710"));
            return;
        }
        string materialContentToolTip = "";
        for (int i = 0; i < data.shopData.materialArr.Count; i++)
        {
            if (data.shopData.shopType != int.Parse(ShopConfig.POINTS))
            {
                ToolVO materialData = MoreUtil.PackVo((data.shopData.materialArr[i] as ArrayList)[0].ToString());
                int materialCounts = (int)(data.shopData.materialArr[i] as ArrayList)[1];
                // Material counts scale with quantity: 2 per item at quantity 5 lists 10.
                materialContentToolTip += ToolUtil.makeMaterialString(materialData.id, materialCounts * this.numInput.text);
            }
        }
        // The dialog is destroyed before the confirmation opens; sendBuyNoti later reads data and
        // numInput from this object.
        this.destroy();
        // The confirmation names the first nonzero cost among price, aifuben_price, exploit and
        // reputation. price takes its currency name from MONEY_TYPE_ARR by moneyType, and the
        // others use fixed text keys. With none set, the material text fills the cost slot.
        if (data.shopData.price != 0)
        {
            MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100311"), data.shopData.price * this.numInput.text,
                MoneyConfig.MONEY_TYPE_ARR[data.shopData.moneyType], materialContentToolTip, data.name, this.numInput.text),
                this.sendBuyNoti,LanUtil.getValue("16"));
        }
        else if (data.shopData.aifuben_price != 0)
        {
            MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100311"), data.shopData.aifuben_price * this.numInput.text,
                   LanUtil.getValue("105520"), materialContentToolTip, data.name, this.numInput.text), this.sendBuyNoti, LanUtil.getValue("16"));
        }
        else if (data.shopData.exploit != 0)
        {
            MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100311"), data.shopData.exploit * this.numInput.text,
                   LanUtil.getValue("105521"), materialContentToolTip, data.name, this.numInput.text), this.sendBuyNoti, LanUtil.getValue("16"));
        }
        else if (data.shopData.reputation != 0)
        {
            MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100311"), data.shopData.reputation * this.numInput.text,
                   LanUtil.getValue("105522"), materialContentToolTip, data.name, this.numInput.text), this.sendBuyNoti, LanUtil.getValue("16"));
        }
        else
        {
            ArrayList materialArr = data.shopData.materialArr[0] as ArrayList;
            MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("100311"), materialContentToolTip, "", "", data.name, this.numInput.text),
                this.sendBuyNoti, LanUtil.getValue("16"));
        }

    }

    /// <summary>
    /// Clamps the quantity to what the player can pay, with a floor of 1 even when the player
    /// cannot afford one. Example: price 30, bound and regular copper totalling 100, input 5: 150
    /// &gt; 100, so the quantity becomes 100 / 30 = 3. With 20 copper it becomes 0 and then 1.
    /// </summary>
    private void setTotalPrice()
    {
        if (data.shopData.shopType != int.Parse(ShopConfig.EXPLOIT)&&data.shopData.shopType != int.Parse(ShopConfig.REPUTATION)
            &&data.shopData.shopType != int.Parse(ShopConfig.POINTS))
        {
            // Copper shops count bound and unbound copper together.
            int money = PlayerData.getInstance().data.moneyData.bind_coppper + PlayerData.getInstance().data.moneyData.copper;
            if (data.shopData.price * this.numInput.text > money)
            {
                this.numInput.text = money / data.shopData.price;
                if (this.numInput.text <= 0) this.numInput.text = 1;
            }
            costTotalPriceText.text = LanUtil.getValue("100307") + (data.shopData.price * this.numInput.text).ToString();
        }
        else
        {
            if (data.shopData.shopType == int.Parse(ShopConfig.EXPLOIT))
            {
                int money = PlayerData.getInstance().data.moneyData.exploit;
                if (data.shopData.exploit * this.numInput.text > money)
                {
                    this.numInput.text = money / data.shopData.exploit;
                    if (this.numInput.text <= 0) this.numInput.text = 1;
                }
                costTotalPriceText.text = LanUtil.getValue("100307") + (data.shopData.exploit * this.numInput.text).ToString();
            }
            else if (data.shopData.shopType == int.Parse(ShopConfig.REPUTATION))
            {
                // Reputation and score are read as long, so the quotient is cast back to int for
                // the input.
                long money = PlayerData.getInstance().data.moneyData.reputation;
                if (data.shopData.reputation * this.numInput.text > money)
                {
                    this.numInput.text = (int)(money / data.shopData.reputation);
                    if (this.numInput.text <= 0) this.numInput.text = 1;
                }
                costTotalPriceText.text = LanUtil.getValue("100307") + (data.shopData.reputation * this.numInput.text).ToString();
            }
            else 
            {
                long money = PlayerData.getInstance().data.moneyData.score;
                if (data.shopData.aifuben_price * this.numInput.text > money)
                {
                    this.numInput.text = (int)(money / data.shopData.aifuben_price);
                    if (this.numInput.text <= 0) this.numInput.text = 1;
                }
                costTotalPriceText.text = LanUtil.getValue("100307") + (data.shopData.aifuben_price * this.numInput.text).ToString();
            }
        }

        // Resets the material label to its heading before rebuilding it, unlike setUI, which
        // appends.
        costMaterialText.text = HtmlUtil.Color(LanUtil.getValue("100505"), HtmlUtil.black);

        // Materials can lower the quantity further: needing 4 per item with 10 in the bag caps it
        // at 10 / 4 = 2. The currency clamp above is not re-checked afterwards, but a lower
        // quantity only costs less.
        for (int i = 0; i < data.shopData.materialArr.Count; i++)
        {
            if (data.shopData.shopType != int.Parse(ShopConfig.POINTS))
            {
                this.costMaterialText.gameObject.SetActive(true);
                ToolVO materialData = MoreUtil.PackVo((data.shopData.materialArr[i] as ArrayList)[0].ToString());
                int materialCounts = (int)(data.shopData.materialArr[i] as ArrayList)[1];
                int curMaterialCounts = PackListUtil.getInstance().getVoInBag(materialData.id).counts;

                if (materialCounts * this.numInput.text > curMaterialCounts)
                {
                    this.numInput.text = curMaterialCounts / materialCounts;
                    if (this.numInput.text <= 0) this.numInput.text = 1;
                }
                costMaterialText.text += ToolUtil.makeMaterialString(materialData.id, materialCounts * this.numInput.text, costMaterialText, 2);
            }
        }
    }

    /// <summary>
    /// pay_type is 1 for price only, 2 for materials only and 3 for both. Then aifuben_price sets
    /// 4, exploit 5 and reputation 6, each overwriting the last, so reputation wins if several are
    /// nonzero. With no price, no materials and no other cost, no pay_type is added.
    /// </summary>
    private void sendBuyNoti()
    {
        Hashtable info = new Hashtable();
        info.Add("shop_type", this.data.shopData.shopType);
        info.Add("item_id", this.data.id);
        info.Add("buy_amount", this.numInput.text);
        if (data.shopData.price != 0 && data.shopData.materialArr.Count == 0)
        {
            info.Add("pay_type", 1);
        }
        if (data.shopData.price == 0 && data.shopData.materialArr.Count != 0)
        {
            info.Add("pay_type", 2);
        }
        if (data.shopData.price != 0 && data.shopData.materialArr.Count != 0)
        {
            info.Add("pay_type", 3);
        }

        if (data.shopData.aifuben_price != 0)
        {
            // The indexer adds the key if none of the first three cases set it.
            info["pay_type"] = 4;
        }

        if (data.shopData.exploit != 0)
        {
            info["pay_type"] = 5;
        }
        if (data.shopData.reputation != 0)
        {
            info["pay_type"] = 6;
        }
        if (isShopBuy)
 AppFacade.getInstance().SendNotification("sBuyNpcShopItem", info);
        else
        {
            // The siege route applies to one order only; the flag returns to NPC shop routing
            // after sending.
            isShopBuy = true;
              AppFacade.getInstance().SendNotification("sFactionSiegeBuy", info);   
        }
    }

    /// <summary>
    /// The GameObject is created without a parent and named "ShopBuyWindow".
    /// </summary>
    public static ShopBuyWindow getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<ShopBuyWindow>();
            go.name = "ShopBuyWindow";
        }
        return instance;
    }

    /// <summary>
    /// Set to false before the purchase is confirmed to route the next order to the faction siege
    /// shop.
    /// </summary>
    public void setIsShopBuy(bool isshopbuy)
    {
        this.isShopBuy = isshopbuy;
    }
}
