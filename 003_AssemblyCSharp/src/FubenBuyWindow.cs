/*
 * Dialog for buying extra entry counts for the dungeon described by FuBenListWindow.addSelectData.
 * It reads its static fields for the title, the displayed cost and the batch limit. Each change of
 * the chosen quantity is clamped by MinMaxProtect and sent as "sFubenAddTimes" with dungeon id,
 * quantity and gold, and FreshData shows the title, quantity and ServerCost, red when gold falls
 * short. Buying sends "sBuyFubenTime" with the quantity, stores it in BuyNum and closes the
 * dialog.
 */
using System;
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class FubenBuyWindow : Window {
    public static int BuyNum = 1;
    public static string MyTitle = "";
    public static int BuyCost = 1;
    public static int ServerCost = 1;
    public static int MaxCanBuyNum= 1;

    /// <summary>
    /// Chosen quantity, kept between 1 and left_buy_times by MinMaxProtect.
    /// </summary>
    private int num = 1;
    private int price = 10;

    private CustomInlayButton add;
    private CustomInlayButton reduce;
    private CustomInlayButton batchAdd;

    private NumTextInput numInput;

    private UILabel lblCost;
    private UILabel lblTime;
    private UILabel lblTitle;

    private Button buyBtn;


    private UILabel lblCostNum;

    private UISprite bgImage;
    private UISlicedSprite moneySprite;

    /// <summary>
    /// Set to the newest dialog by the constructor and cleared by destroy.
    /// </summary>
    public static FubenBuyWindow instance;


    private int cost = 0;
    public FubenBuyWindow()
    {
        instance = this;
    }

    protected override void OnStart()
    {

        setBGStyle("defaultBaseboard7");
        InitUI();
    }
    private void InitUI()
    {
        content.transform.localPosition = new Vector3(170, -116);
        setSize(340, 233);

        bgImage = UICreate.createUISprite(content, "defaultBaseboard2", 0, 0);
        bgImage.name = "bgImage";
        bgImage.depth = 0;
        bgImage.SetDimensions(320, 190);

        add = UICreate.createCustomInlayButton(content, "add", "add", "click_Mask", "", 17, 11, OnNumBtnClick, "mall", true);
        add.setSize(35, 35);
        add.setDepth(2);

        reduce = UICreate.createCustomInlayButton(content, "reduce", "reduce", "click_Mask", "", -128, 10, OnNumBtnClick, "mall", true);
        reduce.setSize(35, 35);
        reduce.setDepth(2);

        batchAdd = UICreate.createCustomInlayButton(content, "batchAdd", "batchAdd", "click_Mask", "", 102, 10, OnNumBtnClick, "mall");
        batchAdd.setText(LanUtil.getValue("110563"),true);
        batchAdd.setSize(90, 35);
        batchAdd.setTextlabelPosition(Vector3.zero);
        batchAdd.setTextlabelColor(Color.white);
        batchAdd.setDepth(2);
        numInput = UICreate.CreateNumTextInput(content, "numInput", 95, 30, -103, 10, confirmInputMaxValue);
        numInput._depth = 2;
        // The input allows up to 999; MinMaxProtect narrows that to the remaining buy times.
        numInput.setMax(999);
        numInput.text = 1;

        bgImage = UICreate.createUISprite(content, "ComboBox_defaultImage", 0, -26.5f);
        bgImage.name = "totalBg";
        bgImage.depth = 2;
        bgImage.SetDimensions(297, 30);

        lblCost = UICreate.createLabel(content, LanUtil.getValue("110564"), 95, 25, 100, 30, 20);
        lblCost.name = "lblCost";
        lblCost.transform.localPosition = new Vector3(-141, -26, 0);
        lblCost.depth = 3;
        lblTime = UICreate.createLabel(content, LanUtil.getValue("110565"), 95, 25, 100, 30, 20);
        lblTime.name = "lblTime";
        lblTime.transform.localPosition = new Vector3(-141, 43, 0);
        lblTime.depth = 3;

        lblTitle = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lblTitle.name = "lblTitle";
        lblTitle.pivot = UIWidget.Pivot.Center;
        lblTitle.transform.localPosition = new Vector3(0, 73);
        lblTitle.depth = 3;
        lblTitle.fontSize = 22;

        lblCostNum = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        lblCostNum.name = "lblCostNum";
        lblCostNum.pivot = UIWidget.Pivot.Right;
        lblCostNum.transform.localPosition = new Vector3(100, -26);
        lblCostNum.depth = 3;

        buyBtn = UICreate.createButton(content, LanUtil.getValue("110566"), 0, -71, 104, 48, 24);
        buyBtn.onClick = OnClickBuy;
        buyBtn.setDepth(2);

        moneySprite = UICreate.createMoneyIcon(content, 3, 125, -26, -0.01f);
        moneySprite.depth = 3;

        Hashtable hash = new Hashtable();
        hash.Add("id", JsonUtil.getInt(FuBenListWindow.addSelectData, "id"));
        hash.Add("num", num);
        hash.Add("gold", PlayerData.getInstance().data.moneyData.gold);
        // The first price request goes out with quantity 1 as soon as the dialog is built.
        AppFacade.getInstance().SendNotification("sFubenAddTimes", hash);
        FreshData();


    }
    //确认购买
    private void OnClickBuy(GameObject go)
    {
        AppFacade.getInstance().SendNotification("sBuyFubenTime", num);
        FubenBuyWindow.BuyNum = num;
        destroy();
 
    }

    private void MinMaxProtect()
    {
        // Caps first, then floors at 1, so 1 wins when left_buy_times is 0: num 7 with 5 left
        // gives 5, and any num with 0 left gives 1.
        num = Math.Min(num, JsonUtil.getInt(FuBenListWindow.addSelectData, "left_buy_times"));
        num = Math.Max(1, num);
    }


    //进行所需数量增加减少的操作
    private void OnNumBtnClick(GameObject go)
    {
        // Buttons are told apart by the GameObject names given when they were created.
        if (go.name == "add")
        {
            num++;
        }
        if (go.name == "reduce")
        {
            num--;
        }
        if (go.name == "batchAdd")
        {
            // batchAdd jumps to the smaller of MaxCanBuyNum and the remaining buy times, so 8 and
            // 3 give 3.
            int a = MaxCanBuyNum;
            int b = JsonUtil.getInt(FuBenListWindow.addSelectData, "left_buy_times");
            num = Mathf.Min(a,b);
        }
        MinMaxProtect();
        Hashtable hash = new Hashtable();
        hash.Add("id", JsonUtil.getInt(FuBenListWindow.addSelectData, "id"));
        hash.Add("num", num);
        hash.Add("gold", PlayerData.getInstance().data.moneyData.gold);
        AppFacade.getInstance().SendNotification("sFubenAddTimes", hash);
        FreshData();
    }

    //极端情况下可购买一次的最大值
    private int MaxCanBuy()
    {
        // Returns how many purchases the player's gold covers under SumPrice, capped at
        // left_buy_times: with BuyCost 10 and 30 gold, 1 costs 10 and 2 cost 25 but 3 cost 45, so
        // it returns 2.
        int LimitedValue = JsonUtil.getInt(FuBenListWindow.addSelectData, "left_buy_times");
        for (int i = 0; i < LimitedValue; i++)
        {
            if (PlayerData.getInstance().data.moneyData.gold < SumPrice(i + 1))
                //这个最大值有可能要小于左边购买次数的
                return i;
        }
        return LimitedValue;
    }




    //计算购买总价格
    private int SumPrice(int myNum)
    {
        // Total for myNum purchases when each costs 5 more than the one before, i.e. myNum times
        // BuyCost plus 5 times myNum(myNum-1)/2; 3 purchases at BuyCost 10 cost 10+15+20 = 45, and
        // 0 purchases cost 0.
        int result = 0;
        int tempPrice = BuyCost;
        if (myNum == 1)
            return BuyCost;
        for (int i = 0; i < myNum; i++)
        {
            result = result + tempPrice;
            tempPrice = tempPrice + 5;
        }
        return result;

    }

    //更新显示当前数据
    public void FreshData()
    {
        lblTitle.text = MyTitle;
        numInput.text =  num ;

        // The shown cost is ServerCost, not a local SumPrice result.
        cost = ServerCost;
        if (PlayerData.getInstance().data.moneyData.gold >= cost )
        {
            lblCostNum.color = Color.white;
        }
        else
        {
            lblCostNum.color = Color.red;
        }
        lblCostNum.text = cost.ToString();
    }

    //输入的监听
    private void confirmInputMaxValue()
    {
        // Reads the typed quantity, clamps it and writes the clamped value back to the input
        // before sending the price request; this path does not call FreshData.
        num = numInput.text;
        MinMaxProtect();
        numInput.text = num;
        Hashtable hash = new Hashtable();
        hash.Add("id", JsonUtil.getInt(FuBenListWindow.addSelectData, "id"));
        hash.Add("num", num);
        hash.Add("gold", PlayerData.getInstance().data.moneyData.gold);
        AppFacade.getInstance().SendNotification("sFubenAddTimes", hash);
    }

    public override void destroy()
    {
        base.destroy();
        // Clears the static handle so it no longer points at a closed dialog.
        instance = null;
    }


}
