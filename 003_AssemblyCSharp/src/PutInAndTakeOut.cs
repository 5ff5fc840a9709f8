/*
 * Shows one item with a quantity picker and sends the chosen amount as a notification named by the
 * caller. The caller first calls getInstance, then showWindow with the item, the notification
 * name, an operateType of 0–2 that picks the title and verb, and a layout flag. OnStart builds
 * either the titled layout or a compact one, and setUI fills in the widgets shortly after. The
 * confirm button sends a Hashtable with "index", "id" and "count", the shape
 * FactionWarehouseProxy's put-in and take-out requests read, and then closes the window.
 */
using System.Collections;
using AssemblyCSharp;
using Proto;
using UnityEngine;

/**
 * 存取物品或者分配物资窗口
*/
public class PutInAndTakeOut : Window
{

    private bool isTakeOut = false;
    private string noticeConst;
    private bool noTitleAndDes = false;
    public static PutInAndTakeOut instance;

    /// <summary>
    /// Both arrays are indexed by operateType, so it must be 0, 1 or 2.
    /// </summary>
    private string[] titles = { LanUtil.getValue(110034), LanUtil.getValue(110107), LanUtil.getValue(110033) };
    private string[] operates = { LanUtil.getValue(110078), LanUtil.getValue(108033), LanUtil.getValue(108034) };

    private UISprite titleBg;

    private UILabel titleLabel;

    private UISprite bgSprite;
    private UISprite bgImage;

    private ToolImage itemImage;

    private UISprite cutoffRule;
    private UILabel desLabel;
    private UILabel itemNameText;
    private UILabel lbltakeOutNum;

    private NumTextInput numInput;

    private ToolVO data;

    private CustomInlayButton add;
    private CustomInlayButton reduce;
    private CustomInlayButton batchAdd;

    private int operateType;

    /// <summary>
    /// Layout depends on noTitleAndDes, so showWindow must have set it before this runs.
    /// </summary>
    protected override void OnStart()
    {
        setBGStyle("defaultBaseboard7");
        initUI();
        z = -700;

        updateReaderQ(3410);
    }

    private void initUI()
    {
        if (!noTitleAndDes)
            intiUIwithTitleDesc();
        else intiUIwithoutTitleDesc();
    }

    /// <summary>
    /// Titled layout, 340x406. Only this layout creates desLabel, and setUI checks for that.
    /// </summary>
    private void intiUIwithTitleDesc()
    {
        setSize(340, 406);
        titleBg = UICreate.createUISprite(content, "titleBg2", 170f, 25f);
        titleBg.name = "titleBg";
        titleBg.depth = 0;
        titleBg.SetDimensions(300, 30);

        titleLabel = UICreate.createLabel(content, titles[operateType], 135, 25, 100, 30, 20);

        titleLabel.name = "titleLabel";
        titleLabel.depth = 1;

        bgSprite = UICreate.createUISprite(content, "defaultBaseboard2", 170f, -138f);
        bgSprite.name = "bgSprite";
        bgSprite.depth = 0;
        bgSprite.SetDimensions(310, 276);

        GameObject tempTip = new GameObject();
        itemImage = tempTip.AddComponent<ToolImage>();
        tempTip.name = "itemImage";
        tempTip.layer = content.layer;
        tempTip.transform.parent = content.transform;

        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(72, -60, 0);

        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;

        itemNameText = UICreate.createLabel(content, "", 125, -40, 100, 30, 20);
        itemNameText.name = "itemNameText";
        itemNameText.depth = 1;

        lbltakeOutNum = UICreate.createLabel(content, string.Format(LanUtil.getValue(110108), operates[operateType]), 111, -201, 100, 30, 20);
        lbltakeOutNum.effectStyle = UILabel.Effect.None;
        lbltakeOutNum.depth = 3;

        cutoffRule = UICreate.createUISprite(content, "cutoffRule2", 170f, -110f);
        cutoffRule.SetDimensions(270, 3);
        cutoffRule.name = "cutoffRule";
        cutoffRule.depth = 1;

        desLabel = UICreate.createLabel(content, "", 35, -122, 100, 30, 20);
        desLabel.pivot = UIWidget.Pivot.TopLeft;
        desLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        desLabel.SetDimensions(275, 20);
        desLabel.name = "desLabel";
        desLabel.depth = 1;

        bgImage = UICreate.createUISprite(content, "defaultBaseboard6", 170f, -223f);
        bgImage.name = "bgImage";
        bgImage.depth = 1;
        bgImage.SetDimensions(290, 86);

        // The add, input, reduce and max buttons share one row at y -235. The compact layout
        // places the same row at -130.
        add = UICreate.createCustomInlayButton(content, "add", "add", "add", "", 192, -235, OnNumBtnClick, "mall");
        add.setSize(35, 35);
        add.setDepth(2);

        // clampInputValue is passed as the input's callback, so typed values are also kept between
        // 1 and the stack size.
        numInput = UICreate.CreateNumTextInput(content, "numInput", 92, 25, 77, -235, clampInputValue);
        numInput._depth = 2;
        numInput.setMax(999);

        reduce = UICreate.createCustomInlayButton(content, "reduce", "reduce", "reduce", "", 52, -235, OnNumBtnClick, "mall");
        reduce.setSize(35, 35);
        reduce.setDepth(2);

        // In this layout batchAdd adds 10. In the compact layout it is labelled "MAX" and fills
        // the whole stack.
        batchAdd = UICreate.createCustomInlayButton(content, "batchAdd", "batchAdd", "batchAdd", "", 262, -235, OnNumBtnClick, "mall", false);
        batchAdd.setText(LanUtil.getValue(100929), true);
        batchAdd.setSize(90, 35);
        batchAdd.setTextlabelPosition(Vector3.zero);
        batchAdd.setTextlabelColor(Color.white);
        batchAdd.setDepth(2);

        Button btn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        btn.setText(LanUtil.getValue(105702));
        btn.setLocation(170, -315, -10);
        btn.onClick = onBtnClick;
    }

    /// <summary>
    /// Compact layout, 340x301, with no title or description. Every row is shifted up to fit.
    /// </summary>
    private void intiUIwithoutTitleDesc()
    {
        setSize(340, 301);

        bgSprite = UICreate.createUISprite(content, "defaultBaseboard2", 170f, -69f);
        bgSprite.name = "bgSprite";
        bgSprite.depth = 0;
        bgSprite.SetDimensions(310, 206);

        GameObject tempTip = new GameObject();
        itemImage = tempTip.AddComponent<ToolImage>();
        tempTip.name = "itemImage";
        tempTip.layer = content.layer;
        tempTip.transform.parent = content.transform;

        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(72, -15, 0);

        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;

        itemNameText = UICreate.createLabel(content, "", 125, 10, 100, 30, 20);
        itemNameText.name = "itemNameText";
        itemNameText.depth = 1;

        lbltakeOutNum = UICreate.createLabel(content, string.Format(LanUtil.getValue(110108), operates[operateType]), 111, -96, 100, 30, 20);
        lbltakeOutNum.effectStyle = UILabel.Effect.None;
        lbltakeOutNum.depth = 3;

        cutoffRule = UICreate.createUISprite(content, "cutoffRule2", 170f, -61f);
        cutoffRule.SetDimensions(270, 3);
        cutoffRule.name = "cutoffRule";
        cutoffRule.depth = 1;

        bgImage = UICreate.createUISprite(content, "defaultBaseboard6", 170f, -118f);
        bgImage.name = "bgImage";
        bgImage.depth = 1;
        bgImage.SetDimensions(290, 86);

        add = UICreate.createCustomInlayButton(content, "add", "add", "add", "", 192, -130, OnNumBtnClick, "mall");
        add.setSize(35, 35);
        add.setDepth(2);

        numInput = UICreate.CreateNumTextInput(content, "numInput", 92, 25, 77, -130, clampInputValue);
        numInput._depth = 2;
        numInput.setMax(999);

        reduce = UICreate.createCustomInlayButton(content, "reduce", "reduce", "reduce", "", 52, -130, OnNumBtnClick, "mall");
        reduce.setSize(35, 35);
        reduce.setDepth(2);

        batchAdd = UICreate.createCustomInlayButton(content, "batchAdd", "batchAdd", "batchAdd", "", 262, -130, OnNumBtnClick, "mall", false);
        batchAdd.setText("MAX", true);
        batchAdd.setSize(90, 35);
        batchAdd.setTextlabelPosition(Vector3.zero);
        batchAdd.setTextlabelColor(Color.white);
        batchAdd.setDepth(2);

        Button btn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        btn.setText(LanUtil.getValue(105702));
        btn.setLocation(170, -210, -10);
        btn.onClick = onBtnClick;
    }

    /// <summary>
    /// The button's GameObject name picks the action. Whatever the action, the result is capped at
    /// data.counts and then clamped to at least 1.
    /// </summary>
    private void OnNumBtnClick(GameObject go)
    {
        switch (go.name)
        {
            case "add":
                numInput.text += 1;
                break;
            case "reduce":
                // Decrement stops at 1, because a quantity of zero is never allowed.
                if (numInput.text > 1) numInput.text -= 1;
                break;
            case "batchAdd":
                if (noTitleAndDes)
                {
                    numInput.text = data.counts;
                }
                else
                {
                    // Example: with counts 8 and a value of 3, adding 10 gives 13, which the next
                    // line caps at 8.
                    numInput.text += 10;
                }
                break;
        }
        if (numInput.text > data.counts) numInput.text = data.counts;
        clampInputValue();
    }

    /// <summary>
    /// A stack of exactly one needs no quantity choice. In that case the message is sent at once
    /// with count 1 and true is returned, so the caller can skip showing the window.
    /// </summary>
    static public bool isSingleItem(ToolVO data, string noticeConst)
    {
        if (data.counts == 1)
        {
            Hashtable msg = new Hashtable();
            msg["index"] = data.index;
            msg["id"] = data.id;
            msg["count"] = data.counts;

            AppFacade.getInstance().SendNotification(noticeConst, msg);
            return true;
        }
        return false;
    }

    /**
     * 显示窗口
     * @param	Value
     * @param	noticeConst 要发送的通知
     * @param	operateType 
* @param	noTitleAndDes 窗口是否有标题title
*/
    public void showWindow(ToolVO Value, string noticeConst, int operateType, bool noTitleAndDes = false)
    {
        data = Value;
        show();
        this.operateType = operateType;
        this.noticeConst = noticeConst;
        this.noTitleAndDes = noTitleAndDes;
        // setUI reads widgets that initUI creates. The 0.1 s delay lets OnStart build them first.
        Invoke("setUI", 0.1f);
    }

    private void setUI()
    {
        itemImage.Value = data;
        itemNameText.text = ToolUtil.getItemNameWithColor(data);
        // Every opening starts at quantity 1, whatever was entered last time.
        numInput.text = 1;
        if (desLabel != null)
            desLabel.text = data.des;
    }

    private void onBtnClick(GameObject gameObject)
    {
        // Acts as a guard: confirming with 0 does nothing and leaves the window open.
        if (numInput.text == 0)//没有存在0个的物品
        {
            return;
        }
        var msg = new Hashtable();
        msg["index"] = data.index;
        msg["id"] = data.id;
        msg["count"] = numInput.text;

        AppFacade.getInstance().SendNotification(noticeConst, msg);

        // The window closes after sending, so each confirm sends exactly one notification.
        destroy();
    }

    private void onCancelBtnClick(GameObject gameObject)
    {
        destroy();
    }

    private void clampInputValue()
    {
        // Example: with counts 5, an entry of 7 becomes 5 and an entry of 0 becomes 1.
        numInput.text = Mathf.Clamp(numInput.text, 1, data.counts);
    }

    /// <summary>
    /// Disposes the three custom buttons and nulls their fields before the base teardown, so those
    /// references are not reused.
    /// </summary>
    public override void destroy()
    {
        if (add != null)
        {
            add.dispose();
            add = null;
        }
        if (reduce != null)
        {
            reduce.dispose();
            reduce = null;
        }
        if (batchAdd != null)
        {
            batchAdd.dispose();
            batchAdd = null;
        }

        base.destroy();
    }

    /// <summary>
    /// The first call creates a GameObject named "FW_ApplyAndTakeOut" and caches its component.
    /// Later calls return the cached instance.
    /// </summary>
    public static PutInAndTakeOut getInstance()
    {
        if (instance == null)
        {
            GameObject tempWindow = new GameObject();
            instance = tempWindow.AddComponent<PutInAndTakeOut>();
            tempWindow.name = "FW_ApplyAndTakeOut";
        }
        return instance;
    }

}
