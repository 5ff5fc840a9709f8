/*
 * Builds a detail panel for one piece of mount equipment carried in a FlauntVO message and sizes
 * the owning FlauntWindow to fit it. initComponet creates every widget once, then setDatas
 * deserializes the item, fills each text block, and stacks the blocks top to bottom with the
 * running cursor containMAXHeight. If setDatas arrives before the widgets exist, it stores its
 * arguments and initComponet replays the call once creation finishes. When the stacked content is
 * taller than defaultHeight, the text blocks are clipped to a draggable panel, and the up and down
 * buttons spring that panel between its top and bottom.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class FlauntMountEquip : BasePanel
{
    /// <summary>
    /// Vertical offset below the header. setDatas subtracts it from the cursor before laying out
    /// any block, and the clip-region and collider maths also use it.
    /// </summary>
    private int startY = 138;

    /// <summary>
    /// Visible content depth of 490 units. Content deeper than this turns on clipping and
    /// scrolling, and the down button scrolls by the excess over this value.
    /// </summary>
    private int defaultHeight = 49 * 10;

    /// <summary>
    /// Full content depth, stored only when scrolling is enabled. OnBtnClick reads it to find the
    /// bottom scroll position.
    /// </summary>
    private int maxHeight = 0;

    /// <summary>
    /// Set at the end of initComponet. setDatas checks it to decide whether to lay out now or
    /// defer.
    /// </summary>
    public bool isCreate = false;

    /// <summary>
    /// True while a setDatas call is parked until the widgets are created.
    /// </summary>
    private bool isWaiting = false;

    private UISprite bgSprite;

    private UISprite nameBg;

    private UILabel itemCareerLabel;

    private UILabel itemNameText;

    private UILabel itemPartText;

    private UILabel itemLvlText;

    private ToolImage itemImage;

    private UIPanel uiPanel;

    private UnityEngine.BoxCollider bc;

    private UIDraggablePanel dragPanel;

    private UILabel itemGradeText;

    private UILabel itemProText;

    private UILabel itemSuperProText;

    // 洗练属性
    private UILabel itemWashLabel;

    // 镶嵌属性
    private UILabel itemInlayLabel;

    private UILabel itemPriceText;

    private UISprite moneySprite;

    private UISprite separatorSprite2;

    private UISprite separatorSprite3;

    private UISprite separatorSprite4;

    private UISprite separatorSprite5;

    private UISprite separatorSprite6;

    /// <summary>
    /// Running y cursor for the layout. It starts at 0, and setDatas only moves it downward, so its
    /// absolute value is the content depth so far.
    /// </summary>
    public int containMAXHeight = 0;

    /// <summary>
    /// This field and flawin hold the arguments only long enough to replay a deferred setDatas.
    /// Both are cleared at the end of a completed layout.
    /// </summary>
    private FlauntVO thisvo;

    private UnityEngine.GameObject go;

    /// <summary>
    /// Score that IntensifyUtil.GetForce computes for the shown item. It is compared with the score
    /// of the item the player wears in the same part.
    /// </summary>
    private double equipScore = 0;

    /// <summary>
    /// The up and down buttons share OnBtnClick, which tells them apart by GameObject name. Both
    /// stay hidden unless the content overflows.
    /// </summary>
    private CustomInlayButton downBtn;

    private CustomInlayButton upBtn;
    private FlauntWindow flawin;

    private void Start()
    {
        initComponet();
    }

    public void initComponet()
    {
        // The header strip and the name label share the position (175, -25), and the name label
        // draws one depth above the strip.
        nameBg = UICreate.createUISprite(gameObject, "titleBg2", 175, -25, null, null);
        nameBg.SetDimensions(300, 30);
        nameBg.name = "nameBg";
        nameBg.depth = 0;
        // With a TopLeft pivot, the background grows right and down from (15, -42). Its size is
        // set only at the end of setDatas.
        bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0, null, null);
        bgSprite.pivot = UIWidget.Pivot.TopLeft;
        bgSprite.transform.localPosition = new UnityEngine.Vector3(15, -42);
        bgSprite.name = "bg";
        bgSprite.depth = 0;

        itemNameText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.transform.localPosition = new UnityEngine.Vector3(175, -25, 0);
        itemNameText.name = "itemNameText";
        itemNameText.depth = 1;

        // Item icon holder. The count overlay is turned off and enable is set to false on the
        // ToolImage.
        go = UICreate.createGameObject(gameObject, 0, 0, 0);
        itemImage = go.AddComponent<ToolImage>();
        go.name = "itemImage";
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(65, -90, 0);
        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;
        itemImage.enable = false;

        // Its text is replaced in setDatas, so this initial lookup is only shown before data
        // arrives.
        itemCareerLabel = UICreate.createLabel(gameObject, LanUtil.getValue(110290), 0, 0, 100, 30, 20);
        itemCareerLabel.transform.localPosition = new UnityEngine.Vector3(110 + 5, -70 - 0, 0);
        itemCareerLabel.name = "itemCareerLabel";
        itemCareerLabel.depth = 2;

        itemLvlText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemLvlText.transform.localPosition = new UnityEngine.Vector3(110 + 5, -90 - 2, 0);
        itemLvlText.name = "itemLvlText";
        itemLvlText.depth = 2;

        itemPartText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemPartText.transform.localPosition = new UnityEngine.Vector3(110 + 5, -112 - 2, 0);
        itemPartText.name = "itemPartText";
        itemPartText.depth = 2;

        // Child panel with a fresh popup depth. Every block that may need to scroll is parented
        // here, while the header, icon, price and buttons stay on the outer object, so they remain
        // outside the clip region.
        uiPanel = UICreate.createGameObject(gameObject, 0, 0, 0).AddComponent<UIPanel>();
        uiPanel.name = "UIPanel";
        uiPanel.depth = PopupUtil.getNewDepth();

        // Each block label uses a TopLeft pivot, a width of 300 and ResizeFreely. After the text
        // is set, printedSize.y gives the real rendered height, which the cursor arithmetic in
        // setDatas depends on.
        itemGradeText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemGradeText.pivot = UIWidget.Pivot.TopLeft;
        itemGradeText.overflowMethod = UILabel.Overflow.ResizeFreely;
        itemGradeText.SetDimensions(300, 0);
        itemGradeText.spacingY = 4;
        itemGradeText.name = "itemGradeText";
        separatorSprite2 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite2.SetDimensions(300, 3);
        separatorSprite2.name = "separatorSprite2";

        itemProText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemProText.pivot = UIWidget.Pivot.TopLeft;
        itemProText.overflowMethod = UILabel.Overflow.ResizeFreely;
        itemProText.SetDimensions(300, 0);
        itemProText.spacingY = 4;
        itemProText.name = "itemProText";
        separatorSprite3 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite3.SetDimensions(300, 3);
        separatorSprite3.name = "separatorSprite3";

        itemSuperProText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemSuperProText.pivot = UIWidget.Pivot.TopLeft;
        itemSuperProText.overflowMethod = UILabel.Overflow.ResizeFreely;
        itemSuperProText.SetDimensions(300, 0);
        itemSuperProText.spacingY = 4;
        itemSuperProText.name = "itemSuperProText";
        // The super-attribute, wash and inlay blocks and their separators start hidden. setDatas
        // activates a block only when the item has data for it.
        itemSuperProText.gameObject.SetActive(false);
        separatorSprite6 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite6.SetDimensions(300, 3);
        separatorSprite6.name = "separatorSprite6";
        separatorSprite6.gameObject.SetActive(false);

        // 洗练
        itemWashLabel = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemWashLabel.pivot = UIWidget.Pivot.TopLeft;
        itemWashLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        itemWashLabel.SetDimensions(300, 0);
        itemWashLabel.spacingY = 4;
        itemWashLabel.name = "itemWashLabel";
        itemWashLabel.gameObject.SetActive(false);
        separatorSprite4 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite4.SetDimensions(300, 3);
        separatorSprite4.name = "separatorSprite4";
        separatorSprite4.gameObject.SetActive(false);

        // 镶嵌
        itemInlayLabel = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
        itemInlayLabel.pivot = UIWidget.Pivot.TopLeft;
        itemInlayLabel.SetDimensions(300, 0);
        itemInlayLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        itemInlayLabel.spacingY = 4;
        itemInlayLabel.name = "itemInlayLabel";
        itemInlayLabel.gameObject.SetActive(false);
        separatorSprite5 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite5.SetDimensions(300, 3);
        separatorSprite5.name = "separatorSprite5";
        separatorSprite5.gameObject.SetActive(false);

        // Both buttons are created at the same spot. setDatas moves them beside the price row.
        downBtn = UICreate.createCustomInlayButton(gameObject, "downBtn", "down", "down", "", 945, -90, this.OnBtnClick, "MyUISettings", true);
        downBtn.setDepth(2);
        downBtn.gameObject.SetActive(false);
        downBtn.setSize(30, 20);
        upBtn = UICreate.createCustomInlayButton(gameObject, "upBtn", "up", "up", "", 945, -90, this.OnBtnClick, "MyUISettings", true);
        upBtn.setDepth(2);
        upBtn.gameObject.SetActive(false);
        upBtn.setSize(30, 20);

        itemPriceText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemPriceText.pivot = UIWidget.Pivot.TopLeft;
        itemPriceText.name = "itemPriceText";

        moneySprite = UICreate.createMoneyIcon(gameObject, 1, 0, 0, -0.01f);
        moneySprite.gameObject.SetActive(false);

        // The flag is raised only after all widgets exist. A parked setDatas call then runs with
        // the stored arguments.
        isCreate = true;
        if (isWaiting)
        {
            isWaiting = false;
            setDatas(thisvo, flawin);
        }
    }

    /// <summary>
    /// The down button springs the clipped panel to y = maxHeight - defaultHeight to reveal the
    /// bottom; for example, a content depth of 700 gives 210. Any other button springs the panel
    /// back to zero at the same strength of 15.
    /// </summary>
    private void OnBtnClick(UnityEngine.GameObject go)
    {
        if (go.name == "downBtn")
        {
            SpringPanel.Begin(uiPanel.gameObject, new UnityEngine.Vector3(0, maxHeight - defaultHeight, 0), 15f);
        }
        else
        {
            SpringPanel.Begin(uiPanel.gameObject, UnityEngine.Vector3.zero, 15f);
        }
    }

    /// <summary>
    /// Null data returns before anything is stored. Otherwise the arguments are kept, and the
    /// layout runs at once or waits for initComponet.
    /// </summary>
    public void setDatas(FlauntVO data, FlauntWindow fw)
    {
        FlauntVO vo = data;
        if (vo == null)
        {
            return;
        }
        thisvo = vo;
        flawin = fw;
        if (!isCreate)
        {
            isWaiting = true;
            return;
        }

        // The cursor starts startY below its current value, which is -138 from the initial 0.
        containMAXHeight = containMAXHeight - startY;
        // The message is deserialized as Proto10001. The item is then built from its item id, and
        // the code treats it as an EquipVO throughout to set refine level, jewels and the special
        // jewel from the message.
        Proto10001 mountEquip = MsgUtil.unSerialize(vo.msg, typeof(Proto10001)) as Proto10001;
        ToolVO item = new ToolVO();
        item = MoreUtil.equip(mountEquip.item_id.ToString());
        item.bind = mountEquip.bind_status;
        (item as EquipVO).intensifyLevel = mountEquip.refine_level;
        (item as EquipVO).jewel_list = mountEquip.jewel_lists;
        (item as EquipVO).specialJewel = mountEquip.special_jewel;
        // Wash and super-attribute data must be filled here, because the isWashed and superInfo
        // checks below read them.
        SetEquipWashInfo((item as EquipVO), mountEquip);
        itemImage.Value = item;
        itemCareerLabel.text = LanUtil.getValue(110921);
        // The part name is the text id 110909 offset by the part index that MountEquipUtil
        // returns.
        itemPartText.text = LanUtil.StringProfile(LanUtil.getValue(100557), LanUtil.getValue(110909 + MountEquipUtil.getPart(item.id)));
        itemNameText.text = ToolUtil.getEquipItemName(item as EquipVO);
        itemLvlText.text = LanUtil.getValue("100546") + item.use_lvl;
        itemGradeText.transform.localPosition = new UnityEngine.Vector3(30, containMAXHeight, 0);
        // Looks up the item the player wears in the same part to compare scores. If nothing is
        // worn there, value stays 0 and the plain score branch is used.
        int part = ToolUtil.getEquipsPart(item.id);
        EquipVO vo2 = null;
        double value = 0;
        if (PlayerData.getInstance().data.equipList.TryGetValue(part, out vo2))
        {
            value = IntensifyUtil.GetForce(vo2);
        }
        equipScore = IntensifyUtil.GetForce(item);
        // With a worn item, the text is appended, with an up arrow and the gain or a down arrow
        // and the loss. Each score is cast to int before subtracting, so 1234.7 against 1000.2
        // shows 1234 with +234.
        if (vo2 != null)
        {
            if (equipScore > value)
            {
                itemGradeText.text += LanUtil.StringProfile("[044d83]",
                                                            LanUtil.getValue(105452),
                                                            "[-][ff00ff]",
                                                            ((int)equipScore).ToString(),
                                                            "[-]    [00ff00]+",
                                                            ((int)equipScore - (int)value).ToString(),
                                                            "     ↑[-]");
            }
            else if (equipScore < value)
            {
                itemGradeText.text += LanUtil.StringProfile("[044d83]",
                                                            LanUtil.getValue(105452),
                                                            "[-][ff00ff]",
                                                            ((int)equipScore).ToString(),
                                                            "[-]    [ff0000]-",
                                                            ((int)value - (int)equipScore).ToString(),
                                                            "     ↓[-]");
            }
            else
            {
                itemGradeText.text += LanUtil.StringProfile("[044d83]",
                                                            LanUtil.getValue(105452),
                                                            "[-][ff00ff]",
                                                            ((int)equipScore).ToString(),
                                                            "[-]");
            }
        }
        else
        {
            // Without a worn item, the text is assigned, not appended, so only the score is shown.
            itemGradeText.text = LanUtil.StringProfile("[044d83]",
                                                        LanUtil.getValue(105452),
                                                        "[-][ff00ff]",
                                                        ((int)equipScore).ToString(),
                                                        "[-]");
        }

        // Only the weapon part adds a line for the message's luck_value.
        if (part == ToolUtil.PART_WEAPON)
        {
            itemGradeText.text += "\n" + LanUtil.getValue(107034) + mountEquip.luck_value;
        }

        // Each block follows the same pattern. The cursor drops by the printed height plus a small
        // gap, a separator goes at the cursor, and the cursor drops 5 more before the next block
        // starts.
        containMAXHeight = containMAXHeight - (int)itemGradeText.printedSize.y - 3;
        separatorSprite2.transform.localPosition = new UnityEngine.Vector3(175, containMAXHeight, 0);
        containMAXHeight = containMAXHeight - 5;
        itemProText.text = LanUtil.getValue(107029) + "\n";
        // The stats text comes from equipDetail and replaces the header assigned on the line
        // before.
        itemProText.text = equipDetail(item);
        itemProText.transform.localPosition = new UnityEngine.Vector3(30, containMAXHeight, 0);
        separatorSprite3.gameObject.SetActive(true);
        // equipDetail ends every stat line with a newline. Here the printed height is subtracted
        // and then 20 is added back, rather than subtracting a gap.
        containMAXHeight = containMAXHeight - (int)itemProText.printedSize.y + 20;
        separatorSprite3.transform.localPosition = new UnityEngine.Vector3(175, containMAXHeight, 0);
        containMAXHeight = containMAXHeight - 5;
        // The super-attribute block needs a non-empty list and a nonzero current value in its
        // first entry. Each line reads name: current（min-max）, with min and max taken from config
        // in SetEquipWashInfo, and no newline follows the last entry.
        if ((item as EquipVO).superInfo.Count > 0 && (item as EquipVO).superInfo[0].currPro != 0)
        {
            itemSuperProText.gameObject.SetActive(true);
            itemSuperProText.text = LanUtil.getValue(107030) + "\n";
            separatorSprite6.gameObject.SetActive(true);
            EquipWashGroupVO group;
            for (int i = 0; i < (item as EquipVO).superInfo.Count; i++)
            {
                group = (item as EquipVO).superInfo[i];
                itemSuperProText.text += (
                    HtmlUtil.Color(IntensifyUtil.switchProStringToName(group.attribute_type) + ":", "00ff00") +
                    group.currPro + "（" + group.minPro + "-" + group.maxPro + "）");
                if (i < (item as EquipVO).superInfo.Count - 1)
                    itemSuperProText.text += "\n";
            }
            itemSuperProText.transform.localPosition = new UnityEngine.Vector3(30, containMAXHeight, 0);
            containMAXHeight = containMAXHeight - (int)itemSuperProText.printedSize.y - 5;
            separatorSprite6.transform.localPosition = new UnityEngine.Vector3(175, containMAXHeight, 0);
            containMAXHeight = containMAXHeight - 5;
        }
        // The wash block skips entries whose current value is 0 or below. Each entry is colored by
        // ToolUtil.QuasInt at its color index.
        if ((item as EquipVO).isWashed())
        {
            itemWashLabel.gameObject.SetActive(true);
            itemWashLabel.transform.localPosition = new UnityEngine.Vector3(30, containMAXHeight, 0);
            itemWashLabel.text = LanUtil.getValue(107031) + "\n";
            for (int i = 0; i < (item as EquipVO).washInfo.currWashInfo.Count; i++)
            {
                EquipWashGroupVO egvo = (item as EquipVO).washInfo.currWashInfo[i];
                if (egvo.currPro <= 0)
                {
                    continue;
                }
                itemWashLabel.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(egvo.attribute_type) + ":" + egvo.currPro.ToString(), ToolUtil.QuasInt[egvo.color]);
                // Entries pair up by list index: an even index is followed by padding and an odd
                // index by a newline. For example, indices 0, 1 and 2 print 0 and 1 on one line
                // and 2 on the next.
                if ((i % 2) != 0)
                    itemWashLabel.text += "\n";
                else
                    itemWashLabel.text += getSpaceByStr(egvo.currPro.ToString());
            }
            // Parity is taken over all entries, skipped ones included. An even count moves the
            // cursor 17 less than the printed height, and an odd count moves it the full height.
            if ((item as EquipVO).washInfo.currWashInfo.Count % 2 == 0)
                containMAXHeight = containMAXHeight - (int)itemWashLabel.printedSize.y + 17;
            else
                containMAXHeight = containMAXHeight - (int)itemWashLabel.printedSize.y;
            separatorSprite4.gameObject.SetActive(true);
            separatorSprite4.transform.localPosition = new UnityEngine.Vector3(175, containMAXHeight, 0);
        }
        // The inlay block gets one line per jewel: the jewel name, then each proList entry read as
        // a list of attribute key and value.
        if ((item as EquipVO).jewel_list.Count > 0)
        {
            containMAXHeight = containMAXHeight - 5;
            itemInlayLabel.gameObject.SetActive(true);
            itemInlayLabel.transform.localPosition = new UnityEngine.Vector3(30, containMAXHeight, 0);
            itemInlayLabel.text = LanUtil.getValue(107032) + "\n";
            for (int i = 0; i < (item as EquipVO).jewel_list.Count; i++)
            {
                ToolVO tem = MoreUtil.getVoById((item as EquipVO).jewel_list[i].obj_id.ToString());
                itemInlayLabel.text += tem.name + "     ";
                for (int j = 0; j < tem.proList.Count; j++)
                {
                    List<object> pro = (tem.proList[j] as List<object>);
                    itemInlayLabel.text += (IntensifyUtil.switchProStringToName(pro[0].ToString()) + "：" + pro[1]);
                }
                if (i < (item as EquipVO).jewel_list.Count - 1)
                    itemInlayLabel.text += "\n";
            }
            containMAXHeight = containMAXHeight - (int)itemInlayLabel.printedSize.y;
            separatorSprite5.gameObject.SetActive(true);
            separatorSprite5.transform.localPosition = new UnityEngine.Vector3(175, containMAXHeight, 0);
        }
        // With a special jewel but no regular jewels, the label is first activated with just its
        // header, and the cursor drops by the header height.
        if ((item as EquipVO).specialJewel.obj_id != 0)
        {
            if ((item as EquipVO).jewel_list.Count == 0)
            {
                containMAXHeight = containMAXHeight - 5;
                itemInlayLabel.gameObject.SetActive(true);
                itemInlayLabel.transform.localPosition = new UnityEngine.Vector3(30, containMAXHeight, 0);
                itemInlayLabel.text = LanUtil.getValue(107032);
                containMAXHeight = containMAXHeight - (int)itemInlayLabel.printedSize.y;
            }
            // The special jewel is appended on a new line. The cursor then drops a fixed 24 for
            // that one line instead of re-measuring, and the inlay separator moves below it.
            ToolVO tem = MoreUtil.getVoById((item as EquipVO).specialJewel.obj_id.ToString());
            itemInlayLabel.text += "\n" + tem.name + "     ";
            for (int j = 0; j < tem.proList.Count; j++)
            {
                List<object> pro = (tem.proList[j] as List<object>);
                itemInlayLabel.text += (IntensifyUtil.switchProStringToName(pro[0].ToString()) + "：" + pro[1]);
            }
            containMAXHeight = containMAXHeight - 24;
            separatorSprite5.gameObject.SetActive(true);
            separatorSprite5.transform.localPosition = new UnityEngine.Vector3(175, containMAXHeight, 0);
        }
        // Overflow handling. The collider covers the full content: centered at x = fw.w/2 and y =
        // -(depth+138)/2, with size (fw.w, depth-138).
        if (DataUtils.absInt(containMAXHeight) > defaultHeight)
        {
            downBtn.gameObject.SetActive(true);
            upBtn.gameObject.SetActive(true);
            uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
            int x2 = fw.w / 2;
            int y2 = -(DataUtils.absInt(containMAXHeight) + startY) / 2;
            int w2 = DataUtils.absInt(containMAXHeight) - startY;
            int h2 = fw.w;
            maxHeight = DataUtils.absInt(containMAXHeight);
            bc = uiPanel.gameObject.AddComponent<UnityEngine.BoxCollider>();
            bc.center = new UnityEngine.Vector3(x2, y2);
            bc.size = new UnityEngine.Vector3(h2, w2);
            // The cursor is clamped to -490, so the clip region, price row and window size use the
            // visible height. The clip is then centered at y = -(490+138)/2 = -314 with height
            // 352, and Vector4 takes x, y, width, height, so h supplies the width.
            containMAXHeight = -defaultHeight;
            int x = fw.w / 2;
            int y = -(DataUtils.absInt(containMAXHeight) + startY) / 2;
            int w = DataUtils.absInt(containMAXHeight) - startY;
            int h = fw.w;
            uiPanel.baseClipRegion = new UnityEngine.Vector4(x, y, h, w);
            dragPanel = uiPanel.gameObject.AddComponent<UIDraggablePanel>();
            // A drag scale of (0, 1, 0) limits dragging to the vertical axis. UIDragPanelContents
            // lets drags on the collider move the panel.
            dragPanel.scale = new UnityEngine.Vector3(0, 1, 0);
            uiPanel.gameObject.AddComponent<UIDragPanelContents>();
        }
        // The price row sits 10 below the last block, with the two buttons 10 lower at x 270 and
        // 305.
        containMAXHeight = containMAXHeight - 10;
        itemPriceText.transform.localPosition = new UnityEngine.Vector3(30, containMAXHeight, 0);
        downBtn.setLocation(270, containMAXHeight - 10, -10);
        upBtn.setLocation(270 + 35, containMAXHeight - 10, -10);
        // A positive sysPrice shows the amount and a money icon named after sellMoneyType.
        // Otherwise a different text is shown and the icon is hidden.
        if ((item as EquipVO).sysPrice > 0)
        {
            itemPriceText.text = LanUtil.getValue(105501) + "    " + (item as EquipVO).sysPrice;
            moneySprite.spriteName = "money_" + (item as EquipVO).sellMoneyType;
            moneySprite.transform.localPosition = new UnityEngine.Vector3(97, containMAXHeight - 10, 0);
            moneySprite.gameObject.SetActive(true);
        }
        else
        {
            itemPriceText.text = LanUtil.getValue(105502);
            moneySprite.gameObject.SetActive(false);
        }
        // A final 35-unit margin gives the total depth. The window gets that depth, and the
        // background gets the window width minus 30 and the depth minus 50, since it starts 42
        // units down.
        containMAXHeight = containMAXHeight - 35;
        flawin.setBGsize(DataUtils.absInt(containMAXHeight));
        bgSprite.SetDimensions(fw.width - 30, DataUtils.absInt(containMAXHeight) - 50);
        // The stored arguments are cleared, so a later call must pass them again.
        flawin = null;
        thisvo = null;
    }


    /// <summary>
    /// 装备详细属性
    /// </summary>
    /// <param name="tempVO"></param>
    /// <returns></returns>
    private string equipDetail(ToolVO tempVO)
    {
        // Builds one colored line per base stat above zero, in a fixed order: attack, defence,
        // health, hit, dodge, crit and toughness. Every line ends with a newline, and a
        // non-equipment item yields an empty string.
        string str = "";
        EquipVO vo = tempVO as EquipVO;
        if (vo == null)
        {
            return "";
        }
        if (vo.attack_min > 0)
        {
            str = str +
                "[00ff00]" + IntensifyUtil.switchProStringToName("attack") +
                "：[-][ffffff]" + vo.attack_min + "[-]\n";
        }
        if (vo.defence_min > 0)
        {
            str = str +
                "[00ff00]" + IntensifyUtil.switchProStringToName("defence") +
                "：[-][ffffff]" + vo.defence_min + "[-]\n";
        }
        if (vo.hp > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("health") + "：[-][ffffff]" + vo.hp +
                "[-]\n";
        }
        if (vo.hit > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("hit") + "：[-][ffffff]" + vo.hit +
                "[-]\n";
        }
        if (vo.dodge > 0)
        {
            str = str + "[00ff00]" + IntensifyUtil.switchProStringToName("dodge") + "：[-][ffffff]" + vo.dodge +
                "[-]\n";
        }
        if (vo.crit > 0)
        {
            str = str +
                "[00ff00]" + IntensifyUtil.switchProStringToName("crit") + "：[-][ffffff]" + vo.crit +
                "[-]\n";
        }
        if (vo.toughness > 0)
        {
            str = str +
                "[00ff00]" + IntensifyUtil.switchProStringToName("toughness") +
                "：[-][ffffff]" + vo.toughness + "[-]\n";
        }
        return str;
    }


    /// <summary>
    /// 强化+========无用
    /// </summary>
    /// <param name="tempVO"></param>
    /// <param name="pro"></param>
    /// <returns></returns>
    private string equipDetail(ToolVO tempVO, string pro)
    {
        // Returns the refine bonus for one attribute key. It reads config entry "1", finds each
        // refine_result whose equip_part equals the item part, and reads two values at index
        // intensifyLevel-1.
        EquipVO vo = tempVO as EquipVO;
        string str = "";
        if (IntensifyConfig.getConfig() != null)
        {
            IntensifyUtil.initIntensifyProArray();
            Dictionary<string, object> dictionary = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "1")
                as Dictionary<string, object>;
            int count = (JsonUtil.getMiniObject(dictionary, "refine_result") as List<object>).Count;
            for (int i = 0; i < count; i++)
            {
                if (JsonUtil.getInt(dictionary, "refine_result." + i + ".equip_part") == vo.part)
                {
                    Dictionary<string, object> dictionary2 = JsonUtil.getMiniObject(dictionary, "refine_result." + i)
                        as Dictionary<string, object>;
                    // intensifyProArray is indexed by part-1, so parts are taken to start at 1.
                    List<string> list = IntensifyUtil.intensifyProArray[vo.part - 1];
                    for (int j = 0; j < list.Count; j++)
                    {
                        // At refine level 0 both values are 0, which yields an empty string.
                        int firstValue = (vo.intensifyLevel == 0)
                            ? 0
                            : JsonUtil.getInt(dictionary2, list[j] + "." + (vo.intensifyLevel - 1) + ".0");
                        int secondValue = (vo.intensifyLevel != 0)
                            ? JsonUtil.getInt(dictionary2, list[j] + "." + (vo.intensifyLevel - 1) + ".1")
                            : 0;
                        if (list[j] == pro)
                        {
                            // Only the absolute difference is shown. For example, values 50 and 30
                            // give a blue +20, and equal values return empty.
                            if (DataUtils.absInt(firstValue - secondValue) == 0)
                            {
                                break;
                            }
                            str = str + HtmlUtil.Color("+" + DataUtils.absInt(firstValue - secondValue), "609bfd");
                            break;
                        }
                    }
                }
            }
        }
        return str;
    }

    /// <summary>
    /// Right-pads a string with fewer spaces as its length rises from 1 to 10. Other lengths,
    /// including 0, come back unchanged.
    /// </summary>
    private string get3LengthStrByStr(string str)
    {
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
    /// Padding placed after an even-indexed wash entry. Lengths 1 to 5 get progressively shorter
    /// runs of spaces, and every other length gets the default run.
    /// </summary>
    private string getSpaceByStr(string str)
    {
        string space = "          ";
        if (str.Length == 1)
        {
            space = "             ";
        }
        else if (str.Length == 2)
        {
            space = "           ";
        }
        else if (str.Length == 3)
        {
            space = "         ";
        }
        else if (str.Length == 4)
        {
            space = "       ";
        }
        else if (str.Length == 5)
        {
            space = "      ";
        }
        return space;
    }

    /// <summary>
    /// 设置装备洗练属性信息
    /// </summary>
    /// <param name="equip"></param>
    /// <param name="data"></param>
    private void SetEquipWashInfo(EquipVO equip, Proto10001 data)
    {
        // Replaces any existing wash info with a fresh object built from the message's
        // base_polish. The current and single lists copy type, color, value, lock index and max,
        // but leave min at its default.
        equip.washInfo = new EquipWashInfo();
        equip.washInfo.processValue = data.base_polish.process_value;
        for (int i = 0; i < data.base_polish.cur_polish_info.equip_polish_info.Count; i++)
        {
            EquipWashGroupVO group = new EquipWashGroupVO();
            group.attribute_type = data.base_polish.cur_polish_info.equip_polish_info[i].attr_type;
            group.color = data.base_polish.cur_polish_info.equip_polish_info[i].color;
            group.currPro = data.base_polish.cur_polish_info.equip_polish_info[i].cur_value;
            group.index = data.base_polish.cur_polish_info.equip_polish_info[i].lock_index;
            group.maxPro = data.base_polish.cur_polish_info.equip_polish_info[i].max_value;
            equip.washInfo.currWashInfo.Add(group);
        }
        for (int i = 0; i < data.base_polish.single_polish_info.equip_polish_info.Count; i++)
        {
            EquipWashGroupVO group = new EquipWashGroupVO();
            group.attribute_type = data.base_polish.single_polish_info.equip_polish_info[i].attr_type;
            group.color = data.base_polish.single_polish_info.equip_polish_info[i].color;
            group.currPro = data.base_polish.single_polish_info.equip_polish_info[i].cur_value;
            group.index = data.base_polish.single_polish_info.equip_polish_info[i].lock_index;
            group.maxPro = data.base_polish.single_polish_info.equip_polish_info[i].max_value;
            equip.washInfo.singleWashInfo.Add(group);
        }
        // Each batch entry becomes its own list of groups, which keeps the nesting of
        // batch_polish_info.
        for (int i = 0; i < data.base_polish.batch_polish_info.Count; i++)
        {
            List<EquipWashGroupVO> list = new List<EquipWashGroupVO>();
            for (int j = 0; j < data.base_polish.batch_polish_info[i].equip_polish_info.Count; j++)
            {
                EquipWashGroupVO group = new EquipWashGroupVO();
                group.attribute_type = data.base_polish.batch_polish_info[i].equip_polish_info[j].attr_type;
                group.color = data.base_polish.batch_polish_info[i].equip_polish_info[j].color;
                group.currPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].cur_value;
                group.index = data.base_polish.batch_polish_info[i].equip_polish_info[j].lock_index;
                group.maxPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].max_value;
                list.Add(group);
            }
            equip.washInfo.batchWashInfo.Add(list);
        }
        // 极品属性
        equip.superInfo = new List<EquipWashGroupVO>();
        for (int i = 0; i < data.extras_attr.equip_polish_info.Count; i++)
        {
            EquipWashGroupVO group = new EquipWashGroupVO();
            group.attribute_type = data.extras_attr.equip_polish_info[i].attr_type;
            group.color = data.extras_attr.equip_polish_info[i].color;
            group.currPro = data.extras_attr.equip_polish_info[i].cur_value;
            group.index = data.extras_attr.equip_polish_info[i].lock_index;
            List<object> miniData = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "13.ex_proper_data." + group.attribute_type) as List<object>;
            if (miniData != null)
            {
                group.minPro = System.Convert.ToInt32(miniData[0]);
                group.maxPro = System.Convert.ToInt32(miniData[1]);
            }
            equip.superInfo.Add(group);
        }
    }
}
