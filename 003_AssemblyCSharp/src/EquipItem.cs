/*
 * Builds and fills the detail view for one equipment item inside an item-detail popup.
 * initComponet, run from Start, creates every sprite and label once; setDatas then fills them and
 * stacks them vertically. It moves one running Y cursor, containMAXHeight, downward by each
 * printed label height, so sections shown later always sit below earlier ones. If setDatas is
 * called before the widgets exist, it stores its arguments, and initComponet replays the call when
 * it finishes. When the content is taller than a fixed viewport, the scrolling panel is clipped
 * and made draggable, and the up/down buttons drive it through OnBtnClick.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using System.Linq;
using UnityEngine;
//装备，宝石界面，晶元详情界面
public class EquipItem : BasePanel
{
    /// <summary>
    /// Set to true only at the very end of initComponet; setDatas defers itself until then.
    /// </summary>
    public bool isCreate = false; //是否已经
    /// <summary>
    /// Raised by setDatas when it runs before initComponet; initComponet clears it and replays
    /// setDatas with the stored thisvo and flawin.
    /// </summary>
    private bool isWaiting = false;
    private UISprite bgSprite;
    private UISprite nameBg;
    private UILabel itemCareerLabel;
    private UILabel itemNameText;
    private UILabel itemPartText;
    private UILabel itemLvlText;
    private ToolImage itemImage;
    /// <summary>
    /// Scrolling container for every section from the grade text to the suit block; the name, icon,
    /// stars and price sit on gameObject and stay fixed.
    /// </summary>
    private UIPanel uiPanel;
    private BoxCollider bc;
    private UIDraggablePanel dragPanel;
    private UILabel itemGradeText;
    private UILabel itemProText;
    private UILabel itemSuperProText;
    private UILabel itemWashLabel;
    private UILabel itemInlayLabel;
    private UILabel itemPriceText;
    private UISprite moneySprite;
    private UISprite separatorSprite1;
    private UISprite separatorSprite2;
    private UISprite separatorSprite3;
    private UISprite separatorSprite4;
    private UISprite separatorSprite5;
    private UISprite separatorSprite6;
    /// <summary>
    /// Running Y cursor, in local units, that only goes down: each section is placed at the current
    /// value and then subtracts its own height. setDatas never resets it, so it starts from
    /// whatever value it holds before the call.
    /// </summary>
    public int containMAXHeight;
    private UISprite tempStarSprite;
    /// <summary>
    /// The ten star sprites, in order left to right; setDatas indexes them 0 to 9.
    /// </summary>
    private List<UISprite> spriteList;
    /// <summary>
    /// Holds the arguments of a deferred setDatas call until initComponet replays it; both are
    /// cleared again at the end of setDatas.
    /// </summary>
    private ToolVO thisvo;
    private EquipVO tempVO;
    private GameObject go;
    /// <summary>
    /// Force value of the shown item, compared in setDatas against the item worn in the same part.
    /// </summary>
    private double equipScore;
    private UISprite suitBg;
    private UILabel suitLabel;
    private CustomInlayButton downBtn;
    private CustomInlayButton upBtn;
    private ItemDetailWindow flawin;

    public EquipItem()
    {

    }
	
    void Start()
    {
        // Must exist before initComponet, because its star loop adds to this list.
        spriteList = new List<UISprite>();
        initComponet();
    }

    public void initComponet()
    {
        // Header widgets are parented to gameObject, not uiPanel, so they do not scroll.
        nameBg = UICreate.createUISprite(gameObject, "titleBg2", 0 + 175, 0 - 25, null, null, 0);
        nameBg.SetDimensions(300, 30);
        nameBg.name = "nameBg";
        nameBg.depth = 0;

        bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0, null, null, 0);
        bgSprite.pivot=UIWidget.Pivot.TopLeft;
        bgSprite.transform.localPosition = new Vector3(15, -42);
        bgSprite.name = "bg";
        bgSprite.depth = 0;

        itemNameText = UICreate.createLabel(gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.transform.localPosition = new Vector3(0 + 175, 0 - 25, 0);
        itemNameText.name = "itemNameText";
        itemNameText.depth = 1;

        //添加道具图标
        go = UICreate.createGameObject(gameObject, 0, 0, 0);
        itemImage = go.AddComponent<ToolImage>();
        go.name = "itemImage";
        // enable is turned off, so the icon here is display-only.
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(0 + 65, 0 - 90, 0);
        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;
        itemImage.enable = false;

        itemCareerLabel = UICreate.createLabel(gameObject, LanUtil.getValue(110290), 0 + 0, 0 + 0, 100, 30, 20);
        itemCareerLabel.transform.localPosition = new Vector3(0 + 115, 0 - 70, 0);
        itemCareerLabel.name = "itemCareerLabel";
        itemCareerLabel.depth = 2;

        itemLvlText = UICreate.createLabel(gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemLvlText.transform.localPosition = new Vector3(0 + 115, 0 - 92, 0);
        itemLvlText.name = "itemLvlText";
        itemLvlText.depth = 2;

        itemPartText = UICreate.createLabel(gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemPartText.transform.localPosition = new Vector3(0 + 115, 0 - 114, 0);
        itemPartText.name = "itemPartText";
        itemPartText.depth = 2;

        // Ten star slots spaced 31 units apart starting at x=37; setDatas later sets their sprite
        // names from the intensify level.
        for (int i = 0; i < 10; i++)
        {
            tempStarSprite = UICreate.createUISprite(gameObject, "star_0", 0, 0, null, null, 0);
            tempStarSprite.transform.localScale = Vector3.one;
            tempStarSprite.SetDimensions(30, 30);
            tempStarSprite.name = "Star_" + i;
            tempStarSprite.transform.localPosition = new Vector3((0 + 37) + i * 31, 0 - 145, 0);
            spriteList.Add(tempStarSprite);
        }

        separatorSprite1 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0, null, null, 0);
        separatorSprite1.depth = bgSprite.depth + 1;
        separatorSprite1.transform.localPosition = new Vector3(0 + 175f, 0 - 162f,0);
        separatorSprite1.SetDimensions(300, 4);
        separatorSprite1.name = "separatorSprite1";

        // The scroll panel gets a fresh depth from PopupUtil so it draws above the widgets created
        // before it.
        uiPanel = UICreate.createGameObject(gameObject, 0, 0, 0).AddComponent<UIPanel>();
        uiPanel.name = "UIPanel";
        uiPanel.depth = PopupUtil.getNewDepth();
        
        // The section labels use a top-left pivot with ResizeHeight and a fixed width of 300, so
        // printedSize.y reports the height after wrapping, which setDatas subtracts from the
        // cursor.
        itemGradeText = UICreate.createLabel(uiPanel.gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemGradeText.pivot = UIWidget.Pivot.TopLeft;
        itemGradeText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemGradeText.SetDimensions(300, 0);
        itemGradeText.spacingY = 4;
        itemGradeText.name = "itemGradeText";

        separatorSprite2 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null, 0);
        separatorSprite2.depth = bgSprite.depth + 1;
        separatorSprite2.SetDimensions(300, 4);
        separatorSprite2.name = "separatorSprite2";

        itemProText = UICreate.createLabel(uiPanel.gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemProText.pivot = UIWidget.Pivot.TopLeft;
        itemProText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemProText.SetDimensions(300, 0);
        itemProText.spacingY = 4;
        itemProText.name = "itemProText";

        // Sections after the base attributes start hidden; setDatas activates only the ones the
        // item has data for.
        separatorSprite3 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null, 0);
        separatorSprite3.SetDimensions(300, 4);
        separatorSprite3.depth = bgSprite.depth + 1;
        separatorSprite3.gameObject.SetActive(false);
        separatorSprite3.name = "separatorSprite3";

        itemSuperProText = UICreate.createLabel(uiPanel.gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemSuperProText.pivot = UIWidget.Pivot.TopLeft;
        itemSuperProText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemSuperProText.SetDimensions(300, 0);
        itemSuperProText.spacingY = 4;
        itemSuperProText.name = "itemSuperProText";
        itemSuperProText.gameObject.SetActive(false);

        separatorSprite6 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null, 0);
        separatorSprite6.SetDimensions(300, 4);
        separatorSprite6.depth = bgSprite.depth + 1;
        separatorSprite6.name = "separatorSprite6";
        separatorSprite6.gameObject.SetActive(false);

        itemWashLabel = UICreate.createLabel(uiPanel.gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemWashLabel.pivot = UIWidget.Pivot.TopLeft;
        itemWashLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemWashLabel.SetDimensions(300, 0);
        itemWashLabel.spacingY = 4;
        itemWashLabel.name = "itemWashLabel";
        itemWashLabel.gameObject.SetActive(false);

        separatorSprite4 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null, 0);
        separatorSprite4.SetDimensions(300, 4);
        separatorSprite4.depth = bgSprite.depth + 1;
        separatorSprite4.name = "separatorSprite4";
        separatorSprite4.gameObject.SetActive(false);

        itemInlayLabel = UICreate.createLabel(uiPanel.gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemInlayLabel.pivot = UIWidget.Pivot.TopLeft;
        itemInlayLabel.SetDimensions(300, 0);
        itemInlayLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemInlayLabel.spacingY = 4;
        itemInlayLabel.name = "itemInlayLabel";
        itemInlayLabel.gameObject.SetActive(false);

        separatorSprite5 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0, null, null, 0);
        separatorSprite5.SetDimensions(300, 4);
        separatorSprite5.depth = bgSprite.depth + 1;
        separatorSprite5.name = "separatorSprite5";
        separatorSprite5.gameObject.SetActive(false);

        //套装
        suitBg = UICreate.createUISprite(uiPanel.gameObject, "defaultBaseboard6", 0, 0, null, null, 0);
        suitBg.SetDimensions(300, 3);
        suitBg.depth = 1;
        suitBg.pivot = UIWidget.Pivot.TopLeft;
        suitBg.name = "suitBg";
        suitBg.gameObject.SetActive(false);

        suitLabel = UICreate.createLabel(uiPanel.gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        suitLabel.pivot = UIWidget.Pivot.TopLeft;
        suitLabel.SetDimensions(288, 0);
        suitLabel.depth = 2;
        suitLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        suitLabel.spacingY = 4;
        suitLabel.name = "suitLabel";

        //箭头遮罩
        downBtn = UICreate.createCustomInlayButton(gameObject, "downBtn", "down", "down", "", 0 + 945, 0 - 90,
            new UIEventListener.VoidDelegate(this.OnBtnClick), "MyUISettings", true);
        downBtn.setDepth(2);
        downBtn.gameObject.SetActive(false);
        downBtn.setSize(30, 20);

        upBtn = UICreate.createCustomInlayButton(gameObject, "upBtn", "up", "up", "", 0 + 945, 0 - 90,
            new UIEventListener.VoidDelegate(this.OnBtnClick), "MyUISettings", true);
        upBtn.setDepth(2);
        upBtn.gameObject.SetActive(false);
        upBtn.setSize(30, 20);


        itemPriceText = UICreate.createLabel(gameObject, "", 0 + 0, 0 + 0, 100, 30, 20);
        itemPriceText.pivot = UIWidget.Pivot.TopLeft;
        itemPriceText.name = "itemPriceText";

        moneySprite = UICreate.createMoneyIcon(gameObject, 1, 0f, 0f , -0.01f, 0); //钱的图标
        moneySprite.gameObject.SetActive(false);
        isCreate = true;
        // Replays a setDatas call that arrived before the widgets existed.
        if (isWaiting)
        {
            isWaiting = false;
            setDatas(thisvo, flawin);
        }
    }

    /// <summary>
    /// Button handler: the down button springs the panel up by maxHeight minus defaultHeight,
    /// showing the bottom of the content. Any other button springs it back to zero, the top.
    /// Example: maxHeight 703 gives a target Y of 213.
    /// </summary>
    void OnBtnClick(GameObject go)
    {
        if (go.name == "downBtn")
            SpringPanel.Begin(uiPanel.gameObject, new Vector3(0f, maxHeight-defaultHeight), 15f);
        else
            SpringPanel.Begin(uiPanel.gameObject, Vector3.zero, 15f);
    }

    /// <summary>
    /// startY is the header height taken off the cursor before the first scrolling section;
    /// defaultHeight is the tallest content shown without scrolling; maxHeight is set in setDatas
    /// from the final cursor.
    /// </summary>
    private int startY = 168;
    private int defaultHeight = 490;
    private int maxHeight = 0;

    /**
     * 通用二级文本框 道具信息 装备
     * 加载用子标题,加载用页签
     * data 道具数据
     * fw 弹出窗口
     **/
    public void setDatas(ToolVO data, ItemDetailWindow fw)
    {
        // Arguments are stored first so a call made before initComponet can be replayed.
        thisvo = data;
        flawin = fw;
        if (!isCreate)
        {
            isWaiting = true;
            return;
        }
        // Example: a cursor starting at 0 becomes -168, where the grade text is placed.
        containMAXHeight -= startY;
        // The cast is not checked; every later line reads tempVO as an EquipVO.
        tempVO = data as EquipVO;
        itemImage.Value = tempVO;
        itemCareerLabel.text = LanUtil.StringProfile(LanUtil.getValue(100585), ToolUtil.career[tempVO.career]);
        itemPartText.text = LanUtil.StringProfile(LanUtil.getValue(100557), ToolUtil.partLabel[tempVO.part]);
        itemNameText.text = ToolUtil.getEquipItemName(tempVO);
        itemLvlText.text = LanUtil.getValue("100546") + tempVO.use_lvl;
        itemGradeText.transform.localPosition=new Vector3(30,containMAXHeight,0);
         //理论战力
        int part =ToolUtil.getEquipsPart(tempVO.id);
        EquipVO qian = null;
        double qianForce = 0;
        equipScore = 0;
        if (PlayerData.getInstance().data.equipList.TryGetValue(part, out qian))
        {
            qianForce = IntensifyUtil.GetForce(qian);
        }
        equipScore = IntensifyUtil.GetForce(tempVO);

        // Scores are truncated to int before subtracting. Example: 1520.7 against 1400.2 shows
        // 1520 with a green +120 and an up arrow; a lower score shows a red difference and a down
        // arrow.
        if (qian != null)
        {
            if (equipScore > qianForce)
            {
                itemGradeText.text += "[044d83]"+LanUtil.getValue(105452) + "[-][ff00ff]" + (int)equipScore + "[-]    [00ff00]+" + ((int)equipScore - (int)qianForce) + "     ↑[-]";
            }
            else if (equipScore < qianForce)
            {
                itemGradeText.text += "[044d83]" + LanUtil.getValue(105452) + "[-][ff00ff]" +  (int)equipScore + "[-]    [ff0000]-" + ((int)qianForce -(int)equipScore) + "     ↓[-]";
            }
            else
            {
                itemGradeText.text += "[044d83]" + LanUtil.getValue(105452) + "[-][ff00ff]" + (int)equipScore + "[-]";
            }
        }
        else
        {
            // With nothing worn in that part, the line shows only the score, with no comparison.
            itemGradeText.text = "[044d83]" + LanUtil.getValue(105452) + "[-][ff00ff]" + (int)equipScore + "[-]";
        }
        
        // Weapons get an extra line showing luckValue.
        if(part == ToolUtil.PART_WEAPON)
        {
            //是武器的话
            itemGradeText.text = itemGradeText.text + "\n" + LanUtil.getValue(107034) + tempVO.luckValue;
        }

        // Moves the cursor down by the grade text height plus 3, puts the separator there, then
        // leaves a 5-unit gap.
        containMAXHeight -= (((int)itemGradeText.printedSize.y) + 3);
        separatorSprite2.transform.localPosition = new Vector3(0 + 175, 0 + containMAXHeight, 0);
        containMAXHeight -= 5;
        //基础属性
        itemProText.text = LanUtil.getValue(107029) + "\n";
        // Attack, defence and health lines appear only when their value is positive. Each value is
        // padded by get3LengthStrByStr, followed by the refine bonus from equipDetail.
        if(tempVO.attack_min>0)
              itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName("attack") + "：",
                "00ff00") + get3LengthStrByStr(tempVO.attack_min + "-" + tempVO.attack_max) + equipDetail(tempVO, "attack") + "\n";
        if (tempVO.defence_min > 0)
            itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName("defence") + "：",
                "00ff00") + get3LengthStrByStr(tempVO.defence_min + "-" + tempVO.defence_max) + equipDetail(tempVO, "defence") + "\n";
        if (tempVO.hp > 0)
            itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName("health") + "：",
                "00ff00") + get3LengthStrByStr(tempVO.hp + "") + equipDetail(tempVO, "health") + "\n";
        itemProText.transform.localPosition = new Vector3(30, 0 + containMAXHeight, 0);


        separatorSprite3.gameObject.SetActive(true);
        // Subtracts the printed height minus 20. This makes up for the trailing newline left after
        // the last attribute line.
        containMAXHeight = containMAXHeight - ((int)itemProText.printedSize.y - 20);
        separatorSprite3.transform.localPosition = new Vector3(0 + 175, 0 + containMAXHeight, 0);
        containMAXHeight -= 5;
        //强化属性
        if (tempVO.superInfo.Count > 0 && tempVO.superInfo[0].currPro != 0)
        {
            itemSuperProText.gameObject.SetActive(true);
            itemSuperProText.text = LanUtil.getValue(107030) + "\n";
            separatorSprite6.gameObject.SetActive(true);
            for (int j = 0; j < tempVO.superInfo.Count; j++)
            {
                EquipWashGroupVO vo = tempVO.superInfo[j];
                itemSuperProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(vo.attribute_type) + ":", "00ff00")
                    + vo.currPro + "（" + vo.minPro + "-" + vo.maxPro + "）";
                if (j < tempVO.superInfo.Count - 1) itemSuperProText.text += "\n";
            }
            itemSuperProText.transform.localPosition = new Vector3(30, 0 + containMAXHeight, 0);
            containMAXHeight = containMAXHeight - ((int)itemSuperProText.printedSize.y + 5);
            separatorSprite6.transform.localPosition = new Vector3(0 + 175, 0 + containMAXHeight, 0);
            containMAXHeight -= 5;
        }
        // Wash attributes are laid out two per row. An entry at an odd index ends its row with a
        // newline; an even index gets padding from getSpaceByStr. Entries with a value of 0 or
        // less are skipped, but they still count toward the index.
        if (tempVO.isWashed())
        {
            itemWashLabel.gameObject.SetActive(true);
            itemWashLabel.transform.localPosition = new Vector3(30, 0 + containMAXHeight, 0);
            itemWashLabel.text = LanUtil.getValue(107031) + "\n";

            for (int m = 0; m < tempVO.washInfo.currWashInfo.Count; m++)
            {
                var vo = tempVO.washInfo.currWashInfo[m];
                if (vo.currPro <= 0) continue;
                else
                {
                    itemWashLabel.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(vo.attribute_type) + ":" + vo.currPro, ToolUtil.QuasInt[vo.color]);
                    if (m % 2 != 0) itemWashLabel.text += "\n"; else itemWashLabel.text += getSpaceByStr(vo.currPro.ToString());
                }

            }
            // The list-count parity decides the height correction. An even count ends on a
            // newline, so 17 units are taken back for the empty trailing line.
            if (tempVO.washInfo.currWashInfo.Count % 2 == 0)
            {
                containMAXHeight = containMAXHeight - ((int)itemWashLabel.printedSize.y - 17);
            }
            else
            {
                containMAXHeight = containMAXHeight - ((int)itemWashLabel.printedSize.y);
            }

            separatorSprite4.gameObject.SetActive(true);
            separatorSprite4.transform.localPosition = new Vector3(0 + 175, 0 + containMAXHeight, 0);

        }

        // Each socketed jewel is looked up by obj_id through MoreUtil.getVoById. Each proList
        // entry is read as a list whose item 0 is the attribute key and item 1 its value, and
        // these are appended on one line.
        if (tempVO.jewel_list.Count > 0)
        {
            containMAXHeight -= 5;
            itemInlayLabel.gameObject.SetActive(true);
            itemInlayLabel.transform.localPosition = new Vector3(30, 0 + containMAXHeight, 0);
            itemInlayLabel.text = LanUtil.getValue(107032) + "\n";
            for (int i = 0; i < tempVO.jewel_list.Count; i++)
            {
                ToolVO vo = MoreUtil.getVoById(tempVO.jewel_list[i].obj_id.ToString());
                itemInlayLabel.text += vo.name + "     ";
                for (int k = 0; k < vo.proList.Count; k++)
                {
                    List<object> ls = vo.proList[k] as List<object>;
                    itemInlayLabel.text += IntensifyUtil.switchProStringToName(ls[0].ToString()) + "：" + ls[1];
                }
                if (i < tempVO.jewel_list.Count - 1) itemInlayLabel.text += "\n";
            }
            containMAXHeight = containMAXHeight - ((int)itemInlayLabel.printedSize.y);
            separatorSprite5.gameObject.SetActive(true);
            separatorSprite5.transform.localPosition = new Vector3(0 + 175, 0 + containMAXHeight, 0);
        }

        //元魂石
        if (tempVO.specialJewel.obj_id != 0)
        {
            ToolVO vo = MoreUtil.getVoById(tempVO.specialJewel.obj_id.ToString());
            if (tempVO.jewel_list.Count == 0)
            {
                containMAXHeight -= 5;
                itemInlayLabel.gameObject.SetActive(true);
                itemInlayLabel.transform.localPosition = new Vector3(30, 0 + containMAXHeight, 0);
                itemInlayLabel.text = LanUtil.getValue(107032);
                containMAXHeight = containMAXHeight - ((int)itemInlayLabel.printedSize.y);
            }
            itemInlayLabel.text += "\n" + vo.name + "     ";
            for (int k = 0; k < vo.proList.Count; k++)
            {
                List<object> ls = vo.proList[k] as List<object>;
                itemInlayLabel.text += IntensifyUtil.switchProStringToName(ls[0].ToString()) + "：" + ls[1];
            }

            containMAXHeight = containMAXHeight - 24;
            separatorSprite5.gameObject.SetActive(true);
            separatorSprite5.transform.localPosition = new Vector3(0 + 175, 0 + containMAXHeight, 0);
        }

        //套装
        if (tempVO.suitInfo != null && tempVO.suitInfo.color >= 4 && tempVO.suitInfo.level >= 20)
        {
            if (tempVO.color >= 4 && tempVO.use_lvl >= 20)
            {
                //套装名
                string qianzhui = LanUtil.getValue(100559);

                containMAXHeight -= 5;
                suitLabel.text = LanUtil.getValue(107033) + "\n";
                Dictionary<string, object> config = IntensifyConfig.getConfig();
                // Suit bonuses are read from config path 6.suits.<color>.<level>.<ProType>. The
                // result is a list of attribute/value pairs that SetSuitPro turns into text.
                List<object> keylist = JsonUtil.getMiniObject(config, "6.suits." + tempVO.suitInfo.color + "." +
                                                            tempVO.suitInfo.level + "." + ProType) as List<object>;
                // Format arguments: suit level, color name, attribute name of the suit type, piece
                // count, and 6 as the total. The count is shown as 6 whenever upper_is_suit is 1.
                suitLabel.text += string.Format(qianzhui, tempVO.suitInfo.level.ToString(),
                    ToolUtil.colorStr[tempVO.suitInfo.color],
                    IntensifyUtil.switchProStringToName(ToolUtil.proType[tempVO.suitInfo.suit_type]),
                    tempVO.suitInfo.upper_is_suit == 1 ? "6" : tempVO.suitInfo.count.ToString(), 6);
                suitLabel.text += AllEquipSameWithThis(tempVO.suitInfo.color) + "\n";
                //讲解

                suitLabel.text += SetSuitPro(keylist);

                // A smaller font is used when upper_is_suit is 1, since SetSuitPro then appends an
                // extra phrase to the 3-piece line.
                if (tempVO.suitInfo.upper_is_suit == 1)
                    suitLabel.fontSize = 18;
                else
                    suitLabel.fontSize = 20;

                suitBg.gameObject.SetActive(true);
                suitBg.transform.localPosition = new Vector3(25, 0 + containMAXHeight, 0);

                containMAXHeight -= 3;
                suitLabel.transform.localPosition = new Vector3(30, 0 + containMAXHeight, 0);


                containMAXHeight = containMAXHeight - ((int)suitLabel.printedSize.y);

                // The background is sized after the label, because printedSize is only known once
                // the text has been set.
                suitBg.SetDimensions(300, (int)suitLabel.printedSize.y + 3);
            }
        }

        // Total content height plus 3. OnBtnClick uses it to find how far the down button scrolls.
        maxHeight = DataUtils.absInt(containMAXHeight) + 3;

        // Scrolling is set up only when the content is taller than defaultHeight (490).
        if (DataUtils.absInt(containMAXHeight) > defaultHeight)
        {
            //添加按钮
            downBtn.gameObject.SetActive(true);
            upBtn.gameObject.SetActive(true);
            //添加遮罩
            uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
            // The first box is the drag collider, covering the full content below the header.
            // Example: a cursor of -700 gives a centre y of -(700+168)/2 = -434 and a height of
            // 700-168 = 532.
            int boxx = fw.w / 2;
            int boxy = -(DataUtils.absInt(containMAXHeight) + startY) / 2;
            int boxh = DataUtils.absInt(containMAXHeight) - startY;
            int boxw = fw.w;
            bc =uiPanel.gameObject.AddComponent<BoxCollider>();
            bc.center = new Vector3(boxx, boxy);
            bc.size = new Vector3(boxw - 20, boxh);
            // The cursor is then clamped to -490, so the clip region and everything placed after
            // it (price, buttons, background) use the viewport height and not the full content
            // height. With the clamped values the clip centre y is -329 and its height is 322.
            containMAXHeight = -defaultHeight;
            boxx = fw.w / 2;
            boxy = -(DataUtils.absInt(containMAXHeight) + startY) / 2;
            boxh = DataUtils.absInt(containMAXHeight) - startY;
            boxw = fw.w;
            uiPanel.baseClipRegion = new Vector4(boxx, boxy, boxw, boxh);

            //添加拖动插件
            dragPanel = uiPanel.gameObject.AddComponent<UIDraggablePanel>();
            dragPanel.scale = Vector3.up;
            uiPanel.gameObject.AddComponent<UIDragPanelContents>();
        }

        containMAXHeight -= 10;
        itemPriceText.transform.localPosition = new Vector3(30, 0 + containMAXHeight, 0);
        // The scroll buttons are moved beside the price line, which sits at the clamped cursor
        // when scrolling is active.
        downBtn.setLocation(270, containMAXHeight - 10, -10);
        upBtn.setLocation(305, containMAXHeight - 10, -10);
        // A positive sysPrice shows the price with a money icon chosen by sellMoneyType; otherwise
        // an alternative text is shown and the icon is hidden.
        if (data.sysPrice > 0)
        {
            itemPriceText.text = LanUtil.getValue(105501) + "    " + data.sysPrice;
            moneySprite.spriteName = "money_" + data.sellMoneyType;
            moneySprite.transform.localPosition = new Vector3(0 + 97,0 + containMAXHeight-10,0);
            moneySprite.gameObject.SetActive(true);
        }
        else
        {
            itemPriceText.text = LanUtil.getValue(105502);
            moneySprite.gameObject.SetActive(false);
        }

        containMAXHeight -= 35;

        // The popup background and the inner board are both sized from the final cursor; the board
        // is 30 narrower and 50 shorter than the popup.
        fw.setBGsize(DataUtils.absInt(containMAXHeight));
        bgSprite.SetDimensions(fw.w - 30, DataUtils.absInt(containMAXHeight) - 50);
        // Clears the deferred-call storage so the item is not held after display.
        flawin = null; 
        thisvo = null;
        //强化星级
        int totolIntenlevel = tempVO.intensifyLevel; //总星级数
        // Ten slots show the intensify level in tiers of ten. Slots below level % 10 get tier
        // level/10 + 1 and the rest get tier level/10. Example: level 23 gives 3 stars of tier 3
        // and 7 of tier 2; level 10 gives all ten of tier 1.
        for (int i = 0; i < 10; i++)
        {
            int quan = totolIntenlevel / 10;
            if (i < totolIntenlevel % 10)
            {
                spriteList[i].spriteName = LanUtil.StringProfile("petSoulStar", (quan + 1).ToString());
            }
            else
            {
                spriteList[i].spriteName = LanUtil.StringProfile("petSoulStar", quan.ToString());
            }
        }
    }

    /// <summary>
    /// Returns the refine bonus text for one attribute (attack, defence or health), or an empty
    /// string when the config is missing, the part has no matching group, or the bonus is 0.
    /// </summary>
    private string equipDetail(ToolVO tempVO, string pro)
    {
        EquipVO vo = tempVO as EquipVO;
        string exRe = "";
        Dictionary<string, object> config ;
        if (IntensifyConfig.getConfig() != null)
        {
            // Fills IntensifyUtil.intensifyProArray, which is indexed below by part minus 1.
            IntensifyUtil.initIntensifyProArray();
            config = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "1") as Dictionary<string, object>;
            List<object> keys = JsonUtil.getMiniObject(config, "refine_result") as List<object>;
            //遍历不同占卜分组的所有部位
            for (int len = keys.Count, i = 0; i < len; i++)
            {
                // Only refine_result groups whose equip_part equals this item's part are used.
                if (JsonUtil.getInt(config, "refine_result." + i + ".equip_part") == vo.part)
                    //这些道具都属于同一个占卜分组
                {
                    Dictionary<string, object> keys2 = JsonUtil.getMiniObject(config, "refine_result." + i) as Dictionary<string, object>;
                    List<string> intensifyProArray = IntensifyUtil.intensifyProArray[vo.part - 1];
                    for (int z = 0; z < intensifyProArray.Count; z++)
                    {
                        // Min and max are read at index intensifyLevel-1, and both are 0 at level
                        // 0. Example: at level 3 it reads <pro>.2.0 and <pro>.2.1; 120 and 150
                        // give a blue "+30".
                        int min = vo.intensifyLevel != 0 ? JsonUtil.getInt(keys2, intensifyProArray[z] + "." + (vo.intensifyLevel - 1) + ".0") : 0;
                        int max = vo.intensifyLevel != 0 ? JsonUtil.getInt(keys2, intensifyProArray[z] + "." + (vo.intensifyLevel - 1) + ".1") : 0;
                        if (intensifyProArray[z] == pro)
                        {
                            if (DataUtils.absInt(min - max)  == 0) break;
                            exRe += HtmlUtil.Color("+" + DataUtils.absInt(min - max), "609bfd");
                            break;
                        }
                    }
                }
            }
        }
        return exRe;
    }

    //保证任何属性的总长度是20长度
    private string get3LengthStrByStr(string str)
    {
        if (str.Length == 1)
        {
            return str+"                   ";
        }
        else if (str.Length == 2)
        {
            return str+"                 ";
        }
        else if (str.Length == 3)
        {
            return str+"                ";
        }
        else if (str.Length == 4)
        {
            return str+"              ";
        }
        else if (str.Length == 5)
        {
            return str+"            ";
        }
        else if (str.Length == 6)
        {
            return str+"          ";
        }
        else if (str.Length == 7)
        {
            return str+"        ";
        }
        else if (str.Length == 8)
        {
            return str+"      ";
        }
        else if (str.Length == 9)
        {
            return str+"   ";
        }
        else if (str.Length == 10)
        {
            return str + "  ";
        }
        return str;
    }

    /// <summary>
    /// 保证所有的属性的总长度是10长度 例如攻击为 "10      2222"
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private string getSpaceByStr(string str)
    {
        string retu = "          ";
        if (str.Length == 1)
        {
            retu = "             ";
        }
        else if (str.Length == 2)
        {
            retu = "           ";
        }
        else if (str.Length == 3)
        {
            retu = "         ";
        }
        else if (str.Length == 4)
        {
            retu = "       ";
        }
        else if (str.Length == 5)
        {
            retu = "      ";
        }
        return retu;
    }

    /// <summary>
    /// Attribute name linked to this item's part. It is used as the suit config key and to find
    /// which other parts belong to the same suit group.
    /// </summary>
    private string ProType
    {
        get
        {
            return IntensifyUtil.GetPropertyNameByPart(ToolUtil.getEquipsPart(tempVO.id));
        }
    }

    /// <summary>
    /// Lists the names of every part whose attribute name matches this item's, starting from index
    /// 1, colored or greyed to show suit progress.
    /// </summary>
    private string AllEquipSameWithThis(int color)
    {
        string exportStr = "";
        //可以能带出的其他资料
        for (int i = 1; i < ToolUtil.partLabel.Length; i++)
        {
            if (IntensifyUtil.GetPropertyNameByPart(i) == this.ProType)
            {
                // For worn equipment with a completed suit (upper_is_suit 1 or count 6), every
                // part is colored. Otherwise a part is colored only if the piece worn there has
                // color at least 4, level at least 20, the suit's color, and a level that meets
                // the suit level. When is_min_level is non-zero the level must be at least the
                // suit level; otherwise it must be exactly equal.
                if (tempVO.packType == PackCategory.EQUIP_PACK) //装备界面
                {
                    if (tempVO.suitInfo.upper_is_suit == 1 || tempVO.suitInfo.count == 6)
                    {
                        exportStr += FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
                    }
                    else
                    {
                        //是否完整构成属性加成
                        if (PlayerInfoUtil.equipList.ContainsKey(i) && PlayerInfoUtil.equipList[i].color >= 4 && PlayerInfoUtil.equipList[i].use_lvl >= 20 && PlayerInfoUtil.equipList[i].color == tempVO.suitInfo.color && (tempVO.suitInfo.is_min_level != 0 ? PlayerInfoUtil.equipList[i].use_lvl >= tempVO.suitInfo.level : PlayerInfoUtil.equipList[i].use_lvl == tempVO.suitInfo.level))
                        {
                            exportStr += FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
                        }
                        else
                        {
                            exportStr += "[7f7f7f]" + ToolUtil.partLabel[i] + "[-] ";
                        }
                    }
                }
                else
                {
                    //否则就是显示 自己颜色，其他装备灰色的显示
                    if (i == ToolUtil.getEquipsPart(tempVO.id))
                        exportStr += FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ";
                    else
                        exportStr += "[7f7f7f]" + ToolUtil.partLabel[i] + "[-] ";
                }
            }
        }
        return exportStr;
    }

    /// <summary>
    /// Builds the suit bonus lines from the config list: entry 0 is the flat 3-piece bonus and
    /// entry 1 the percentage 6-piece bonus. A null list gives an empty string, and entries past
    /// index 1 add only line breaks.
    /// </summary>
    private string SetSuitPro(List<object> config)
    {
        string str = "";
        if (config == null) return "";
        for (int i = 0; i < config.Count; i++)
        {
            // Partial suit: each bonus is white once count reaches its threshold and grey before.
            // Example: a count of 4 shows the 3-piece line white and the 6-piece line grey.
            if (tempVO.suitInfo.upper_is_suit == 0 && tempVO.suitInfo.count < 6)
            {
                if (i == 0)
                {
                    str += (tempVO.suitInfo.count < 3 ? "[7f7f7f]" : "[ffffff]") +
                           string.Format(LanUtil.getValue(100562), "3") + "  ";
                    str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" +
                           JsonUtil.getFloat(config, i + ".1") + "[-]";
                }
                else if (i == 1)
                {
                    str += (tempVO.suitInfo.count < 6 ? "[7f7f7f]" : "[ffffff]") +
                           string.Format(LanUtil.getValue(100562), "6") + "  ";
                    str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" +
                           JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            else if (tempVO.suitInfo.upper_is_suit == 1)
            {
                if (i == 0)
                {
                    str += "[7f7f7f]" + string.Format(LanUtil.getValue(100562), "3") + "  ";
                    str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" +
                           JsonUtil.getFloat(config, i + ".1") + "[-]" + LanUtil.getValue("108154");
                }
                else if (i == 1)
                {
                    str += "[ffffff]" + string.Format(LanUtil.getValue(100562), "6") + "  ";
                    str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" +
                           JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            else if (tempVO.suitInfo.count == 6)
            {
                if (i == 0)
                {
                    str += "[ffffff]" + string.Format(LanUtil.getValue(100562), "3") + "  ";
                    str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" +
                           JsonUtil.getFloat(config, i + ".1") + "[-]";
                }
                else if (i == 1)
                {
                    str += "[ffffff]" + string.Format(LanUtil.getValue(100562), "6") + "  ";
                    str += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" +
                           JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            if (i < config.Count - 1) str += "\n";
        }
        return str;
    }
}
