/*
 * Shows a buy dialog for one faction shop entry, with the unit cost, an editable count and the
 * total, and a confirm button that sends sExchangeFactionShop and closes the window. getInstance
 * creates a single window on a new GameObject. showWindow stores the FactionShopListVO and, once
 * initUI has built the widgets, schedules setUI after 0.1 s to fill them. If showWindow runs
 * before OnStart, initUI calls it again with the stored data. confirmInputMaxValue is the count
 * input's callback: it warns on a count of 0 and caps larger counts at the entry's remaining
 * times.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class FactionShopBuyWindow : Window
{
    private static FactionShopBuyWindow instance;
    private UISprite bgImage;
    private UIAtlasSimpleBg titleImage;
    private UISlicedSprite itemBg;
    private UILabel priceText;
    private NumTextInput numInput;
    private UILabel costTotalPriceText;
    /// <summary>
    /// False until initUI has built the widgets; showWindow schedules setUI only when it is true.
    /// </summary>
    private bool isWinShow = false;
    private FactionShopListVO data;
    private UILabel priceLabel;
    private UILabel numLabel;
    private UILabel totalLabel;
    protected override void OnStart()
    {
        initUI();
    }
    void initUI()
    {
        this.setSize(350, 230);
        this.bgImage = UICreate.createUISprite(this.content, "defaultBaseboard3", 178, -40, null, null, 0);
        this.bgImage.SetDimensions(305, 150);

        this.priceLabel = UICreate.createLabel(this.content, "priceLabel", 45, 2, 100, 30, 20);
        this.priceLabel.text = LanUtil.getValue(100712);
        this.priceLabel.depth = 1;

        this.numLabel = UICreate.createLabel(this.content, "numLabel", 45, -35, 100, 30, 20);
        this.numLabel.text = LanUtil.getValue(12);
        this.numLabel.depth = 1;

        this.totalLabel = UICreate.createLabel(this.content, "totalLabel", 45, -80, 100, 30, 20);
        this.totalLabel.text = LanUtil.getValue(100711);
        this.totalLabel.depth = 1;


        this.priceText = UICreate.createLabel(this.content, "", 168, 0, 100, 30, 20);
        this.priceText.pivot = UIWidget.Pivot.Left;
        this.priceText.name = "numText";

        this.numInput = UICreate.CreateNumTextInput(content, "numInput", 130, 25, 95, -35, confirmInputMaxValue);
        // A starting cap of 999, which setUI replaces with the entry's remaining times.
        this.numInput.setMax(999);

        this.costTotalPriceText = UICreate.createLabel(content, "", 168, -82, 100, 30, 20);
        this.costTotalPriceText.pivot = UIWidget.Pivot.Left;
        this.costTotalPriceText.name = "costTotalPriceText";

        Button btn = UICreate.createButton(this.content, "button", 0, 0, 125, 60, 24);
        btn.setText(LanUtil.getValue(11));
        btn.setLocation(185, -143, -10);
        btn.onClick = onBtnClick;

        updateReaderQ(3410);
        isWinShow = true;

        // Replays any data stored by an earlier showWindow; if none was stored, data is null and
        // showWindow returns right after show().
        showWindow(data);
    }

    void onBtnClick(GameObject gameObject)
    {
        // type and id come from the stored entry, with id parsed as an int, and count is the
        // input's current value.
        Hashtable data = new Hashtable();
        data["type"]=this.data.shopType;
        data["id"] = int.Parse(this.data.id);
        data["count"] = numInput.text;
        AppFacade.getInstance().SendNotification("sExchangeFactionShop",data);
        destroy();
    }

    public void showWindow(FactionShopListVO itemData)
    {
        show();
        if (itemData == null) return;
        this.data = itemData;

        if (isWinShow)
        {
            Invoke("setUI", 0.1f);
        }
    }

    private void setUI()
    {
        priceText.text = LanUtil.getValue("100309");
        // Defaults the count to as many as the current contribution affords, at least 1, then caps
        // it at the remaining purchase times. E.g. 250 contribution at cost 60 gives 4; with times
        // 3 it becomes 3. A donateCost of 0 gives 1.
        if (this.data.donateCost > 0 && FactionShopWindow.instance.currentContri / this.data.donateCost > 0)
            this.numInput.text = FactionShopWindow.instance.currentContri / this.data.donateCost;
        else
           this.numInput.text = 1;

        if (!(this.numInput.text < this.data.times))
                this.numInput.text = this.data.times;
                

        // The input's maximum becomes the remaining times, so later edits are capped there as
        // well.
        numInput.setMax(this.data.times);
        priceText.text = this.data.donateCost.ToString();
        // The total is cost times count; for example, cost 60 with count 3 shows 180.
        costTotalPriceText.text = (this.data.donateCost * System.Convert.ToInt32(this.numInput.text)).ToString();
    }

    private void setTotalPrice()
    {
        costTotalPriceText.text = (this.data.donateCost * numInput.text).ToString();
    }

    /// <summary>
    /// A count of 0 only shows a warning and leaves the total as it was; any other count is capped
    /// at times and the total is recomputed.
    /// </summary>
    private void confirmInputMaxValue()
    {
        if (numInput.text == 0)
        {
            OperateAlert.getInstance().show(LanUtil.getValue(100710));
        }
        else
        {
            if (numInput.text > this.data.times)
            {
                numInput.text = this.data.times;
            }
            setTotalPrice();
        }
    }
    override public void destroy()
    {
        base.destroy();
    }

    /// <summary>
    /// The window is created on a new root GameObject on the first call; later calls return the
    /// same component.
    /// </summary>
    public static FactionShopBuyWindow getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<FactionShopBuyWindow>();
            go.name = "FactionShopBuyWindow";
        }
        return instance;
    }
}
