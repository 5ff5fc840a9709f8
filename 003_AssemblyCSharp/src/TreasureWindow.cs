/*
 * Builds and runs the treasure-draw panel. initUI lays out the background, the record label, three
 * draw buttons with cost labels, the key and gold counts, the preview and stock buttons and the
 * prize grid, then sends notifications asking for panel info, records and the open state. setData
 * and setRecord take server data and fill the cost labels, the static cost fields and the record
 * text. A draw click sends a notification chosen by the button's name, and the currency labels
 * refresh a tenth of a second later. destroy cleans every collected atlas background, releases two
 * atlas resources, removes TreasureMediator and sends a close notification.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class TreasureWindow : Window
{
    /// <summary>
    /// Static, and set in initUI, so it can be reached without holding a window reference.
    /// </summary>
    public static UIEffect centerFrameEffect;
    /// <summary>
    /// When true, the next single-draw click sends sFreeDraw instead of sDrawOnce and clears the
    /// flag, so each time it is set it grants one free request.
    /// </summary>
    public static bool freeDraw = false;
    /// <summary>
    /// The three costs are cached from the first element of each cost array in setData.
    /// </summary>
    public static int costOnce;
    public static int costTenTimes;
    public static int costFiftyTimes;
    /// <summary>
    /// Holds the last panel message passed to setData.
    /// </summary>
    public static Proto51400902 msg;
    /// <summary>
    /// Gathers atlas backgrounds whose Clean must run on destroy: the grid backgrounds from
    /// initEquips, plus the fixed widgets destroy adds.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    /// <summary>
    /// Compared with msg.luck_value in setData.
    /// </summary>
    private const int LUCK_MAX = 1000;
    /// <summary>
    /// Twelve x,y slots for edge items: five across the top row, two on the middle row at the outer
    /// columns (389 and 873), and five across the bottom row, ringing the centre frame. Edge item i
    /// goes to row i.
    /// </summary>
    private int[,] posArr =
    {
        {389, -94}, {510, -94}, {631, -94}, {752, -94}, {873, -94},
        {389, -214}, {873, -214},
        {389, -330}, {510, -330}, {631, -330}, {752, -330}, {873, -330},
    };
    private int t;
    private UILabel lblRecord;
    private UILabel lblCostOnce;
    private UILabel lblCostTenTimes;
    private UILabel lblCostFiftyTimes;
    private UILabel lblTips;
    private UILabel lblBtnOnce;
    private UILabel lblBtnTenTimes;
    private UILabel lblBtnFiftyTimes;
    private UILabel lblOwnGold;
    private UILabel lblOwnKey;
    private Button btnDrawOnce;
    private CustomInlayButton btnDrawTenTimes;
    private CustomInlayButton btnDrawFiftyTimes;
    private CustomInlayButton closeBtn;
    private UISprite moneyIcon;
    private UISprite rightMoneyIcon;
    private UISprite stockIcon;
    private UISprite bg;
    private UIAtlasSimpleBg preview;
    private UIAtlasSimpleBg tempWareh;
    private UIAtlasSimpleBg cutoffline;
    private UIAtlasSimpleBg centerFrame;
    private UIAtlasSimpleBg key;
    /// <summary>
    /// Static so that the static showNewMark can toggle it.
    /// </summary>
    private static UIAtlasSimpleBg newMark;
    private UIAtlasSimpleBg chest;
    private UIAtlasSimpleBg moneyBg1;
    private UIAtlasSimpleBg moneyBg2;
    private UIAtlasSimpleBg leftScroll;
    private UIAtlasSimpleBg rightScroll;
    private UIAtlasSimpleBg title;
    private UIAtlasSimpleBg chestRecordBg;
    private UIAtlasSimpleBg chestRecord;
    private SimpleBg TitleBg;
    /// <summary>
    /// Loaded in OnStart; initEquips reads its edgeItemList and centerItemList.
    /// </summary>
    private Dictionary<string, object> config;

    protected override void OnStart()
    {
        // The config must be loaded before initUI, because initEquips reads it. CheckNewbie runs
        // after initUI because it points the guide at btnDrawOnce and tempWareh, which initUI
        // creates.
        config = TreasureUtil.getConfig();
        initUI();
        AppFacade.getInstance().RegisterMediator(new TreasureMediator(this));
        CheckNewbie();
        moduleName = null; // 不遮罩

    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();
    }

    //是否是引导，1.引导打开一次；2.法阵箱子按钮引导
    private void CheckNewbie()
    {
        if (NewBieUtil.IsGuiding())
        {
            // Post-increment advances the guide step. Step 0 highlights the single-draw button and
            // sets callBack to this method, so the next call runs step 1, which highlights the
            // temporary warehouse. Any other step does nothing.
            switch (NewBieUtil.curGuideStep++)
            {
                case 0:
                    NewBieUtil.ShowGuiding(btnDrawOnce, null, 1, 0.1f);
                    NewBieUtil.callBack = CheckNewbie;
                    break;
                case 1:
                    NewBieUtil.ShowGuiding((INewBieButton)tempWareh, null, 1, 0.01f);
                    break;
            }
        }
    }


    private void initUI()
    {
        // The default btnClose is hidden and replaced by closeBtn, whose click goes through
        // OnCloseClick.
        setSize(974, 535);
        btnClose.gameObject.SetActive(false);

        closeBtn = UICreate.createCustomInlayButton(content, "closeBtn", "close_up", "close_press",
            "", 988, -34, OnCloseClick, "MyUISettings");
        closeBtn.setDepth(10);

        bg = UICreate.createUISprite(imageContain, "defaultBaseboard2", 500, -323);
        bg.SetDimensions(950, 500);
        bg.depth = -1;
        bg.name = "bg";
        key = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("treasure", "mini_key"), 638, -502);
        key.depth = 1;
        lblRecord = UICreate.createLabel(content, "", 70, -109, 100, 30);
        lblRecord.name = "lblRecord";
        lblRecord.pivot = UIWidget.Pivot.TopLeft;
        lblRecord.overflowMethod = UILabel.Overflow.ClampContent;
        lblRecord.spacingY = 5;
        lblRecord.SetDimensions(231, 277);
        lblRecord.effectStyle = UILabel.Effect.None;
        lblRecord.depth = 1;
        lblRecord.fontSize = 18;
        // The label has a TopLeft pivot, so its area extends right and down from its origin. The
        // collider centre is therefore (width/2, -height/2): for 231x277 that is (115.5, -138.5).
        // The collider gives the label a click area for the chatLinkEvent component.
        BoxCollider boxCollider = lblRecord.gameObject.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(lblRecord.width, lblRecord.height);
        boxCollider.center = new Vector3((float)lblRecord.width / 2, (float)lblRecord.height / -2);
        lblRecord.gameObject.AddComponent<chatLinkEvent>().parent = lblRecord.gameObject;

        lblTips = UICreate.createLabel(content, LanUtil.getValue(110054), 334, -499, 100, 30);
        lblTips.name = "lblTips";
        lblTips.effectStyle = UILabel.Effect.None;
        lblTips.color = Color.red;
        lblTips.depth = 2;

        btnDrawOnce = UICreate.createButton(
            content, "", 414, -443, 125, 60);
        btnDrawOnce.styleName = "Button_yellow";
        btnDrawOnce.setSize(152, 58);
        btnDrawOnce.gameObject.AddComponent<ButtonAvailableUtil>();
        // onDrawClick dispatches on the GameObject name, so the names set here and for the other
        // two buttons must match its switch cases.
        btnDrawOnce.name = "btnDrawOnce";
        btnDrawOnce.setDepth(1);
        btnDrawOnce.onClick = onDrawClick;
        lblBtnOnce = UICreate.createLabel(btnDrawOnce.gameObject, LanUtil.getValue(110414), -64, 0, 100, 30);
        lblBtnOnce.effectStyle = UILabel.Effect.None;
        lblBtnOnce.depth = 2;

        btnDrawTenTimes = UICreate.createCustomInlayButton(
            content, "chargeBtn", "chargeBtn", "btn_select", "btn_enabled",
            629, -444, onDrawClick, "firstCharge", false);
        btnDrawTenTimes.gameObject.AddComponent<ButtonAvailableUtil>();
        btnDrawTenTimes.setSize(152, 58);
        btnDrawTenTimes.name = "btnDrawTenTimes";
        btnDrawTenTimes.setDepth(1);
        lblBtnTenTimes = UICreate.createLabel(btnDrawTenTimes.gameObject, LanUtil.getValue(110415), -64, 0, 100, 30);
        lblBtnTenTimes.effectStyle = UILabel.Effect.None;
        lblBtnTenTimes.depth = 2;

        btnDrawFiftyTimes = UICreate.createCustomInlayButton(
            content, "chargeBtn", "chargeBtn", "btn_select", "btn_enabled",
            848, -444, onDrawClick, "firstCharge", false);
        btnDrawFiftyTimes.gameObject.AddComponent<ButtonAvailableUtil>();
        btnDrawFiftyTimes.setSize(152, 58);
        btnDrawFiftyTimes.name = "btnDrawFiftyTimes";
        btnDrawFiftyTimes.setDepth(1);
        lblBtnFiftyTimes = UICreate.createLabel(btnDrawFiftyTimes.gameObject, LanUtil.getValue(110416), -64, 0, 100, 30);
        lblBtnFiftyTimes.effectStyle = UILabel.Effect.None;
        lblBtnFiftyTimes.depth = 2;

        // Each cost label is right-pivoted at x=33, so the number's right edge stays fixed just
        // left of the money icon placed at x=53 on the same button.
        lblCostOnce = UICreate.createLabel(btnDrawOnce.gameObject, "label", 0, 0, 100, 30);
        lblCostOnce.depth = 2;
        lblCostOnce.name = "lblCostOnce";
        lblCostOnce.effectStyle = UILabel.Effect.None;
        lblCostOnce.pivot = UIWidget.Pivot.Right;
        lblCostOnce.transform.localPosition = new Vector3(33f, 0);

        lblCostTenTimes = UICreate.createLabel(btnDrawTenTimes.gameObject, "label", 0, 0, 100, 30);
        lblCostTenTimes.depth = 2;
        lblCostTenTimes.name = "lblCostTenTimes";
        lblCostTenTimes.effectStyle = UILabel.Effect.None;
        lblCostTenTimes.pivot = UIWidget.Pivot.Right;
        lblCostTenTimes.transform.localPosition = new Vector3(33f, 0);

        lblCostFiftyTimes = UICreate.createLabel(btnDrawFiftyTimes.gameObject, "", 0, 0, 100, 30);
        lblCostFiftyTimes.depth = 2;
        lblCostFiftyTimes.name = "lblCostFiftyTimes";
        lblCostFiftyTimes.effectStyle = UILabel.Effect.None;
        lblCostFiftyTimes.pivot = UIWidget.Pivot.Right;
        lblCostFiftyTimes.transform.localPosition = new Vector3(33f, 0);

        lblOwnKey = UICreate.createLabel(content, "", 0, 0, 100, 30);
        lblOwnKey.name = "lblOwnKey";
        lblOwnKey.pivot = UIWidget.Pivot.Right;
        lblOwnKey.transform.localPosition = new Vector3(749, -503);
        lblOwnKey.fontSize = 20;
        lblOwnKey.effectStyle = UILabel.Effect.None;

        lblOwnGold = UICreate.createLabel(content, "", 0, 0, 100, 30);
        lblOwnGold.name = "lblOwnGold";
        lblOwnGold.pivot = UIWidget.Pivot.Right;
        lblOwnGold.transform.localPosition = new Vector3(918, -503);
        lblOwnGold.fontSize = 20;
        lblOwnGold.effectStyle = UILabel.Effect.None;

        // 按钮上的元宝
        moneyIcon = UICreate.createMoneyIcon(btnDrawTenTimes.gameObject, 3, 53f, 3f, -0.01f);
        moneyIcon.depth = 2;
        moneyIcon.name = "moneyIcon";
        // moneyIcon is reassigned for each icon; in the end the field holds only the last one, the
        // icon beside the gold count.
        moneyIcon = UICreate.createMoneyIcon(btnDrawFiftyTimes.gameObject, 3, 53f, 3f, -0.01f);
        moneyIcon.depth = 2;
        moneyIcon.name = "moneyIcon";
        // id 4 代表绑元，3是普通元宝
        moneyIcon = UICreate.createMoneyIcon(btnDrawOnce.gameObject, 3, 53f, 3f, -0.01f);
        moneyIcon.depth = 2;
        moneyIcon.name = "moneyIcon";

        // 文本后面的元宝
        moneyIcon = UICreate.createMoneyIcon(content.gameObject, 3, 795f, -502, -0.01f);
        moneyIcon.depth = 2;
        moneyIcon.name = "moneyIcon";

        preview = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "preview"),
            111, -513);
        preview.depth = 2;
        preview.gameObject.AddComponent<UIButtonScale>();
        // The 84x80 collider makes the preview image clickable; a click asks the menu system to
        // open TreasurePreview.
        var co = preview.gameObject.AddComponent<BoxCollider>();
        co.size = new Vector3(84, 80);
        UIEventListener.Get(co.gameObject).onClick = go =>
        {
            AppFacade.getInstance().SendNotification("menuOpen",
                new ModuleParam("TreasurePreview"));
        };

        tempWareh = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "temp_warehouse"),
            255, -509);
        tempWareh.depth = 2;
        tempWareh.gameObject.AddComponent<UIButtonScale>();

        // The new mark is a child of the temporary-warehouse icon and starts hidden.
        newMark = UICreate.createUIAtlasSimpleBg(tempWareh.gameObject, UrlManager.ModuleAtlasPath("treasure", "new_mark"), 19, 22);
        newMark.gameObject.SetActive(false);
        newMark.depth = 3;
        // It is shown only when tips status 1032 exists and is non-zero; a missing key leaves it
        // hidden.
        if (TipsIconVo.tipsStatue.ContainsKey(1032))
            showNewMark(TipsIconVo.tipsStatue[1032] != 0);

        // co is reused for the warehouse icon; a click opens TreasureStock.
        co = tempWareh.gameObject.AddComponent<BoxCollider>();
        co.size = new Vector3(85, 80);
        UIEventListener.Get(co.gameObject).onClick = go =>
        {
            AppFacade.getInstance().SendNotification("menuOpen",
                new ModuleParam("TreasureStock"));
        };

        // 箱子和宝箱记录之间的虚线
        cutoffline = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "cut_off_line"),
            185, -454);
        cutoffline.depth = 2;
        centerFrame = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "center_frame"),
            631, -262);
        centerFrame.depth = 1;
        // The effect is nudged 5 units left and scaled to 1.05 to line up with the frame image.
        centerFrameEffect = UICreate.createEffect(centerFrame.gameObject, UrlManager.ModelPath("GUI_CBK_center", "effects"), 0, 0, 0);
        centerFrameEffect.transform.localPosition = new Vector3(-5, 0, 0);
        centerFrameEffect.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);

        // The chest shares the centre frame's position at depth 0, so it draws beneath the frame
        // at depth 1.
        chest = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "chest"),
            631, -262, 618, 362);
        chest.depth = 0;
        moneyBg1 = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "bb1"),
            690, -553, 130, 26);
        moneyBg2 = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "bb1"),
            850, -553, 148, 26);

        title = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "title"),
            503, -54);
        title.depth = 1;

        TitleBg = UICreate.createSimpleBg(imageContain, UrlManager.GetImagesPath("others/winTitleBg.png"), 503, -54);

        chestRecordBg = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "bb2"),
            175, -321, 262, 488);
        chestRecord = UICreate.createUIAtlasSimpleBg(imageContain, UrlManager.ModuleAtlasPath("treasure", "chest_record"),
            170, -118);

        initEquips();

        // The three requests go out only after every widget exists, so any reply has labels to
        // fill.
        AppFacade.getInstance().SendNotification("sTreasurePanelInfo");
        AppFacade.getInstance().SendNotification("sTreasureRecord");
        AppFacade.getInstance().SendNotification("sOpenTreasure");
    }

    /// <summary>
    /// Edge items come from edgeItemList. They are placed at posArr rows, limited to the smaller of
    /// the list length and 12. Three centre items come from centerItemList, and every grid
    /// background goes into cleanList.
    /// </summary>
    private void initEquips()
    {
        List<object> list1 = JsonUtil.getMiniObject(config, "edgeItemList") as List<object>;
        List<object> list2 = JsonUtil.getMiniObject(config, "centerItemList") as List<object>;
        GameObject one = UICreate.createGameObject(content, 0, 0, 0);
        one.name = "edgeitems";
        for (int i = 0; i < list1.Count && i < posArr.GetLength(0); i++)
        {
            ToolImage image = UICreate.create<ToolImage>(one, 0, 0, 0);
            // "D2" pads the index, giving itemImage00, itemImage01, and so on.
            image.name = "itemImage" + i.ToString("D2");
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.setLocation(posArr[i, 0], posArr[i, 1], 0f);
            image.ShowSingleGrid = false;
            image.showItemCount = false;
            image.cellType = 12;
            image.setPackImageDepth(2);

            ToolVO vo = MoreUtil.getVoById(list1[i].ToString());
            image.Value = vo;

            UIAtlasSimpleBg bg = UICreate.createUIAtlasSimpleBg(image.gameObject,
                UrlManager.ModuleAtlasPath("treasure", "small_grid"), 0, 0);
            bg.depth = 1;
            cleanList.Add(bg);
        }

        GameObject two = UICreate.createGameObject(content, 0, 0, 0);
        two.name = "centeritems";
        for (int i = 0; i < 3; i++)
        {
            ToolImage image = UICreate.create<ToolImage>(two, 0, 0, 0);
            image.name = "itemImage" + i.ToString("D2");
            image.setSize(90, 90);
            // The centre items sit 108 apart on one row: x = 524, 632, 740 at y = -212.
            image.setLocation(524 + 108 * i, -212, 0);
            image.ShowSingleGrid = false;
            image.showItemCount = false;
            image.usePackSize = false;
            image.cellType = 12;
            image.setPackImageDepth(2);
            // Zero alpha hides the ToolImage widget itself, while the item_<no> atlas picture
            // added above it at depth 4 shows the item.
            image.color = new Color32(0, 0, 0, 0);

            // Slots 0 and 1 use indexes 0 and 1. Slot 2 uses 1 + career: career 2 gives index 3.
            // centerItemList must therefore hold at least 2 + career entries, and the atlas needs
            // a matching item_<no> sprite.
            int no = i == 2 ? (i - 1) + PlayerData.getInstance().data.career : i;

            ToolVO vo = MoreUtil.getVoById(list2[no].ToString());

            image.Value = vo;

            var display = UICreate.createUIAtlasSimpleBg(image.gameObject,
                UrlManager.ModuleAtlasPath("treasure",
                    "item_" + no), 0, 0, 85, 85);
            display.depth = 4;

            UIAtlasSimpleBg bg = UICreate.createUIAtlasSimpleBg(image.gameObject,
                UrlManager.ModuleAtlasPath("treasure", "big_grid"), 0, 0);
            bg.depth = 2;
            cleanList.Add(bg);
        }
    }

    private void onDrawClick(GameObject go)
    {
        // Paired with the reset to false in destroy.
        ChestOpenWindow.inwindow = true;
        // Invoke looks the method up by its string name, so renaming setMoneyLabel silently stops
        // this refresh. The 0.1 s delay runs the refresh after the notification below has been
        // sent.
        Invoke("setMoneyLabel", 0.1f);
        switch (go.name)
        {
            case "btnDrawOnce":
                if (freeDraw)
                {
                    // The flag is cleared before sending, so a second click sends sDrawOnce.
                    freeDraw = false;
                    AppFacade.getInstance().SendNotification("sFreeDraw");
                }
                else
                {
                    AppFacade.getInstance().SendNotification("sDrawOnce");
                }
                break;
            case "btnDrawTenTimes":
                AppFacade.getInstance().SendNotification("sDrawTenTimes");
                break;
            case "btnDrawFiftyTimes":
                AppFacade.getInstance().SendNotification("sDrawFiftyTimes");
                break;
        }
    }

    private void OnCloseClick(GameObject go)
    {
        // Closing goes through the same menuOpen notification with extra arguments, rather than
        // calling destroy directly.
        AppFacade.getInstance().SendNotification("menuOpen",
            new ModuleParam("Treasure", 0, 2));
    }

    private void setMoneyLabel()
    {
        // The key count comes from the pack entry for that item id; appending "" turns each number
        // into text.
        lblOwnKey.text = PackListUtil.getInstance().getDragInfoVO("204000004").counts + "";
        lblOwnGold.text = PlayerData.getInstance().data.moneyData.gold + "";
    }

    /// <summary>
    /// Stores the message statically and takes the first element of each cost array as the
    /// displayed cost. It then refreshes the key and gold counts right away.
    /// </summary>
    internal void setData(Proto51400902 msg)
    {
        TreasureWindow.msg = msg;
        lblCostOnce.text = (costOnce = msg.cost_one[0]).ToString();
        lblCostTenTimes.text = (costTenTimes = msg.cost_ten[0]).ToString();
        lblCostFiftyTimes.text = (costFiftyTimes = msg.cost_fifty[0]).ToString();

        if (msg.luck_value == LUCK_MAX)
        {
        }

        setMoneyLabel();
    }

    public void setRecord(List<ProtoDivineRecord> list)
    {
        lblRecord.text = "";
        string strs = "";
        // Reverse works in place, so the caller's list is reordered too; passing the same list
        // twice flips it back. Each record is formatted with its index after the reversal and
        // appended through LanUtil.StringProfile.
        list.Reverse();
        for (int i = 0; i < list.Count; i++)
        {
            string r = TreasureUtil.record(list[i], i);
            strs = LanUtil.StringProfile(strs, r);
        }

        lblRecord.text = strs;
    }

    public override void destroy()
    {
        // Only the two custom inlay draw buttons are disposed here; btnDrawOnce and closeBtn are
        // not.
        if (btnDrawFiftyTimes != null)
        {
            btnDrawFiftyTimes.dispose();
            btnDrawFiftyTimes = null;
        }
        if (btnDrawTenTimes != null)
        {
            btnDrawTenTimes.dispose();
            btnDrawTenTimes = null;
        }
        if (TitleBg != null)
        {
            // TitleBg is unloaded before its GameObject is destroyed, then the field is nulled.
            TitleBg.Unload();
            Destroy(TitleBg.gameObject);
            TitleBg = null;
        }

        // The fixed atlas widgets join the grid backgrounds already in cleanList, so a single loop
        // cleans them all. The null check skips any that were never created.
        cleanList.Add(chest);
        cleanList.Add(key);
        cleanList.Add(moneyBg1);
        cleanList.Add(moneyBg2);
        cleanList.Add(title);
        cleanList.Add(chestRecordBg);
        cleanList.Add(preview);
        cleanList.Add(tempWareh);
        cleanList.Add(cutoffline);
        cleanList.Add(centerFrame);
        cleanList.Add(newMark);
        for (int i = 0; i < cleanList.Count; i++)
        {
            if (cleanList[i] != null)
                cleanList[i].Clean();
        }
        cleanList.Clear();

        // Resets the flag set by onDrawClick. Then the treasure and firstCharge atlases are
        // released and the mediator is removed, and base.destroy runs last.
        ChestOpenWindow.inwindow = false;

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("treasure", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("firstCharge", "uiatlas"));

        AppFacade.getInstance().RemoveMediator("TreasureMediator");
        AppFacade.getInstance().SendNotification("sCloseTreasure");
        base.destroy();
    }

    /// <summary>
    /// Static so that code without a window reference can toggle the mark. The null check makes the
    /// call do nothing before initUI has created the mark.
    /// </summary>
    public static void showNewMark(bool show)
    {
        if (null != newMark)
            newMark.gameObject.SetActive(show);
    }
}
