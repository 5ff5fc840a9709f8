/*
 * Builds and fills a panel that shows one equipment item for a CompareWindow. The top holds the
 * name, icon, career, level, part and a row of ten stars. Below that, a scrollable UIPanel stacks
 * these sections: score, base stats, special stats, refined stats, inlaid gems and suit bonus.
 * Last comes the price. Start creates every widget once through initComponet. If setDatas runs
 * before that, it stores its arguments and sets isWaiting so initComponet replays it. setDatas
 * places sections top to bottom by moving the shared containMAXHeight cursor down by each label's
 * printed height, then turns on clipping and dragging once the content passes defaultHeight.
 * Finally it sizes the window background to the final height.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
public class CompareItem : BasePanel{
    /// <summary>
    /// Set to true only at the end of initComponet, once every widget exists. setDatas checks it
    /// before touching any widget.
    /// </summary>
    public bool isCreate=false;
    /// <summary>
    /// Set by setDatas when it is called before the widgets exist. initComponet clears it and
    /// replays setDatas with the stored _dressData and Comparewin.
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
    private BoxCollider bc;
    private UIDraggablePanel dragPanel;

    private UILabel itemGradeText;
    private UILabel itemProText;
    private UILabel itemSuperProText;
    private UILabel itemWashLabel;
    private UILabel itemInlayLabel;
    private UILabel itemPriceText;

    private UISprite moneySprite;
    //分割线
    private UISprite separatorSprite1;
    private UISprite separatorSprite2;
    private UISprite separatorSprite3;
    private UISprite separatorSprite4;
    private UISprite separatorSprite5;
    private UISprite separatorSprite6;

    /** initEquipPanel时的基础高度*/
    private int startY=168;
    /** 高度超出后的限定高度*/
    private int defaultHeight=490;
    /** 记录得到的最高高度*/
    private int maxHeight=0;
    /// <summary>
    /// Running vertical layout cursor in local y. It only moves downward: it becomes more negative
    /// as each section is placed. setDatas reads it as-is, so starting from 0 the first section
    /// sits at -168.
    /// </summary>
    public int containMAXHeight=0;
    private UISprite tempStarSprite;
    /// <summary>
    /// Holds the ten star sprites in left-to-right order, indexes 0 to 9. setDatas renames them by
    /// index from the intensify level.
    /// </summary>
    private List<UISprite> spriteList;
    private ToolVO thisvo;

    private GameObject go;
    //装备分数
    private double equipScore;
    private EquipVO tempVO;

    private UISprite suitBg;
    private UILabel suitLabel;

    private CustomInlayButton downBtn;
    private CustomInlayButton upBtn;
    /// <summary>
    /// Kept only so a setDatas call that arrives before initComponet can be replayed. setDatas sets
    /// both this field and Comparewin to null after layout.
    /// </summary>
    private ToolVO _dressData;
    private UISprite dressOnSprite;
    private CompareWindow Comparewin;

    /// <summary>
    /// The list must exist before initComponet runs, because the star loop adds to it. So calling
    /// initComponet without Start first would fail at the first Add.
    /// </summary>
    void Start()
    {
        spriteList=new List<UISprite>();
        initComponet();
    }
    /// <summary>
    /// Creates all widgets once. Fixed header items are parented to this gameObject. Section labels
    /// and separators go under uiPanel so they can later be clipped and dragged together. Sections
    /// that depend on item data start inactive, and setDatas switches them on.
    /// </summary>
    public void initComponet(){
        //标题背景
        nameBg=UICreate.createUISprite(gameObject, "titleBg2", 175, -25);
        nameBg.SetDimensions(300, 30);
        nameBg.name="nameBg";
        nameBg.depth=0;
        //背景
        bgSprite=UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0);
        bgSprite.pivot=UIWidget.Pivot.TopLeft;
        bgSprite.transform.localPosition = new Vector3(15,-42);
        bgSprite.name="bg";
        bgSprite.depth=0;
        //物品名
        itemNameText = UICreate.createLabel(gameObject, "", 0, 0, 100,30);
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.transform.localPosition = new Vector3(175,-25,0);
        itemNameText.name="itemNameText";
        itemNameText.depth=1;
        //物品图标
        go=UICreate.createGameObject(gameObject,0,0,0);
        itemImage=go.AddComponent<ToolImage>();  
        go.name="itemImage";
        itemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
        itemImage.setLocation(65,-90,0);
        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;
        itemImage.enable=false;
        //职业
        itemCareerLabel=UICreate.createLabel(gameObject,"",0,0,100,30);
        itemCareerLabel.transform.localPosition=new Vector3(115,-70,0);
        itemCareerLabel.name="itemCareerLabel";
        itemCareerLabel.depth=2;
        //物品等级
        itemLvlText=UICreate.createLabel(gameObject,"",0,0,100,30);
        itemLvlText.transform.localPosition = new Vector3(115,-92,0);
        itemLvlText.name="itemLvlText";
        itemLvlText.depth=2;
        //穿戴部位
        itemPartText=UICreate.createLabel(gameObject,"",0,0,100,30);

        itemPartText.transform.localPosition = new Vector3(115,-114,0);
        itemPartText.name="itemPartText";
        itemPartText.depth=2;

        //已穿戴标志
        dressOnSprite=UICreate.createUISprite(gameObject, "dressOn", 275, -90);
        dressOnSprite.SetDimensions(108, 79);
        dressOnSprite.depth=5;
        dressOnSprite.name="dressOnSprite";

        //星星
        for(int i=0;i<10;i++){
            tempStarSprite=UICreate.createUISprite(gameObject,"star_0",0,0);
            tempStarSprite.transform.localScale=Vector3.one;
            tempStarSprite.SetDimensions(30,30);
            tempStarSprite.name="Star_"+i;
            tempStarSprite.transform.localPosition = new Vector3(37+i*31,-145,0);
            spriteList.Add(tempStarSprite);
        }
        // Sits at y -162, just above y -168, where setDatas places the first scrollable section
        // when the cursor starts at 0.
        separatorSprite1 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0);
        separatorSprite1.transform.localPosition = new Vector3(175,-162,0);
        separatorSprite1.SetDimensions(300,4);
        separatorSprite1.depth=bgSprite.depth+1;
        separatorSprite1.name="separatorSprite1";
        //添加滚动面板
        uiPanel=UICreate.createGameObject(gameObject,0,0,0).AddComponent<UIPanel>();
        uiPanel.name="UIPanel";
        uiPanel.depth=PopupUtil.getNewDepth();
        //等级信息
        itemGradeText=UICreate.createLabel(uiPanel.gameObject,"",0,0,100,30);
        itemGradeText.pivot=UIWidget.Pivot.TopLeft;
        // TopLeft pivot plus ResizeHeight with width 300 lets the label grow downward as text
        // wraps. setDatas relies on this, reading printedSize.y to advance the cursor.
        itemGradeText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemGradeText.SetDimensions(300,0);
        
        itemGradeText.spacingY=4;
        itemGradeText.name="itemGradeText";
        separatorSprite2 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0);
        separatorSprite2.SetDimensions(300,4);
        separatorSprite2.depth=bgSprite.depth+1;
        separatorSprite2.name="separatorSprite2";
        //基础属性
        itemProText=UICreate.createLabel(uiPanel.gameObject,"",0,0,100,30);
        itemProText.pivot=UIWidget.Pivot.TopLeft;
        itemProText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemProText.SetDimensions(300,0);
        
        itemProText.spacingY=4;
        itemProText.name="itemProText";

        separatorSprite3 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0);
        separatorSprite3.SetDimensions(300,4);
        separatorSprite3.depth=bgSprite.depth+1;
        // Hidden until setDatas has placed the base stats, so no separator shows for an empty
        // block.
        separatorSprite3.gameObject.SetActive(false);
        separatorSprite3.name="separatorSprite3";
        //极品属性
        itemSuperProText=UICreate.createLabel(uiPanel.gameObject,"",0,0,100,30);
        itemSuperProText.pivot=UIWidget.Pivot.TopLeft;
        itemSuperProText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemSuperProText.SetDimensions(300,0);
        
        itemSuperProText.spacingY=4;
        itemSuperProText.name="itemSuperProText";
        itemSuperProText.gameObject.SetActive(false);

        separatorSprite6 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0);
        separatorSprite6.SetDimensions(300,4);
        separatorSprite6.depth=bgSprite.depth+1;
        separatorSprite6.name="separatorSprite6";
        separatorSprite6.gameObject.SetActive(false);
        //炼化属性
        itemWashLabel=UICreate.createLabel(uiPanel.gameObject,"",0,0,100,30);
        itemWashLabel.pivot=UIWidget.Pivot.TopLeft;
        itemWashLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemWashLabel.SetDimensions(300,0);
        
        itemWashLabel.spacingY=4;
        itemWashLabel.name="itemWashLabel";
        itemWashLabel.gameObject.SetActive(false);

        separatorSprite4 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0);
        separatorSprite4.SetDimensions(300,4);
        separatorSprite4.depth=bgSprite.depth+1;
        separatorSprite4.name="separatorSprite4";
        separatorSprite4.gameObject.SetActive(false);
        //镶嵌宝石属性
        itemInlayLabel=UICreate.createLabel(uiPanel.gameObject,"",0,0,100,30);
        itemInlayLabel.pivot=UIWidget.Pivot.TopLeft;
        itemInlayLabel.SetDimensions(300,0);
        itemInlayLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemInlayLabel.spacingY=4;
        itemInlayLabel.name="itemInlayLabel";
        itemInlayLabel.gameObject.SetActive(false);

        separatorSprite5 = UICreate.createUISprite(uiPanel.gameObject, "cutoffRule2", 0, 0);
        separatorSprite5.SetDimensions(300,4);
        separatorSprite5.depth=bgSprite.depth+1;
        separatorSprite5.name="separatorSprite5";
        separatorSprite5.gameObject.SetActive(false);
        //套装属性背景
        suitBg=UICreate.createUISprite(uiPanel.gameObject,"defaultBaseboard6",0,0);
        suitBg.SetDimensions(300,3);
        suitBg.depth=1;
        suitBg.pivot=UIWidget.Pivot.TopLeft;
        suitBg.name="suitBg";
        suitBg.gameObject.SetActive(false);
        //套装属性
        suitLabel=UICreate.createColorLabel(uiPanel.gameObject,"",0,0,100,30);
        suitLabel.pivot=UIWidget.Pivot.TopLeft;
        suitLabel.SetDimensions(300,0);
        suitLabel.depth=2;
        suitLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        suitLabel.spacingY=4;
        suitLabel.name="suitLabel";

        // Both buttons start hidden at x 945. setDatas shows them only when content exceeds
        // defaultHeight, and moves them to x 270 and 305 beside the price line.
        downBtn= UICreate.createCustomInlayButton(gameObject,"downBtn","down","down","",945,-90,OnBtnClick,"MyUISettings");
        downBtn.setDepth(2);
        downBtn.gameObject.SetActive(false);
        downBtn.setSize(30,20);
        upBtn= UICreate.createCustomInlayButton(gameObject,"upBtn","up","up","",945,-90,OnBtnClick,"MyUISettings");
        upBtn.setDepth(2);
        upBtn.gameObject.SetActive(false);
        upBtn.setSize(30,20);
        //价格
        itemPriceText=UICreate.createLabel(gameObject, "", 0, 0, 100,30);
        itemPriceText.pivot=UIWidget.Pivot.TopLeft;
        itemPriceText.name="itemPriceText";
        // Hidden by default. setDatas shows it and picks its sprite from sellMoneyType only when
        // the item has a sysPrice above 0.
        moneySprite=UICreate.createMoneyIcon(gameObject,1,0,0,-0.01f);
        moneySprite.gameObject.SetActive(false);
        isCreate=true;

        // Replays a setDatas call that came in before the widgets existed. Without this, data set
        // too early would never be shown.
        if(isWaiting){
            isWaiting=false;
            setDatas(_dressData,Comparewin);
        }
    }
    void OnBtnClick(GameObject go){
        }


    /// <summary>
    /// Fills every section from the item and lays them out with the containMAXHeight cursor, in a
    /// fixed order. The order matters: each block's y depends on the printed heights of all blocks
    /// above it. It also resizes the window background, so the window argument must be non-null
    /// when layout actually runs.
    /// </summary>
    public void setDatas(ToolVO dressData,CompareWindow window){
        this._dressData= dressData;
        this.Comparewin=window;
        // Before initComponet has finished, it only records the arguments and returns.
        // initComponet calls back here later.
        if(!isCreate){isWaiting=true;return;}
        // Moves the cursor below the fixed header. With the field at 0 this gives -168.
        containMAXHeight -= startY;
        // dressData must be an EquipVO. Every field read below comes from this cast result.
        tempVO=dressData as EquipVO;
        itemImage.Value = tempVO;
        itemCareerLabel.text=LanUtil.StringProfile(new string[]{LanUtil.getValue(100585),ToolUtil.career[tempVO.career]});
        itemPartText.text=LanUtil.StringProfile(new string[]{LanUtil.getValue(100557),ToolUtil.partLabel[tempVO.part]});
        itemNameText.text= ToolUtil.getEquipItemName(tempVO);
        itemLvlText.text = LanUtil.getValue("100546")+tempVO.use_lvl;
        // The score label is the first scrollable section, placed at x 30 and the current cursor.
        itemGradeText.transform.localPosition=new Vector3(30,containMAXHeight,0);

        //计算物品战力
        equipScore = 0;
        int part =ToolUtil.getEquipsPart(tempVO.id);
        // The score comes from IntensifyUtil.GetForce and is shown truncated to an int. The part
        // lookup is kept separately to decide whether the luck line follows.
        equipScore = IntensifyUtil.GetForce(tempVO);

        // The number is wrapped in NGUI color tags. Each tag is closed with [-].
        itemGradeText.text += LanUtil.StringProfile(new string[]{"[044d83]",LanUtil.getValue(105452),"[-][ff00ff]",((int)equipScore).ToString(),"[-]"});

        // Only the weapon part gets a second line showing luckValue.
        if (part == ToolUtil.PART_WEAPON)
        {
            itemGradeText.text +="\n" + LanUtil.getValue(107034) + tempVO.luckValue;
        }
        // Advances past the score text plus a 3 px gap. The separator goes there, and 5 more px of
        // gap follows. Example: a printed height of 24 from a cursor of -168 puts the separator at
        // -195 and the cursor at -200.
        containMAXHeight-=((int)itemGradeText.printedSize.y)+3;
        separatorSprite2.transform.localPosition = new Vector3(175,containMAXHeight,0);
        containMAXHeight-=5; 

        // On the first fill, itemProText still holds the empty string from initComponet, so this
        // block is skipped.
        if(itemProText.text!="")
        {
            itemProText.transform.localPosition=new Vector3(30,containMAXHeight,0);
            separatorSprite3.gameObject.SetActive(true);
            containMAXHeight-=((int)itemProText.printedSize.y-20);
            separatorSprite3.transform.localPosition = new Vector3(175,containMAXHeight,0);
        }

        // Builds the base stats block: a header line, then one line per stat whose value is above
        // 0. Each line has a colored name, a padded value or range, and the enhancement gain from
        // equipDetail. Every line ends in a newline.
        itemProText.text = LanUtil.getValue(107029) + "\n";
        if (tempVO.attack_min > 0)
            itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName("attack") + "：", "00ff00") + get3LengthStrByStr(tempVO.attack_min + "-" + tempVO.attack_max) + equipDetail(tempVO,"attack") + "\n";
        if (tempVO.defence_min > 0)
            itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName("defence") + "：", "00ff00") + get3LengthStrByStr(tempVO.defence_min + "-" + tempVO.defence_max) + equipDetail(tempVO, "defence") + "\n";
        if (tempVO.hp > 0)
            itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName("health") + "：", "00ff00") + get3LengthStrByStr(tempVO.hp.ToString()) + equipDetail(tempVO, "health") + "\n";

        // The text always ends with a newline, and the cursor moves by the printed height less 20.
        itemProText.transform.localPosition=new Vector3(30,containMAXHeight,0);
        separatorSprite3.gameObject.SetActive(true);
        containMAXHeight-=((int)itemProText.printedSize.y-20);
        separatorSprite3.transform.localPosition = new Vector3(175,containMAXHeight,0);
        containMAXHeight-=5;
        //极品属性
        if(tempVO.superInfo.Count>0&&tempVO.superInfo[0].currPro!=0)
        {
            itemSuperProText.gameObject.SetActive(true);
            itemSuperProText.text=LanUtil.getValue(107030)+"\n";
            separatorSprite6.gameObject.SetActive(true);
            for(int i=0;i<tempVO.superInfo.Count;i++)
            {
                EquipWashGroupVO modelVO=tempVO.superInfo[i];
                // Each line shows the current value followed by its min-max range in full-width
                // parentheses. Lines are joined with newlines, and there is no trailing one after
                // the last entry.
                itemSuperProText.text+=HtmlUtil.Color(IntensifyUtil.switchProStringToName(modelVO.attribute_type)+":","00ff00")+modelVO.currPro+"（"+modelVO.minPro+"-"+modelVO.maxPro+"）";
                if(i!=tempVO.superInfo.Count-1)itemSuperProText.text+="\n";
            }
            itemSuperProText.transform.localPosition=new Vector3(30,containMAXHeight,0);
            // No trailing newline is trimmed here. Instead the cursor moves by the printed height
            // plus a 5 px gap before the separator, and 5 px more after it.
            containMAXHeight-=(int)(itemSuperProText.printedSize.y+5);
            separatorSprite6.transform.localPosition = new Vector3(175,containMAXHeight,0);
            containMAXHeight-=5;
        }
        //炼化属性
        if(tempVO.isWashed())
        {
            // Beyond isWashed, the block also requires the first current wash entry to have a
            // nonzero currPro. The list is indexed at 0 with no count check.
            if(tempVO.washInfo.currWashInfo[0].currPro!=0)
            {
                itemWashLabel.gameObject.SetActive(true);
                itemWashLabel.transform.localPosition=new Vector3(30,containMAXHeight,0);
                itemWashLabel.text = LanUtil.getValue(107031) +"\n";
                for(int i=0;i<tempVO.washInfo.currWashInfo.Count;i++)
                {
                    EquipWashGroupVO washModelVO=tempVO.washInfo.currWashInfo[i];
                    // Each refined value takes its color from ToolUtil.QuasInt, indexed by the
                    // entry's color.
                    itemWashLabel.text+=HtmlUtil.Color(IntensifyUtil.switchProStringToName(washModelVO.attribute_type)+":"+washModelVO.currPro,ToolUtil.QuasInt[washModelVO.color]);

                    // Puts two entries per line. Odd indexes end the line. Even indexes are
                    // followed by padding from getSpaceByStr so the second column lines up.
                    // Example with three entries: entries 0 and 1 share a line, and entry 2 sits
                    // alone without a trailing newline.
                    if (i % 2 != 0)
                        itemWashLabel.text +="\n";
                    else
                        itemWashLabel.text +=getSpaceByStr(washModelVO.currPro.ToString());
                }
					
                // With an even count, the text ends with a newline from the last odd-index entry,
                // and 17 px are taken off the printed height. With an odd count there is no
                // trailing newline, and the full height is used.
                if (tempVO.washInfo.currWashInfo.Count % 2 == 0) containMAXHeight-=((int)itemWashLabel.printedSize.y-17);
                else containMAXHeight-=((int)itemWashLabel.printedSize.y);
                separatorSprite4.gameObject.SetActive(true);
                separatorSprite4.transform.localPosition = new Vector3(175,containMAXHeight,0);
            }
        }

        //插孔属性
        if(tempVO.jewel_list.Count>0)
        {
            containMAXHeight-=5;
            itemInlayLabel.gameObject.SetActive(true);
            itemInlayLabel.transform.localPosition=new Vector3(30,containMAXHeight,0);
            itemInlayLabel.text = LanUtil.getValue(107032)+"\n";
            for(int i=0;i<tempVO.jewel_list.Count;i++)
            {
                // The gem's display data is looked up by its obj_id through MoreUtil.getVoById.
                // The result is used without a null check.
                ToolVO modelVO=MoreUtil.getVoById(tempVO.jewel_list[i].obj_id.ToString());
                itemInlayLabel.text+=modelVO.name+"     ";
                for(int j=0;j<modelVO.proList.Count;j++)
                {
                    List<object> proList=modelVO.proList[j] as List<object>;
                    // Each proList entry is read as a two-item list: a property key at index 0,
                    // turned into a display name, and a value at index 1. A gem's several
                    // properties are appended with no separator between them.
                    itemInlayLabel.text+=IntensifyUtil.switchProStringToName(proList[0].ToString())+"："+proList[1];
                }
                if(i!=tempVO.jewel_list.Count-1)itemInlayLabel.text+="\n";
            }
            // No gap is added after the gem list. The separator sits directly at the bottom of the
            // printed text.
            containMAXHeight-=((int)itemInlayLabel.printedSize.y);
            separatorSprite5.gameObject.SetActive(true);
            separatorSprite5.transform.localPosition=new Vector3(175,containMAXHeight,0);
        }
        // The special gem is appended to the same inlay label and counted as one fixed 24 px line,
        // not measured. If jewel_list is empty, the label is switched on and placed here first.
        if(tempVO.specialJewel.obj_id!=0)
        {
            if(tempVO.jewel_list.Count==0)
            {
                containMAXHeight-=5;
                itemInlayLabel.gameObject.SetActive(true);
                itemInlayLabel.transform.localPosition=new Vector3(30,containMAXHeight,0);
                itemInlayLabel.text = LanUtil.getValue(107032);
                containMAXHeight-=((int)itemInlayLabel.printedSize.y);
            }
            ToolVO modelVO=MoreUtil.getVoById(tempVO.specialJewel.obj_id.ToString());
            itemInlayLabel.text+="\n"+modelVO.name+"     ";
            for(int j=0;j<modelVO.proList.Count;j++)
            {
                List<object> proList=modelVO.proList[j] as List<object>;
                itemInlayLabel.text+=IntensifyUtil.switchProStringToName(proList[0].ToString())+"："+proList[1];
            }
            containMAXHeight-=24;
            separatorSprite5.gameObject.SetActive(true);
            separatorSprite5.transform.localPosition=new Vector3(175,containMAXHeight,0);
        }
        //异人合一
        if(tempVO.suitInfo!=null && tempVO.suitInfo.color>=4 && tempVO.suitInfo.level>=20)
        {
            if (tempVO.packType == PackCategory.EQUIP_PACK)
            {
                if (tempVO.color >= 4 && tempVO.use_lvl >= 20)
                {
                    string SUIT_EFFECT = LanUtil.getValue(100559);
                    containMAXHeight -= 5;
                    suitLabel.text = LanUtil.getValue(107033) + "\n";
                    Dictionary<string, object> config = IntensifyConfig.getConfig();
                    // Reads the bonus array at a path built from suit color, suit level and
                    // ProType. Example: color 4, level 20 and a ProType of p give
                    // "6.suits.4.20.p". A missing path makes SetSuitPro return an empty string.
                    List<object> arr = JsonUtil.getMiniObject(config, "6.suits." + tempVO.suitInfo.color + "." + tempVO.suitInfo.level + "." + ProType) as List<object>;
                    // Format arguments, in order: suit level, the color name from
                    // ToolUtil.colorStr, the suit type's property name, the owned count, and 6.
                    // When upper_is_suit is 1 the count is forced to "6". The part list from
                    // AllEquipSameWithThis is appended after the formatted line.
                    suitLabel.text += string.Format(SUIT_EFFECT, new object[] { tempVO.suitInfo.level.ToString(), ToolUtil.colorStr[tempVO.suitInfo.color],
                IntensifyUtil.switchProStringToName(ToolUtil.proType[tempVO.suitInfo.suit_type]),
                (tempVO.suitInfo.upper_is_suit == 1) ? "6" : tempVO.suitInfo.count.ToString(),6}) + AllEquipSameWithThis(tempVO.suitInfo.color) + "\n";
                    suitLabel.text += SetSuitPro(arr);//属性描述
                    // Uses the smaller 18 size when upper_is_suit is 1, where SetSuitPro adds an
                    // extra text line to the first tier.
                    if (tempVO.suitInfo.upper_is_suit == 1) suitLabel.fontSize = 18;
                    else suitLabel.fontSize = 20;
                    suitLabel.gradientBottom = new Color32(0xff, 0xb7, 0x2b, 0xff);//上色
                    suitBg.gameObject.SetActive(true);
                    // The background goes at the cursor, and the label goes 3 px lower. The
                    // background height is then set to the label height plus 3, so it covers the
                    // whole label.
                    suitBg.transform.localPosition = new Vector3(25, containMAXHeight, 0);
                    containMAXHeight -= 3;
                    suitLabel.transform.localPosition = new Vector3(30, containMAXHeight, 0);
                    containMAXHeight -= (int)suitLabel.printedSize.y;
                    suitBg.SetDimensions(300, (int)suitLabel.printedSize.y + 3);
                }
            }
        }
        
        //最大化度
        maxHeight=DataUtils.absInt(containMAXHeight)+3;
        // Scrolling turns on only when the content cursor lies more than defaultHeight (490) below
        // the top. Otherwise the panel is not clipped, and the up and down buttons stay hidden.
        if(DataUtils.absInt(containMAXHeight)>defaultHeight)//当展示的数据超出可展示范围时、设置滚动的方式
        {
            //显示上下按钮
            downBtn.gameObject.SetActive(true);
            upBtn.gameObject.SetActive(true);
            uiPanel.clipping=UIDrawCall.Clipping.SoftClip;
            //轨道的中心
            int px=window.w/2;
            int py=-(DataUtils.absInt(containMAXHeight)+startY)/2;
            int height=DataUtils.absInt(containMAXHeight)-startY;
            int width=window.w;
            //轨道的中心
            bc = uiPanel.gameObject.AddComponent<BoxCollider>();
            bc.center = new Vector3(px,py);
            bc.size = new Vector3(width,height);
            //显示窗口的高度
            containMAXHeight=-defaultHeight;
            px=window.w/2;
            py=-(DataUtils.absInt(containMAXHeight)+startY)/2;
            height=DataUtils.absInt(containMAXHeight)-startY;
            width=window.w;
            // Clip region for the 490 limit: center y = -(490+168)/2 = -329, height = 490-168 =
            // 322, width = window.w.
            uiPanel.baseClipRegion=new Vector4(px,py,width,height);
            // Dragging is vertical only (scale up). UIDragPanelContents lets drags that start on
            // the collider move the panel.
            dragPanel = uiPanel.gameObject.AddComponent<UIDraggablePanel>();
            dragPanel.scale = Vector3.up;
            uiPanel.gameObject.AddComponent<UIDragPanelContents>();
        }
        //价格
        containMAXHeight -= 10;
        itemPriceText.transform.localPosition=new Vector3(30,containMAXHeight,0);
        //we control the up and down button
        downBtn.setLocation(270,containMAXHeight-10,-10);
        upBtn.setLocation(305,containMAXHeight-10,-10);
        // When sysPrice is 0 or less, a different text is shown and the money icon is hidden.
        if(tempVO.sysPrice>0)
        {
            itemPriceText.text=LanUtil.getValue(105501) + "    " + tempVO.sysPrice;
            moneySprite.spriteName = "money_"+tempVO.sellMoneyType;
            moneySprite.transform.localPosition = new Vector3(97,containMAXHeight-10);
            moneySprite.gameObject.SetActive(true);
        }else{
            itemPriceText.text=LanUtil.getValue(105502);
            moneySprite.gameObject.SetActive(false);
        }
        // Adds 35 px of bottom margin. The resulting absolute height sizes the window background.
        // The inner board is drawn 30 px narrower and 50 px shorter, matching its offset of (15,
        // -42).
        containMAXHeight-=35;
        window.setBGsize(DataUtils.absInt(containMAXHeight));
        bgSprite.SetDimensions(window.w-30,DataUtils.absInt(containMAXHeight)-50);
        // Clears the references kept for the deferred call. The window is not used after this
        // point.
        Comparewin=null;
        _dressData=null;
        //starSpriteUpdate
        int lv=tempVO.intensifyLevel;
        for(int i=0;i<10;i++)
        {
            // Stars show the intensify level in base ten: the tens digit picks the sprite tier,
            // and the units digit counts how many stars use the next tier. Example: level 23 gives
            // the first three stars the tier-3 name and the other seven the tier-2 name.
            int num=(lv/10);
            if(i<lv%10)
            {
                spriteList[i].spriteName=LanUtil.StringProfile(new string[]{"petSoulStar",(num+1).ToString()});
            }else{
                spriteList[i].spriteName=LanUtil.StringProfile(new string[]{"petSoulStar",num.ToString()});
            }
        }
    }
    /// <summary>
    /// Returns the enhancement gain for one property as a colored "+n" string, or an empty string.
    /// It reads block "1" of IntensifyConfig, finds the first refine_result entry whose equip_part
    /// matches the item's part, then compares the two values stored for the property at index
    /// intensifyLevel - 1.
    /// </summary>
    private string equipDetail(ToolVO tempVO,string pro)
    {
        EquipVO vo = (tempVO as EquipVO);
        //手动生成属性差部分的装备属性配置
        Dictionary<string, object> config;
        string result = "";
        if (IntensifyConfig.getConfig() != null)
        {
            IntensifyUtil.initIntensifyProArray();
            config = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "1") as Dictionary<string, object>;
            // refine_result is a JSON array without keys. Entries are addressed by numeric index
            // in dotted paths such as "refine_result.2.equip_part".
            int len = (JsonUtil.getMiniObject(config, "refine_result") as List<object>).Count;                 //此处为强化配置中刷新次数的无键数组
            for (int i = 0; i < len; i++)
            {
                // Only the first entry whose part matches is used. The break after the inner loop
                // stops the search even if later entries also match.
                if (JsonUtil.getInt(config, "refine_result." + i + ".equip_part") == vo.part)   //找到对应装备类型的配置
                {
                    Dictionary<string, object> templeConfig = JsonUtil.getMiniObject(config, "refine_result." + i) as Dictionary<string, object>;
                    // The property names for a part come from intensifyProArray at part - 1, so
                    // part 1 maps to index 0. initIntensifyProArray is called first on every call
                    // so that array is filled.
                    List<string> list = IntensifyUtil.intensifyProArray[vo.part - 1];
                    for (int j = 0; j < list.Count; j++)
                    {//循环搜索需要匹配的属性
                        //将强化刷新后属性大小与强化等级1相比，如果相同，就不显示。反之算出强化得到的部分
                        int old = (vo.intensifyLevel != 0) ? JsonUtil.getInt(templeConfig, list[j] + "." + (vo.intensifyLevel - 1) + ".0") : 0;//是否是初始强化
                        // Level 0 gives 0 for both values, so no gain is shown. Example: at level
                        // 3, the values come from "<pro>.2.0" and "<pro>.2.1". Values of 100 and
                        // 130 give "+30".
                        int changed = (vo.intensifyLevel != 0) ? JsonUtil.getInt(templeConfig, list[j] + "." + (vo.intensifyLevel - 1) + ".1") : 0;//强化刷新即之后的属性
                        if (list[j] == pro)//只搜索相关的属性
                        {
                            // Only the property equal to pro counts. When its two values are equal
                            // the result stays empty, and the loop ends either way once it is
                            // found.
                            if (DataUtils.absInt(old - changed) == 0)     //如果前后的属性一样直接传出空字符串
                            {
                                break;
                            }
                            else
                            {
                                result += HtmlUtil.Color("+" + DataUtils.absInt(old - changed).ToString(), "609bfd");
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }
        return result;
    }

    //三位化
    private string get3LengthStrByStr(string str)
    {
        // Pads a value string with spaces so the following gain text starts at a roughly fixed
        // column. Shorter strings get more padding. Strings longer than 10 characters, and the
        // empty string, are returned unchanged.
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
    /// Returns the spacing placed after a first-column refined value. Lengths 1 to 5 get their own
    /// widths, shrinking as the number grows. Any other length, including 0 or 6 and above, uses
    /// the default string.
    /// </summary>
    private string getSpaceByStr(string str)
    {
        string kong = "          ";
        if (str.Length == 1)
        {
            kong = "             ";
        }
        else if (str.Length == 2)
        {
            kong = "           ";
        }
        else if (str.Length == 3)
        {
            kong = "         ";
        }
        else if (str.Length == 4)
        {
            kong = "       ";
        }
        else if (str.Length == 5)
        {
            kong = "      ";
        }
        return kong;
    }
    /// <summary>
    /// The property name for the current item's part, from IntensifyUtil.GetPropertyNameByPart. It
    /// is recomputed on each read and needs tempVO to be set.
    /// </summary>
    private string ProType
    {
        get
        {
            return IntensifyUtil.GetPropertyNameByPart(ToolUtil.getEquipsPart(tempVO.id));
        }
    }

    /// <summary>
    /// Lists every equipment part that shares this item's ProType. Parts counted toward the suit
    /// are colored with the quality color; the others get the [7f7f7f] tag. Index 0 of
    /// ToolUtil.partLabel is skipped, so parts are numbered from 1.
    /// </summary>
    private string AllEquipSameWithThis(int color)
    {
        string config = "";
        for (int i = 1; i < ToolUtil.partLabel.Length; i++)
        {
            if (IntensifyUtil.GetPropertyNameByPart(i) == this.ProType)
            {
                if (tempVO.packType == PackCategory.EQUIP_PACK)
                {
                    // For items in the equip pack: with upper_is_suit 1 every matching part is
                    // colored. Otherwise a part is colored only if the player wears something
                    // there with color at least 4, use_lvl at least 20, and the suit's color. The
                    // level must also fit: at least the suit level when is_min_level is nonzero,
                    // exactly equal when it is 0.
                    if (tempVO.suitInfo.upper_is_suit == 1)
                    {
                        config += (FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ");
                    }
                    else
                    {
                        //改造武器需要判定 1是否是紫装2是否是20级以上，是否穿戴这几个判定
                        if (PlayerInfoUtil.equipList.ContainsKey(i) && PlayerInfoUtil.equipList[i].color >= 4 && PlayerInfoUtil.equipList[i].use_lvl >= 20
                            && PlayerInfoUtil.equipList[i].color == tempVO.suitInfo.color && ((tempVO.suitInfo.is_min_level != 0) ? PlayerInfoUtil.equipList[i].use_lvl >= tempVO.suitInfo.level : PlayerInfoUtil.equipList[i].use_lvl == tempVO.suitInfo.level)
                        )
                        {
                            config += (FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ");
                        }
                        else
                        {
                            config += ("[7f7f7f]" + ToolUtil.partLabel[i] + "[-]" + " ");
                        }
                    }
                }
                else
                {
                    // Outside the equip pack, only the item's own part is colored. This is a
                    // preview of a single piece.
                    if (i == ToolUtil.getEquipsPart(tempVO.id))
                        config += (FontConfig.makeColorStr(ToolUtil.partLabel[i], ToolUtil.QuasInt[color]) + " ");
                    else
                        config += ("[7f7f7f]" + ToolUtil.partLabel[i] + "[-]" + " ");
                }
            }
        }
        return config;
    }

    /// <summary>
    /// Builds the two suit tier lines from the config array: entry 0 is the 3-piece bonus, shown as
    /// a flat value, and entry 1 is the 6-piece bonus, shown as a percentage. Entries past index 1
    /// add only a newline. A null array yields an empty string.
    /// </summary>
    private string SetSuitPro(List<object> config)
    {
        string description = "";
        if (config == null) return "";
        for (int i = 0; i < config.Count; i++)
        {
            // With upper_is_suit 0 and fewer than 6 pieces, each tier is dimmed with [7f7f7f]
            // until reached. Example: a count of 4 shows the 3-piece tier with [ffffff] and the
            // 6-piece tier with [7f7f7f].
            if (tempVO.suitInfo.upper_is_suit == 0 && tempVO.suitInfo.count < 6)
            {
                if (i == 0)
                {
                    description += ((tempVO.suitInfo.count < 3) ? "[7f7f7f]" : "[ffffff]") + string.Format(LanUtil.getValue(100562), "3") + "  ";
                    description += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "[-]";
                }
                else if (i == 1)
                {
                    description += ((tempVO.suitInfo.count < 6) ? "[7f7f7f]" : "[ffffff]") + string.Format(LanUtil.getValue(100562), "6") + "  ";
                    description += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            else if (tempVO.suitInfo.upper_is_suit == 1)
            {
                // With upper_is_suit 1, the 3-piece line is always dimmed and carries an extra
                // text, while the 6-piece line is always shown with [ffffff].
                if (i == 0)
                {
                    description += "[7f7f7f]" + string.Format(LanUtil.getValue(100562), "3") + "  ";
                    description += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "[-]" + LanUtil.getValue("108154");
                }
                else if (i == 1)
                {
                    description += "[ffffff]" + string.Format(LanUtil.getValue(100562), "6") + "  ";
                    description += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            else if (tempVO.suitInfo.count == 6)
            {
                // Reached when the count is exactly 6 and neither branch above matched. Both tiers
                // are shown with [ffffff].
                if (i == 0)
                {
                    description += "[ffffff]" + string.Format(LanUtil.getValue(100562), "3") + "  ";
                    description += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "[-]";
                }
                else if (i == 1)
                {
                    description += "[ffffff]" + string.Format(LanUtil.getValue(100562), "6") + "  ";
                    description += IntensifyUtil.switchProStringToName(JsonUtil.getString(config, i + ".0")) + "+" + JsonUtil.getFloat(config, i + ".1") + "%[-]";
                }
            }
            // Lines are joined with newlines and there is no trailing one, so the label's printed
            // height ends at the last tier.
            if (i < config.Count - 1) description += "\n";
        }
        return description;
    }
}
