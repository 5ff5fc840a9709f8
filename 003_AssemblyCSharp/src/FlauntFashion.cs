/*
 * Shows the details of one fashion (outfit or weapon) item from a FlauntVO, together with a
 * rotating character model wearing it. Start calls initComponet, which creates the labels, sprites
 * and item icon. setDatas then unpacks the item message, fills in the text, and stacks the widgets
 * downward by subtracting each block's height from containMAXHeight. At the end it sizes the
 * owning FlauntWindow to the total height. If setDatas runs before the widgets exist, it only
 * stores its arguments, and initComponet replays them through the isWaiting flag. loadModelByID
 * builds the model, and getHeight reports the height used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

//时装
public class FlauntFashion : BasePanel
{
    /// <summary>
    /// Set at the end of initComponet; setDatas uses it to choose between laying out now and
    /// storing the data until the widgets exist.
    /// </summary>
    public bool isCreate = false;   //是否已经创建面板
    /// <summary>
    /// True when setDatas arrived before initComponet; initComponet then replays the stored thisvo
    /// and flawin once.
    /// </summary>
    private bool isWaiting = false;

    /// <summary>
    /// Running vertical cursor in local units, negative and moving further down as setDatas
    /// subtracts each block's height. getHeight returns its absolute value. It is never reset here,
    /// so a second setDatas call continues from where the last one ended.
    /// </summary>
    public int containMAXHeight = -143;
    private int thisID;
    private FlauntVO thisvo = null;
    private UILabel itemNameText;
    private UILabel itemLvlText;
    private UILabel itemDesText;
    private UILabel itemBindText;
    private UILabel itemPriceText;
    private UILabel itemProText;
    private UILabel itemlistDes;
    private GameObject go;
    private ToolImage itemImage;
    private ToolImage tempitemImage;
    private UISprite titleBg;
    private UISprite bg;
    private UISprite moneySprite;
    private UISprite separatorSprite1;
    private UISprite separatorSprite2;
    private UISprite separatorSprite3;
    private GameObject petModel;
    private List<object> giftList;
    /// <summary>
    /// Copy of the cursor taken where the model area starts; loadModelByID places the avatar 50
    /// units below it.
    /// </summary>
    private int tempHeight = 0;
    FlauntWindow flawin;

    string modelName = "";
    public RotationPlayer avatar = null;
    UsData modelData;
    Dictionary<int, EquipVO> fashionDic = null;
    private int sex = 0;
    /// <summary>
    /// Maps type ids that may appear in a mall entry's typeList to career values, checked by
    /// loadModelByID.
    /// </summary>
    Dictionary<int, int> careers = new Dictionary<int, int>()
    {
        {1018, 1},
        {1019, 3},
        {1020, 2},
    };
    // Use this for initialization
    void Start()
    {
        // Until this runs, setDatas only stores what it is given.
        initComponet();

    }

    /// <summary>
    /// 创建面板里的组件
    /// </summary>
    public void initComponet()
    {
        itemNameText = UICreate.createLabel(gameObject, "", 0,0, 100, 30, 20);
        itemNameText.name = "itemNameText";
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemNameText.pivot = UIWidget.Pivot.Center;
        // Only the name, level, description, icon and first separator get fixed positions;
        // setDatas places the rest from the containMAXHeight cursor.
        itemNameText.transform.localPosition = new Vector3(176, -(10+16), 0);
        itemLvlText = UICreate.createBlackLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemLvlText.name = "itemLvlText";
        itemLvlText.pivot = UIWidget.Pivot.TopLeft;
        itemLvlText.transform.localPosition = new Vector3(111, -58, 0);
        itemLvlText.spacingY = 4;

        itemBindText = UICreate.createLabel(gameObject, "", 111, -(10+54+31), 100, 30, 20);
        itemBindText.name = "itemBindText";

        itemDesText = UICreate.createBlackLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemDesText.name = "itemDesText";
        itemDesText.pivot = UIWidget.Pivot.TopLeft;
        itemDesText.transform.localPosition = new Vector3(62 - 32, -(89+54), 0);
        itemDesText.SetDimensions(300, 100);
        itemDesText.spacingY = 4;
        itemDesText.overflowMethod = UILabel.Overflow.ClampContent;

        itemProText = UICreate.createBlackLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemProText.name = "itemProText";
        itemProText.pivot = UIWidget.Pivot.TopLeft;
        itemProText.SetDimensions(300, 100);
        itemProText.spacingY = 4;
        itemProText.overflowMethod = UILabel.Overflow.ClampContent;

        itemlistDes = UICreate.createBlackLabel(gameObject, LanUtil.getValue(105500), 0, 0, 100, 30, 20);
        itemlistDes.pivot = UIWidget.Pivot.TopLeft;
        itemlistDes.name = "itemlistDes";
        itemlistDes.transform.localPosition = new Vector3(22, -111.8f, 0);
        itemlistDes.SetDimensions(180, 100);
        itemlistDes.spacingY = 7;
        itemlistDes.overflowMethod = UILabel.Overflow.ClampContent;
        itemlistDes.color = Color.white;

        titleBg = UICreate.createUISprite(gameObject, "titleBg2", 176, -(10+16), null, null);
        titleBg.SetDimensions(277,33);

        bg = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0, null, null);
        bg.pivot = UIWidget.Pivot.TopLeft;
        bg.transform.localPosition = new Vector3(-150+164, -(11+36));

        go = UICreate.createGameObject(gameObject, 0, 0, 0);
        itemImage = go.AddComponent<ToolImage>();
        itemImage.setSize(PackUtil.packBgWidth, PackUtil.packBgWidth);
        itemImage.setLocation(61, -93, -1);
        go.name = "items";
        itemImage.showItemCount = false;
        itemImage.enable = false;
        itemImage.setPackImageDepth(2);
        // The grid is placed at the icon's final local position, read after setLocation, so both
        // line up.
        UICreate.createImageGrid(gameObject, itemImage.transform.localPosition.x, itemImage.transform.localPosition.y);

        itemPriceText = UICreate.createLabel(gameObject, LanUtil.getValue(105501), 0, 0, 100, 30, 20);
        itemPriceText.name = "itemPriceText";
        itemPriceText.pivot = UIWidget.Pivot.Right;
        itemPriceText.transform.localPosition = new Vector3(0, 0, 0);
        itemImage.showItemCount = false;
        moneySprite = UICreate.createMoneyIcon(gameObject, 1, 0, 0, -0.01f);

        separatorSprite1 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0, null, null);

        separatorSprite1.transform.localPosition = new Vector3(175, -138, 0);
        separatorSprite1.transform.localScale = new Vector3(1, 1, 1);
        separatorSprite1.name = "separatorSprite1";

        separatorSprite2 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite2.name = "separatorSprite2";
        separatorSprite2.transform.localScale = new Vector3(1, 1, 1);

        separatorSprite3 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0, null, null);
        separatorSprite3.transform.localScale = new Vector3(1, 1, 1);
        separatorSprite3.name = "separatorSprite3";


        separatorSprite1.SetDimensions(300, 2);
        separatorSprite2.SetDimensions(300, 2);
        separatorSprite3.SetDimensions(300, 2);

        // Set only after every widget has been created, so the replay below finds all labels
        // assigned.
        isCreate = true;
        //如果是正在等待加载
        if (isWaiting)
        {
            isWaiting = false;
            // Replays the data that setDatas stored before the widgets existed; flawin is still
            // set because the earlier call returned before clearing it.
            setDatas(thisvo, flawin);
        }


    }



    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void setDatas(object data,FlauntWindow fw)
    {

        // Null or non-FlauntVO input returns before anything is stored, so an earlier pending
        // value is kept.
        FlauntVO tempvo = data as FlauntVO;
        if (tempvo == null)
        {
            return;
        }
        thisvo = tempvo;
        flawin = fw;
        if (!isCreate)
        {
            isWaiting = true;
        }
        else
        {

            // The message bytes are read as Proto10003: item_id selects the equipment definition
            // and bind_status replaces that definition's binding.
            Proto.Proto10003 proto= MsgUtil.unSerialize(tempvo.msg, typeof(Proto.Proto10003)) as Proto.Proto10003;         

            ToolVO vo = new ToolVO();
            vo = MoreUtil.equip(proto.item_id.ToString());
            vo.bind = proto.bind_status; 

            itemNameText.text = ToolUtil.getEquipItemName(vo as EquipVO);

            itemLvlText.text = LanUtil.getValue("100546") + vo.use_lvl;
            itemDesText.text = vo.des;
            // The bind status is used directly as an index into BIND_TYPE_ARR.
            itemBindText.text = ToolUtil.BIND_TYPE_ARR[vo.bind];
            // A positive sysPrice shows the price with an icon named "money_" plus sellMoneyType;
            // zero or less shows a different text and hides the icon.
            if (vo.sysPrice > 0)
            {
                itemPriceText.text = LanUtil.getValue(105501)+vo.sysPrice;
                moneySprite.spriteName = "money_" + vo.sellMoneyType;
                moneySprite.gameObject.SetActive(true);
            }
            else
            {
                itemPriceText.text = LanUtil.getValue(105502);
                moneySprite.gameObject.SetActive(false);

            }

            itemImage.Value = (vo);



            // Worked layout, starting from -143: a description 40 tall gives -183, where the stats
            // block is placed. Stats 60 tall then subtract 60 - 20, giving -223 for separator 3.
            // The model area of 176 gives -399, which becomes tempHeight.
            containMAXHeight -= (int)itemDesText.printedSize.y;
            itemProText.transform.localPosition = new Vector3(30, containMAXHeight, 0);
            itemProText.text = equipDetail(vo);

            // This subtracts (printed height − 20), not the height plus 20.
            containMAXHeight -= (int)itemProText.printedSize.y - 20;

            separatorSprite3.transform.localPosition = new Vector3(175, containMAXHeight, 0);

            containMAXHeight -= 176;


            tempHeight = containMAXHeight;

            // Must follow the tempHeight assignment, since the avatar position is read from it.
            loadModelByID(vo);


            containMAXHeight -= 70;

            // Continuing the example: -399 - 70 = -469 for this label. If it prints 30 tall, the
            // cursor moves to -509, separator 2 sits at -508.5, and after 10 more the price row is
            // near -519.
            itemlistDes.text = LanUtil.getValue(105503) + HtmlUtil.Color(vo.outputDes, HtmlUtil.black);
            itemlistDes.transform.localPosition = new Vector3(22f, containMAXHeight, 0);
            // A new HreflLabel component is added on each call to setDatas.
            itemlistDes.gameObject.AddComponent<HreflLabel>();
            containMAXHeight -= (int)itemlistDes.printedSize.y + 10;


            separatorSprite2.transform.localPosition = new Vector3(175, containMAXHeight + 0.5f, 0);

            containMAXHeight -= 10;

            itemPriceText.transform.localPosition = new Vector3(205, containMAXHeight - 6, 0);
            moneySprite.transform.localPosition = new Vector3(175, containMAXHeight - 5, 0);

            containMAXHeight -= 20;

            // Continuing the example: -519 - 20 = -539, so the window gets 539 and the background
            // gets 322 by 494.
            flawin.setBGsize(DataUtils.absInt(containMAXHeight));

            bg.SetDimensions(304+18, DataUtils.absInt(containMAXHeight) - 45);

            // Cleared so the window reference is used for one layout pass only.
            flawin = null;
            
        }

        
    }


    /// <summary>
    /// Builds one "name：value" line for each positive stat, in a fixed order. A non-EquipVO returns
    /// an empty string, and zero stats are left out.
    /// </summary>
    public string equipDetail(ToolVO tempVO)
    {
        EquipVO myEquipMsg = tempVO as EquipVO;
        string str = "";
        if (myEquipMsg == null)
        {
            return "";
        }
        if (myEquipMsg.attack > 0)
        {
            str += IntensifyUtil.switchProStringToName("attack") + "：" + myEquipMsg.attack + "\n";
        }
        if (myEquipMsg.defence > 0)
        {
            str += IntensifyUtil.switchProStringToName("defence") + "：" + myEquipMsg.defence + "\n";
        }
        if (myEquipMsg.hp > 0)
        {
            str += IntensifyUtil.switchProStringToName("health") + "：" + myEquipMsg.hp + "\n";
        }
        if (myEquipMsg.hit > 0)
        {
            str += IntensifyUtil.switchProStringToName("hit") + "：" + myEquipMsg.hit + "\n";
        }
        if (myEquipMsg.dodge > 0)
        {
            str += IntensifyUtil.switchProStringToName("dodge") + "：" + myEquipMsg.dodge + "\n";
        }
        if (myEquipMsg.crit > 0)
        {
            str += IntensifyUtil.switchProStringToName("crit") + "：" + myEquipMsg.crit + "\n";
        }
        if (myEquipMsg.toughness > 0)
        {
            str += IntensifyUtil.switchProStringToName("toughness") + "：" + myEquipMsg.toughness + "\n";
        }
        return str;
    }
    private void loadModelByID(ToolVO fashionVO)
    {
        // The thousands part of the id picks the model's sex by parity: 201001 gives 201, which is
        // odd, so sex 1; 202001 gives 202, so sex 2.
        int id = Convert.ToInt32(fashionVO.id) / 1000;
        if (id % 2 == 0)
            sex = 2;
        else
            sex = 1;
        

        fashionDic = new Dictionary<int, EquipVO>();
        modelData = new UsData();
        fashionDic = new Dictionary<int, EquipVO>();
        modelData = new UsData();

        // A type id in mallData that matches a key in careers picks a career; otherwise the
        // player's own career is used.
        int career = -1;
        if (fashionVO.mallData != null)
        {

            foreach (KeyValuePair<int, int> item in careers)
            {
                if (fashionVO.mallData.typeList.Contains(item.Key))
                    career = item.Value;
            }

        }
        if (career == -1)
            career = PlayerData.getInstance().data.career;

        // The model's career and gender come from the item id and sex, together with a UI-only
        // user model kind.
        modelData.career = ToolUtil.getEquipCareer(fashionVO.id);
        modelData.gender = sex;
        modelData.category = "roles";
        modelData.srcCid = AnUtil.getUserCId(modelData.career, modelData.gender);
        modelData.nickname = "";
        modelData.hp = 1;
        modelData.kind = AnKind.USER;
        modelData.IsUI = true;

        modelData.camp_id = 0;

        // Part 2 goes into the clothing slot of fashionList with the weapon slot set to null; any
        // other part goes into the weapon slot of equipList.
        if (ToolUtil.getEquipsPart(fashionVO.id) == 2)//部位
        {
            fashionDic[ToolUtil.PART_CLOTH] = fashionVO as EquipVO;
            fashionDic[ToolUtil.PART_WEAPON] = null;
            modelData.fashionList = fashionDic;
        }
        else
        {
            fashionDic[ToolUtil.PART_WEAPON] = fashionVO as EquipVO;            
            modelData.equipList = fashionDic;
        }

        // The previous model's GameObject is destroyed before a new one is built, so repeated
        // calls keep only one avatar.
        if (avatar != null && avatar.avatar != null)
        {
            UnityEngine.GameObject.Destroy(avatar.avatar);
            avatar = null;
        }

        if (ToolUtil.getEquipsPart(fashionVO.id) == 2)
        {
            avatar = new RotationPlayer(gameObject, "", modelData);
        }
        else if(ToolUtil.getEquipsPart(fashionVO.id) == 11)
        {
            avatar = new RotationPlayer(gameObject, "", modelData);
        }
        // Placed 50 units below tempHeight at 0.8 scale, inside the 176 units reserved by
        // setDatas.
        avatar.setLocation(159 + 7, tempHeight - 50, -150);
        avatar.setLocalScale(0.8f, 0.8f, 0.8f);
        avatar.changeBody();
    }






    /// <summary>
    /// 获得所加高度
    /// </summary>
    /// <returns></returns>
    public override int getHeight()
    {
        // Returns the total height used, made positive from the cursor.
        return DataUtils.absInt(containMAXHeight);
    }

    /// <summary>
    /// 销毁方法
    /// </summary>
    public void dispose()
    {
        // Puts the cursor back to -110 and destroys the whole panel GameObject, including all
        // widgets and the model under it.
        containMAXHeight = -110;

        petModel = null;
        giftList = null;
        Destroy(gameObject);
    }
}
