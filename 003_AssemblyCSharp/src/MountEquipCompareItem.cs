/*
 * Builds and fills a tooltip-style panel that describes one mount equipment item inside a compare
 * window. Start calls initComponet, which creates all widgets once; setDatas then fills them from
 * an EquipVO. If setDatas runs before the widgets exist, it stores its arguments and initComponet
 * replays the call when it finishes. Layout works with one running cursor, containMAXHeight, which
 * moves downward (more negative) as each section is placed. When the content is taller than the
 * visible area, setDatas adds clipping, a collider and drag scrolling to the inner UIPanel, then
 * sizes the window background from the final cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class MountEquipCompareItem : BasePanel
{
    /// <summary>
    /// Set to true only at the end of initComponet; setDatas checks it to decide whether the
    /// widgets can be filled yet.
    /// </summary>
    public bool isCreate;
    /// <summary>
    /// Marks that setDatas was called early and must be replayed from initComponet with the stored
    /// _dressData and Comparewin.
    /// </summary>
    private bool isWaiting;
    private UISprite bgSprite;

    private UISprite nameBg;

    //标识
    private UILabel itemCareerLabel;
    //名称
    private UILabel itemNameText;
    //部位
    private UILabel itemPartText;
    //铸造等级
    private UILabel itemLvlText;

    private ToolImage itemImage;
    //滚动容器
    private UIPanel uiPanel;
    private BoxCollider bc;
    private UIDraggablePanel dragPanel;

    //装备强化相关属性
    private UILabel itemGradeText;

    //装备属性
    private UILabel itemProText;

    //超级属性
    private UILabel itemSuperProText;

    //轮回属性
    private UILabel itemWashLabel;

    //镶嵌属性
    private UILabel itemInlayLabel;

    //价格
    private UILabel itemPriceText;
    private UISprite moneySprite;

    private UISprite separatorSprite1;
    private UISprite separatorSprite2;
    private UISprite separatorSprite3;
    private UISprite separatorSprite4;
    private UISprite separatorSprite5;
    private UISprite separatorSprite6;

    //最大高度
    public int containMAXHeight;
    /// <summary>
    /// Vertical offset of the first scrolled section below the header. setDatas subtracts it from
    /// containMAXHeight before placing anything.
    /// </summary>
    private int startY = 138;//显示区域从这里开始显示
    /// <summary>
    /// Visible content height. When the absolute cursor exceeds it, the section area becomes a
    /// clipped, draggable panel, and the cursor is reset to -490 so the price row sits under the
    /// visible region.
    /// </summary>
    private int defaultHeight = 490;//显示区域能容纳的最大值
    private int maxHeight = 0;
    private ToolVO thisvo;
    private GameObject go;
    private double equipScore;
    private EquipVO tempVO;
    //两个按钮
    private CustomInlayButton downBtn;
    private CustomInlayButton upBtn;
    private ToolVO _dressData;
    //已穿上标识符
    private UISprite dressOnSprite;
    private CompareWindow Comparewin;

    void Start()
    {
        // initComponet creates every widget up front. Labels and separators that appear only for
        // some items start inactive, and setDatas turns them on as needed.
        initComponet();
    }

    //初始化组件
    public void initComponet()
    {
        //头部颜色
        nameBg = UICreate.createUISprite(this.gameObject, "titleBg2", 175, -25, null, null);
        // Header widgets are children of this.gameObject, so they stay fixed while the section
        // widgets under uiPanel scroll. Depths layer them: backgrounds 0, name 1, icon and info
        // labels 2, worn marker 5.
        nameBg.SetDimensions(300, 30);
        nameBg.name = "nameBg";
        nameBg.depth = 0;

        //背景颜色容器
        bgSprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard2", 0, 0, null, null);
        bgSprite.pivot = UIWidget.Pivot.TopLeft;
        bgSprite.transform.localPosition = new Vector3(15, -42);
        bgSprite.name = "bg";
        bgSprite.depth = 0;

        //物品名称
        itemNameText = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.transform.localPosition = new Vector3(175, -25, 0);
        itemNameText.name = "itemNameText";
        itemNameText.depth = 1;

        go = UICreate.createGameObject(this.gameObject, 0, 0, 0);
        itemImage = go.AddComponent<ToolImage>();
        go.name = "itemImage";
        //物品图片缩放比
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(65, -90, 0);
        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;
        //禁用图片的点击、拖拽属性
        itemImage.enable = false;

        //物品标识
        itemCareerLabel = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        itemCareerLabel.transform.localPosition = new Vector3(115, -70, 0);
        itemCareerLabel.name = "itemCareerLabel";
        itemCareerLabel.depth = 2;

        //物品铸造等级
        itemLvlText = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        itemLvlText.transform.localPosition = new Vector3(115, -92, 0);
        itemLvlText.name = "itemLvlText";
        itemLvlText.depth = 2;

        //物品部位
        itemPartText = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        itemPartText.transform.localPosition = new Vector3(115, -114, 0);
        itemPartText.name = "itemPartText";
        itemPartText.depth = 2;

        dressOnSprite = UICreate.createUISprite(this.gameObject, "dressOn", 275, -90, null, null);
        dressOnSprite.SetDimensions(108, 79);
        dressOnSprite.depth = 5;
        dressOnSprite.name = "dressOnSprite";

        //装备物品的容器
        uiPanel = UICreate.createGameObject(this.gameObject, 0, 0, 0).AddComponent<UIPanel>();
        // The panel takes a fresh depth from PopupUtil so the scrolled sections draw in their own
        // panel above the header. Clipping and dragging are added to it later by setDatas only
        // when needed.
        uiPanel.name = "UIPanel";
        uiPanel.depth = PopupUtil.getNewDepth();

        //强化得分
        itemGradeText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        // Every section label is 300 wide with ResizeHeight, so its height grows with its text.
        // setDatas reads printedSize.y after setting text to advance the layout cursor.
        itemGradeText.pivot = UIWidget.Pivot.TopLeft;
        itemGradeText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemGradeText.SetDimensions(300, 0);
        itemGradeText.spacingY = 4;
        itemGradeText.name = "itemGradeText";

        // Each separator is a 300x4 line drawn one depth above the background. setDatas centres it
        // at x=175, which is half the label width plus the 25 margin.
        separatorSprite2 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite2.SetDimensions(300, 4);
        separatorSprite2.depth = bgSprite.depth + 1;
        separatorSprite2.name = "separatorSprite2";

        //装备属性
        itemProText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemProText.pivot = UIWidget.Pivot.TopLeft;
        itemProText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemProText.SetDimensions(300, 0);
        itemProText.spacingY = 4;
        itemProText.name = "itemProText";

        separatorSprite3 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite3.SetDimensions(300, 4);
        separatorSprite3.depth = bgSprite.depth + 1;
        separatorSprite3.gameObject.SetActive(false);
        separatorSprite3.name = "separatorSprite3";

        //超级属性显示隐藏
        itemSuperProText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemSuperProText.pivot = UIWidget.Pivot.TopLeft;
        itemSuperProText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemSuperProText.SetDimensions(300, 0);
        itemSuperProText.spacingY = 4;
        itemSuperProText.name = "itemSuperProText";
        itemSuperProText.gameObject.SetActive(false);

        separatorSprite6 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite6.SetDimensions(300, 4);
        separatorSprite6.depth = bgSprite.depth + 1;
        separatorSprite6.name = "separatorSprite6";
        separatorSprite6.gameObject.SetActive(false);

        //轮回属性信息
        itemWashLabel = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemWashLabel.pivot = UIWidget.Pivot.TopLeft;
        itemWashLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemWashLabel.SetDimensions(300, 0);
        itemWashLabel.spacingY = 4;
        itemWashLabel.name = "itemWashLabel";
        itemWashLabel.gameObject.SetActive(false);

        separatorSprite4 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite4.SetDimensions(300, 4);
        separatorSprite4.depth = bgSprite.depth + 1;
        separatorSprite4.name = "separatorSprite4";
        separatorSprite4.gameObject.SetActive(false);
        //镶嵌属性
        itemInlayLabel = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemInlayLabel.pivot = UIWidget.Pivot.TopLeft;
        itemInlayLabel.SetDimensions(300, 0);
        itemInlayLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemInlayLabel.spacingY = 4;
        itemInlayLabel.name = "itemInlayLabel";
        itemInlayLabel.gameObject.SetActive(false);

        separatorSprite5 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite5.SetDimensions(300, 4);
        separatorSprite5.depth = bgSprite.depth + 1;
        separatorSprite5.name = "separatorSprite5";
        separatorSprite5.gameObject.SetActive(false);


        // Both buttons start at a shared placeholder position and stay hidden. setDatas moves them
        // next to the price row and shows them only when the content needs scrolling.
        downBtn = UICreate.createCustomInlayButton(this.gameObject, "downBtn", "down", "down", "", 945, -90, OnBtnClick, "MyUISettings");
        downBtn.setDepth(2);
        downBtn.gameObject.SetActive(false);
        downBtn.setSize(30, 20);
        upBtn = UICreate.createCustomInlayButton(this.gameObject, "upBtn", "up", "up", "", 945, -90, OnBtnClick, "MyUISettings");
        upBtn.setDepth(2);
        upBtn.gameObject.SetActive(false);
        upBtn.setSize(30, 20);

        itemPriceText = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        itemPriceText.pivot = UIWidget.Pivot.TopLeft;
        itemPriceText.name = "itemPriceText";

        // The money icon stays hidden until setDatas finds a positive sysPrice.
        moneySprite = UICreate.createMoneyIcon(this.gameObject, 1, 0, 0, -0.01f, 0);
        moneySprite.gameObject.SetActive(false);
        isCreate = true;
        // Replays a setDatas call that arrived before the widgets existed. The order matters:
        // isCreate is already true here, so the replayed call goes past its early return.
        if (isWaiting)
        {
            isWaiting = false;
            setDatas(_dressData, Comparewin);
        }
    }

    private void OnBtnClick(GameObject go)
    {
    }
    //设置数据
    public void setDatas(ToolVO dressData, CompareWindow fw)
    {
        // The arguments are stored before the isCreate check so that initComponet can replay them.
        // Both fields are cleared again at the end of a completed call.
        this._dressData = dressData;
        this.Comparewin = fw;
        if (!isCreate)
        {
            isWaiting = true;
            return;
        }
        // Moves the cursor below the header. Starting from 0, it becomes -138, and the first
        // section is placed there.
        containMAXHeight -= startY;
        tempVO = dressData as EquipVO;
        itemImage.Value = tempVO;
        itemCareerLabel.text = LanUtil.getValue(110921);
        // The part label key is found by offset from 110909. For example, a part number of 3 from
        // MountEquipUtil.getPart gives key 110912, which is formatted into the text from key
        // 100557.
        itemPartText.text = LanUtil.StringProfile(LanUtil.getValue(100557), LanUtil.getValue(110909 + MountEquipUtil.getPart(tempVO.id)));
        itemNameText.text = ToolUtil.getEquipItemName(tempVO);
        itemLvlText.text = LanUtil.getValue("100546") + tempVO.use_lvl;

        itemGradeText.transform.localPosition = new Vector3(30, containMAXHeight);
        equipScore = 0;
        int part = ToolUtil.getEquipsPart(tempVO.id);
        // The shown score is the item's force truncated to an int, wrapped in colour markup. For
        // weapons, a second line adds luckValue.
        equipScore = IntensifyUtil.GetForce(tempVO);
        itemGradeText.text += LanUtil.StringProfile("[044d83]", LanUtil.getValue(105452), "[-][ff00ff]", ((int)equipScore).ToString(), "[-]");

        if (part == ToolUtil.PART_WEAPON)
        {
            itemGradeText.text += "\n" + LanUtil.getValue(107034) + tempVO.luckValue;
        }
        // The cursor advances by the printed height plus a 3 gap. For example, from -138 with a
        // 48-high label it moves to -189, and the separator is placed there.
        containMAXHeight -= (int)itemGradeText.printedSize.y + 3;
        separatorSprite2.transform.localPosition = new Vector3(175, containMAXHeight);


        //分隔线3
        containMAXHeight -= 5;
        // Runs only when the label already holds text. On a widget's first fill the text is still
        // empty, so only the placement below applies.
        if (itemProText.text != "")
        {
            //基础属性
            itemProText.transform.localPosition = new Vector3(30, containMAXHeight);
            separatorSprite3.gameObject.SetActive(true);
            containMAXHeight -= ((int)itemProText.printedSize.y - 20);
            separatorSprite3.transform.localPosition = new Vector3(175, containMAXHeight);
        }
        itemProText.text = LanUtil.getValue(107029) + "\n";
        itemProText.text = equipDetail(tempVO);
        itemProText.transform.localPosition = new Vector3(30, containMAXHeight);
        separatorSprite3.gameObject.SetActive(true);
        // The cursor advances by the printed height minus 20. For example, a 100-high attribute
        // block moves it by 80 before separator 3 is placed.
        containMAXHeight -= ((int)itemProText.printedSize.y - 20);
        separatorSprite3.transform.localPosition = new Vector3(175, containMAXHeight);

        //分隔线6
        containMAXHeight -= 5;
        //超级属性
        if (tempVO.superInfo.Count > 0 && tempVO.superInfo[0].currPro != 0)
        {
            // This section appears only when the list is non-empty and its first entry has a
            // nonzero current value. Each row shows the green attribute name, the current value
            // and its min–max range in full-width brackets.
            itemSuperProText.gameObject.SetActive(true);
            itemSuperProText.text = LanUtil.getValue(107030) + "\n";
            separatorSprite6.gameObject.SetActive(true);
            for (int i = 0; i < tempVO.superInfo.Count; i++)
            {
                EquipWashGroupVO groupVO = tempVO.superInfo[i];
                itemSuperProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(groupVO.attribute_type) + ":", "00ff00")
                    + groupVO.currPro + "（" + groupVO.minPro + "-" + groupVO.maxPro + "）";
                // No newline is added after the last row, so the measured height does not include
                // an empty trailing line.
                if (i < tempVO.superInfo.Count - 1)
                    itemSuperProText.text += "\n";
            }
            itemSuperProText.transform.localPosition = new Vector3(30, containMAXHeight);
            // The cursor moves by the printed height plus 5, then a further 5 below the separator.
            containMAXHeight -= ((int)itemSuperProText.printedSize.y + 5);
            separatorSprite6.transform.localPosition = new Vector3(175, containMAXHeight);
            containMAXHeight -= 5;
        }
        //轮回属性
        if (tempVO.isWashed())
        {
            // Only the first wash entry's value decides whether the whole wash block is shown.
            if (tempVO.washInfo.currWashInfo[0].currPro != 0)
            {
                itemWashLabel.gameObject.SetActive(true);
                itemWashLabel.transform.localPosition = new Vector3(30, containMAXHeight);
                itemWashLabel.text = LanUtil.getValue(107031) + "\n";

                for (int i = 0; i < tempVO.washInfo.currWashInfo.Count; i++)
                {
                    EquipWashGroupVO groupVO = tempVO.washInfo.currWashInfo[i];
                    itemWashLabel.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(groupVO.attribute_type) + ":" + groupVO.currPro, ToolUtil.QuasInt[groupVO.color]);
                    // Entries are laid out two per row. Even indices are padded by getSpaceByStr
                    // so the second column lines up, and odd indices end the row.
                    if (i % 2 != 0)
                        itemWashLabel.text += "\n";
                    else
                        itemWashLabel.text += getSpaceByStr(groupVO.currPro + "");
                }
                // With an even count, the last entry is at an odd index and ends with a newline.
                // In that case the cursor moves 17 less than the printed height; with an odd count
                // it moves by the full height.
                if (tempVO.washInfo.currWashInfo.Count % 2 == 0)
                    containMAXHeight -= ((int)itemWashLabel.printedSize.y - 17);
                else
                    containMAXHeight -= (int)itemWashLabel.printedSize.y;
                separatorSprite4.gameObject.SetActive(true);
                separatorSprite4.transform.localPosition = new Vector3(175, containMAXHeight);
            }
        }

        //永久镶嵌属性
        if (tempVO.jewel_list.Count > 0) //洞不为0
        {
            // Regular jewels are listed one per line: the jewel's name, then each property from
            // its proList.
            containMAXHeight -= 5;
            itemInlayLabel.gameObject.SetActive(true);
            itemInlayLabel.transform.localPosition = new Vector3(30, containMAXHeight);
            itemInlayLabel.text = LanUtil.getValue(107032) + "\n";
            for (int i = 0; i < tempVO.jewel_list.Count; i++)
            {
                // Each jewel's definition is looked up by converting its obj_id to a string for
                // MoreUtil.getVoById.
                ToolVO vo = MoreUtil.getVoById(tempVO.jewel_list[i].obj_id + "");
                itemInlayLabel.text += vo.name + "     ";
                for (int j = 0; j < vo.proList.Count; j++)
                {
                    // Each proList entry is used as a two-element list: index 0 is the attribute
                    // key translated to a name, and index 1 is its value.
                    List<object> propInfo = vo.proList[j] as List<object>;
                    itemInlayLabel.text += IntensifyUtil.switchProStringToName(propInfo[0] + "") + "：" + propInfo[1];
                }
                if (i < tempVO.jewel_list.Count - 1)
                    itemInlayLabel.text += "\n";
            }
            // The cursor moves by the full inlay block height, and separator 5 is placed below it.
            containMAXHeight -= (int)itemInlayLabel.printedSize.y;
            separatorSprite5.gameObject.SetActive(true);
            separatorSprite5.transform.localPosition = new Vector3(175, containMAXHeight);
        }
        //是否有特效宝石
        if (tempVO.specialJewel.obj_id != 0)
        {
            // With no regular jewels, the inlay header has not been written yet. It is created
            // here alone and measured before the special jewel is appended.
            if (tempVO.jewel_list.Count == 0)
            {
                containMAXHeight -= 5;
                itemInlayLabel.gameObject.SetActive(true);
                itemInlayLabel.transform.localPosition = new Vector3(30, containMAXHeight);
                itemInlayLabel.text = LanUtil.getValue(107032);
                containMAXHeight -= (int)itemInlayLabel.printedSize.y;
            }
            // The special jewel is appended on a new line of the same inlay label. The cursor then
            // moves a fixed 24 instead of being measured again.
            ToolVO vo = MoreUtil.getVoById(tempVO.specialJewel.obj_id + "");
            itemInlayLabel.text += "\n" + vo.name + "     ";
            for (int j = 0; j < vo.proList.Count; j++)
            {
                List<object> propInfo = vo.proList[j] as List<object>;
                itemInlayLabel.text += IntensifyUtil.switchProStringToName(propInfo[0] + "") + "：" + propInfo[1];
            }
            containMAXHeight -= 24;
            separatorSprite5.gameObject.SetActive(true);
            separatorSprite5.transform.localPosition = new Vector3(175, containMAXHeight);
        }

        // Records the content extent: the absolute cursor plus 3.
        maxHeight = DataUtils.absInt(containMAXHeight) + 3;
        //在出现滚动容器的时候设置两个按钮
        if (DataUtils.absInt(containMAXHeight) > defaultHeight)
        {
            // This branch runs only when the content is taller than the 490 visible height. The
            // buttons become visible and the panel switches to soft clipping.
            downBtn.gameObject.SetActive(true);
            upBtn.gameObject.SetActive(true);
            uiPanel.clipping = UIDrawCall.Clipping.SoftClip;

            // The collider covers the full content below the header. For example, with the cursor
            // at -600: y = -(600+138)/2 = -369, and height = 600-138 = 462, in whole-number
            // arithmetic.
            var x = fw.w / 2;
            var y = -(DataUtils.absInt(containMAXHeight) + startY) / 2;
            var h = DataUtils.absInt(containMAXHeight) - startY;
            var w = fw.w;
            bc = uiPanel.gameObject.AddComponent<BoxCollider>();
            bc.center = new Vector3(x, y);
            bc.size = new Vector3(w, h);

            //这里显示窗口内容从title  + 30开始显示
            containMAXHeight = -defaultHeight;
            // The clip region reuses the same formulas with the cursor forced to -490. This gives
            // y = -(490+138)/2 = -314 and height 352, so only that band is visible and the
            // collider area beyond it can be dragged into view.
            x = fw.w / 2;
            y = -(DataUtils.absInt(containMAXHeight) + startY) / 2;
            h = DataUtils.absInt(containMAXHeight) - startY;
            w = fw.w;
            uiPanel.baseClipRegion = new Vector4(x, y, w, h);
            // dragPanel.scale is set to Vector3.up so dragging moves the panel only vertically.
            // UIDragPanelContents lets drags on the panel's own collider drive that movement.
            dragPanel = uiPanel.gameObject.AddComponent<UIDraggablePanel>();
            dragPanel.scale = Vector3.up;
            uiPanel.gameObject.AddComponent<UIDragPanelContents>();

        }

        //价格
        containMAXHeight -= 10;
        // The price row goes 10 below the last section, or 10 below -490 after a scroll reset. The
        // buttons sit 10 lower, on the right.
        itemPriceText.transform.localPosition = new Vector3(30, containMAXHeight);
        downBtn.setLocation(270, containMAXHeight - 10, -10f);
        upBtn.setLocation(305, containMAXHeight - 10, -10f);
        // A positive sysPrice shows the amount, plus an icon whose sprite name is built from
        // sellMoneyType. Otherwise alternate text from key 105502 appears and the icon is hidden.
        if (tempVO.sysPrice > 0)
        {
            itemPriceText.text = LanUtil.getValue(105501) + "    " + tempVO.sysPrice;
            moneySprite.spriteName = "money_" + tempVO.sellMoneyType;
            moneySprite.transform.localPosition = new Vector3(97, containMAXHeight - 10);
            moneySprite.gameObject.SetActive(true);
        }
        else
        {
            itemPriceText.text = LanUtil.getValue(105502);
            moneySprite.gameObject.SetActive(false);
        }
        // A final 35 margin is added before the window and background are sized from the cursor.
        // The background is 30 narrower than the window and 50 shorter than the cursor depth.
        containMAXHeight -= 35;
        //对容器背景进行设定
        fw.setBGsize(DataUtils.absInt(containMAXHeight));

        //对容器背景进行设定
        bgSprite.SetDimensions(fw.w - 30, DataUtils.absInt(containMAXHeight) - 50);

        //粉碎之前手动释放  因为绝对在等待状态设置了对象，但是没有初始化
        this.Comparewin = null;
        this._dressData = null;

        int level = tempVO.intensifyLevel;
    }

    //属性介绍
    string equipDetail(ToolVO tempVO)
    {
        // Returns "" when the item is not an EquipVO. Otherwise it adds one line for each positive
        // stat, in a fixed order: attack, defence, health, hit, dodge, crit, toughness.
        EquipVO thisvo = tempVO as EquipVO;
        string str = "";
        if(thisvo == null) return "";
        // Each line is a green translated name followed by a white value, and ends with a newline.
        // For example, attack_min 120 with every other stat 0 yields a single attack line;
        // all-zero stats yield "".
        if (thisvo.attack_min > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("attack") + "：[-][ffffff]" + thisvo.attack_min+"[-]\n";
        }
        if (thisvo.defence_min > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("defence") + "：[-][ffffff]" + thisvo.defence_min + "[-]\n";
        }
        if (thisvo.hp > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("health") + "：[-][ffffff]" + thisvo.hp + "[-]\n";
        }
        if (thisvo.hit > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("hit") + "：[-][ffffff]" + thisvo.hit + "[-]\n";
        }
        if (thisvo.dodge > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("dodge") + "：[-][ffffff]" + thisvo.dodge + "[-]\n";
        }
        if (thisvo.crit > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("crit") + "：[-][ffffff]" + thisvo.crit + "[-]\n";
        }
        if (thisvo.toughness > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("toughness") + "：[-][ffffff]" + thisvo.toughness + "[-]\n";
        }
        return str;
    }

    /// <summary>
    /// Returns the width of the enhancement range for one attribute key at the item's current
    /// intensify level, shown as "+N" in blue. It returns "" when the config is missing, no entry
    /// matches, or the range width is 0.
    /// </summary>
    string equipDetail(ToolVO tempVO,string pro)
    {
        EquipVO thisvo = tempVO as EquipVO;
        string str = "";
         if (IntensifyConfig.getConfig() != null)
            {
                IntensifyUtil.initIntensifyProArray();
                // Reads the config block under key "1" and walks its refine_result array, stopping
                // at the first entry whose equip_part equals the item's part.
                Dictionary<string, object> conf = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "1") as Dictionary<string, object>;
                List<object> list = JsonUtil.getMiniObject(conf, "refine_result") as List<object>;
                int num = list.Count;
                for (int i = 0; i < num; i++)
                {
                    if (JsonUtil.getInt(conf, "refine_result." + i + ".equip_part") == thisvo.part)
                    {
                        Dictionary<string, object> result = JsonUtil.getMiniObject(conf, "refine_result." + i) as Dictionary<string, object>;
                        // The attribute key list is indexed by part minus 1, so parts count from
                        // 1.
                        List<string> proKeyList = IntensifyUtil.intensifyProArray[thisvo.part - 1];
                        for (int j = 0; j < proKeyList.Count; j++)
                        {
                            int low;
                            int high;
                            // At level 0 both bounds are 0, so nothing is added. Otherwise, the
                            // bounds come from row intensifyLevel-1 of that key. For example, a
                            // row of 30 and 45 gives "+15".
                            if (thisvo.intensifyLevel == 0)
                                low = 0;
                            else
                                low = JsonUtil.getInt(result, proKeyList[j] + "." + (thisvo.intensifyLevel - 1) + ".0");
                            if (thisvo.intensifyLevel == 0)
                                high = 0;
                            else
                                high = JsonUtil.getInt(result, proKeyList[j] + "." + (thisvo.intensifyLevel - 1) + ".1");
                            if (proKeyList[j] == pro)
                            {
                                if (DataUtils.absInt(low - high) == 0)
                                {
                                    break;
                                }
                                str += HtmlUtil.Color("+" + DataUtils.absInt(low - high), "609bfd");
                                break;
                            }
                        }
                        // Only the first matching part entry is used.
                        break;
                    }
                }
            }
        return str;

    }

    //把字符串按照三个字符的长度返回
    private string get3LengthStrByStr(string str)
    {
        // Pads a string with fewer spaces as it gets longer, for lengths 1 to 10. Empty strings
        // and strings longer than 10 are returned unchanged.
        if (str.Length == 1)
        {
            return str + "                   ";
        }
        else if (str.Length == 2)
        {
            return str + "                 ";
        }
        else if (str.Length == 3)
        {
            return str + "                ";
        }
        else if (str.Length == 4)
        {
            return str + "              ";
        }
        else if (str.Length == 5)
        {
            return str + "            ";
        }
        else if (str.Length == 6)
        {
            return str + "          ";
        }
        else if (str.Length == 7)
        {
            return str + "        ";
        }
        else if (str.Length == 8)
        {
            return str + "      ";
        }
        else if (str.Length == 9)
        {
            return str + "   ";
        }
        else if (str.Length == 10)
        {
            return str + "  ";
        }
        else
            return str;
    }

    /// <summary>
    /// Returns the padding put after an even-index wash entry, based on how many characters its
    /// value has. Padding shrinks for lengths 1 to 5; other lengths get the default.
    /// </summary>
    private string getSpaceByStr(string str)
    {
        string result = "          ";
        if (str.Length == 1)
        {
            result = "             ";
        }
        else if (str.Length == 2)
        {
            result = "           ";
        }
        else if (str.Length == 3)
        {
            result = "         ";
        }
        else if (str.Length == 4)
        {
            result = "       ";
        }
        else if (str.Length == 5)
        {
            result = "      ";
        }
        return result;
    }

    //检测装备部位的所有类型标识类似护甲
    private string ProType
    {
        // Gives the property category name for the current item's part, found through
        // ToolUtil.getEquipsPart. It requires tempVO, so it only works after setDatas has run.
        get
        {
            return IntensifyUtil.GetPropertyNameByPart(ToolUtil.getEquipsPart(this.tempVO.id));
        }
    }

    //用来检测同部位装备的颜色显示
    private string AllEquipSameWithThis(int color)
    {
        // Builds a line of part labels for every part whose property category matches the current
        // item's. Each label is coloured with the given quality colour or greyed out with
        // [7f7f7f].
        string str = "";
        // Starts at 1, so index 0 of partLabel is never listed.
        for (int i = 1; i < ToolUtil.partLabel.Length; i++)
        {
                if (IntensifyUtil.GetPropertyNameByPart(i) == this.ProType)
                {
                    if (tempVO.packType == PackCategory.EQUIP_PACK)
                    {
                        // For an item in the equip pack, an upper suit colours every matching
                        // part.
                        if (tempVO.suitInfo.upper_is_suit == 1)
                        {
                            str = str + FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
                        }
                        else
                        {
                            // Otherwise, a part is coloured only if the player wears an item there
                            // with colour at least 4, use level at least 20, and the same colour
                            // as the suit. Its level must also pass the suit test: at least the
                            // suit level when is_min_level is nonzero, or exactly equal when it is
                            // zero.
                            if (PlayerInfoUtil.equipList.ContainsKey(i) && PlayerInfoUtil.equipList[i].color >= 4 && PlayerInfoUtil.equipList[i].use_lvl >= 20 && PlayerInfoUtil.equipList[i].color == tempVO.suitInfo.color &&
                                (tempVO.suitInfo.is_min_level != 0 ? PlayerInfoUtil.equipList[i].use_lvl >= tempVO.suitInfo.level :
                                 PlayerInfoUtil.equipList[i].use_lvl == tempVO.suitInfo.level)
                                
                                )
                            {
                                str = str + FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
                            }
                            else
                            {
                                str = str + "[7f7f7f]" + ToolUtil.partLabel[i] + "[-] ";
                            }
                        }
                    }
                    else
                    {
                        // Outside the equip pack, only the item's own part is coloured.
                        if (i == ToolUtil.getEquipsPart(tempVO.id))
                            str = str + FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
                        else
                            str = str + "[7f7f7f]" + ToolUtil.partLabel[i] + "[-] ";
                    }
                }
            }
        return str;
    }

    //套装属性显示
    private string SetSuitPro(List<object> config)
    {
        // Turns suit bonus config entries into text lines. Only indices 0 and 1 add text: the
        // 3-piece bonus as a flat value, and the 6-piece bonus with a % suffix. Lines are joined
        // by newlines.
        string result = "";
        // A null config yields "". An empty config also yields "", because the loop does not run.
        if (config == null) return "";
        for (int i = 0; i < config.Count; i++)
        {
            // In this branch count is below 6, so the 6-piece line is always grey. The 3-piece
            // line is white once count reaches 3; for example, count 4 gives white 3-piece and
            // grey 6-piece.
            if (tempVO.suitInfo.upper_is_suit == 0 && tempVO.suitInfo.count < 6)
            {
                if (i == 0)
                {
                    result += (tempVO.suitInfo.count < 3 ? "[7f7f7f]" : "[ffffff]") + string.Format(LanUtil.getValue(100562), "3") + "  ";
                    result += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0"))
                        + "+" + JsonUtil.getFloat(config, i + ".1") + "[-]";
                }
                else if (i == 1)
                {
                    result += (tempVO.suitInfo.count < 6 ? "[7f7f7f]" : "[ffffff]") + string.Format(LanUtil.getValue(100562), "6") + "  ";
                    result += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0"))
                        + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            else if (tempVO.suitInfo.upper_is_suit == 1)
            {
                // An upper suit greys the 3-piece line, appends the text from key 108154, and
                // shows the 6-piece line in white.
                if (i == 0)
                {
                    result += "[7f7f7f]" + string.Format(LanUtil.getValue(100562), "3") + "  ";
                    result += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0"))
                        + "+" + JsonUtil.getFloat(config, i + ".1") + "[-]"; 
                        result += LanUtil.getValue("108154");
                }
                else if (i == 1)
                {
                    result += "[ffffff]" + string.Format(LanUtil.getValue(100562), "6") + "  ";
                    result += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0"))
                        + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            else if (tempVO.suitInfo.count == 6)
            {
                // When neither earlier branch applies and count is exactly 6, both lines are
                // white. Any other combination adds only the separating newlines.
                if (i == 0)
                {
                    result += "[ffffff]" + string.Format(LanUtil.getValue(100562), "3") + "  ";
                    result += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0"))
                        + "+" + JsonUtil.getFloat(config, i + ".1") + "[-]";
                }
                else if (i == 1)
                {
                    result += "[ffffff]" + string.Format(LanUtil.getValue(100562), "6") + "  ";
                    result += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0"))
                        + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            // No newline follows the last config entry.
            if (i < config.Count - 1)
                result += "\n";
        }
        return result;
    }
}
