/*
 * Shows the details of an item carried in a FlauntVO message: colored name, description with pet
 * aptitude, price, output description and a 3D model loaded asynchronously. Start builds all
 * widgets. setDatas may run before that, in which case it stores the data and sets isWaiting, and
 * initComponet replays the call. setDatas stacks the widgets downward using the running offset
 * containMAXHeight, then gives the owning FlauntWindow the total height and sizes the background.
 * The load callback places the model at the offset captured in tempHeight.
 */
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlauntEgg : BasePanel
{
    /// <summary>
    /// Running y offset, negative going down. setDatas resets it to -140, and getHeight reports its
    /// magnitude.
    /// </summary>
    public int containMAXHeight = -140;
    public bool isCreate = false;

    private FlauntVO thisvo = null;
    /// <summary>
    /// Snapshot of containMAXHeight taken when the model load starts, because the callback runs
    /// after the layout has moved the offset further down.
    /// </summary>
    private int tempHeight = 0;
    string modelName = "";
    /// <summary>
    /// True when setDatas arrived before the widgets existed and must be replayed by initComponet.
    /// </summary>
    bool isWaiting = false;
    UISprite bgSprite;
    UILabel itemNameText;
    UILabel itemLvlText;
    UILabel itemDesText;
    UILabel itemPriceText;
    UILabel itemlistDes;
    ToolImage itemImage;
    ToolImage tempitemImage;
    UISprite moneySprite;
    UISprite nameBg;
    UISprite separatorSprite2;
    UISprite separatorSprite3;
    int thisID;
    GameObject go;
    GameObject petModel;
    List<object> giftList;
    FlauntWindow flawin;

    void Start()
    {
        initComponet();
    }

    public void initComponet()
    {
        nameBg = UICreate.createUISprite(this.gameObject, "titleBg4", 175, -25, null, null, 0);
        nameBg.SetDimensions(300, 30);
        nameBg.name = "nameBg";
        nameBg.depth = 0;

        bgSprite = UICreate.createUISprite(this.gameObject, "defaultBaseboard2", 0, 0, null, null, 0);
        bgSprite.pivot = UIWidget.Pivot.TopLeft;
        bgSprite.transform.localPosition = new Vector3(15, -42);
        bgSprite.name = "bg";

        bgSprite.depth = 0;

        itemNameText = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.transform.localPosition = new Vector3(175, -25, 0);
        itemNameText.name = "itemNameText";
        itemNameText.depth = 1;

        itemLvlText = UICreate.createLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        itemLvlText.name = "itemLvlText";
        itemLvlText.transform.localPosition = new Vector3(115, -92, 0);

        itemDesText = UICreate.createBlackLabel(this.gameObject, "", 0, 0, 100, 30, 20);
        itemDesText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemDesText.pivot = UIWidget.Pivot.TopLeft;
        itemDesText.name = "itemDesText";
        itemDesText.SetDimensions(300, 20);
        itemDesText.spacingY = 4;


        itemlistDes = UICreate.createNormalLabel(this.gameObject, LanUtil.getValue(105500), 0, 0, 100, 30, 20,
            1);
        itemlistDes.name = "itemlistDes";
        itemlistDes.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemlistDes.pivot = UIWidget.Pivot.TopLeft;
        itemlistDes.transform.localPosition = new Vector3(22, -111.8f, 0);
        itemlistDes.SetDimensions(300, 20);
        itemlistDes.spacingY = 7;

        go = UICreate.createGameObject(this.gameObject, 0, 0, 0);
        itemImage = go.AddComponent<ToolImage>();
        itemImage.setSize(PackUtil.packBgWidth, PackUtil.packBgWidth);
        itemImage.setLocation(65, -90, 0);
        go.name = "itemImage";
        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;
        itemImage.enable = false;

        // Placeholder text; setDatas always overwrites it with either a price or text 105502.
        itemPriceText = UICreate.createLabel(this.gameObject, LanUtil.getValue("105501") + "  ", 0, 0, 100, 30, 20);
        itemPriceText.pivot = UIWidget.Pivot.TopRight;
        itemPriceText.transform.localPosition = new Vector3(0, 0, 0);
        itemPriceText.name = "itemPriceText";
        itemImage.showItemCount = false;

        moneySprite = UICreate.createMoneyIcon(this.gameObject, 1, 0, 0, -0.01f, 0);

 
        separatorSprite2 = UICreate.createUISprite(this.gameObject, "cutoffRule2", 0, 0, null, null, 0);
        separatorSprite2.name = "separatorSprite2";
        separatorSprite2.SetDimensions(300, 3);

        separatorSprite3 = UICreate.createUISprite(this.gameObject, "cutoffRule2", 0, 0, null, null, 0);
        separatorSprite3.name = "separatorSprite3";
        separatorSprite3.SetDimensions(300, 3);



        // Marks the widgets as ready before replaying, so the replayed setDatas takes the full
        // path instead of waiting again.
        isCreate = true;
        if (isWaiting == true)
        {
            isWaiting = false;
            setDatas(thisvo, flawin);
        }
    }

    public void setDatas(object data, FlauntWindow fw)
    {
        // Data that is null or not a FlauntVO is ignored without changing any state.
        FlauntVO vo = data as FlauntVO;
        if (vo == null)
            return;
        thisvo = vo;
        flawin = fw;
        // The data and window are stored before this check so initComponet can replay them later.
        if (isCreate == false)
        {
            isWaiting = true;
            return;
        }

        // The item id and bind status come from the message body after it is deserialized as
        // Proto10002.
        Proto.Proto10002 proto_form =
                AssemblyCSharp.MsgUtil.unSerialize(vo.msg, typeof(Proto.Proto10002)) as Proto.Proto10002;

        thisID = proto_form.item_id;


        ToolVO toolVo = new ToolVO();
        toolVo = MoreUtil.PackVo(thisID.ToString());
        toolVo.bind = proto_form.bind_status;

        itemNameText.text = ToolUtil.getItemNameWithColor(toolVo);

        // The pet aptitude stays an empty string when the item's config has no "petAptitude" key.
        Dictionary<string,object> petConfig = (AssemblyCSharp.JsonUtil.getMiniObject(PackConfig.getConfig(), toolVo.id) as Dictionary<string,object>);

        string strpetAptitude = "";
        object _RFValue;
        if(petConfig.TryGetValue("petAptitude",out _RFValue))
        {
            strpetAptitude = _RFValue.ToString();
        }
        itemDesText.text = toolVo.des + "\n"+LanUtil.getValue("105467")+strpetAptitude; //道具的描述

        // The price icon's sprite name is "money_" plus sellMoneyType, for example "money_2". A
        // price of zero or less shows text 105502 and hides the icon.
        if (toolVo.sysPrice > 0)
        {
            itemPriceText.text = LanUtil.getValue("105501") + "   " + toolVo.sysPrice;
            moneySprite.spriteName = "money_" + toolVo.sellMoneyType;
        }
        else
        {
            itemPriceText.text = LanUtil.getValue("105502");
            moneySprite.gameObject.SetActive(false);
        }

        itemImage.Value = toolVo;

        // Trace from the reset: -140 becomes -135 for the separator, then returns to -140 for the
        // description. It drops to -320, which is captured for the model, then to -420 for the
        // output text. With a printed output height of 40 it reaches -465, then -475 for the price
        // row and -510 at the end. The window is then sized 510 and the background 460.
        containMAXHeight = -140;
        containMAXHeight += 5;
        separatorSprite2.transform.localPosition = new Vector3(175, containMAXHeight, 0); //分隔符
        containMAXHeight -= 5;

        itemDesText.transform.localPosition = new Vector3(30, containMAXHeight, 0);


        containMAXHeight -= 180;

        modelName = AssemblyCSharp.JsonUtil.getString(PackConfig.getConfig(), toolVo.id + ".model");
        //-------------------------模型开始-------------------------------
        tempHeight = containMAXHeight;
        // The asset is loaded from the "mounts" model path, and loadMountsComplete receives it
        // when the load finishes.
        AssemblyCSharp.LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(modelName, "mounts"), loadMountsComplete, null, null, null,
            2);

        //--------------------------模型结束------------------------------

        containMAXHeight -= 100;


        itemlistDes.text = LanUtil.getValue("105503") + HtmlUtil.Color(toolVo.outputDes, HtmlUtil.black);
        itemlistDes.transform.localPosition = new Vector3(22, containMAXHeight, 0);
        itemlistDes.gameObject.AddComponent<HreflLabel>();

        // printedSize is read after the text is assigned, so the offset moves by the height the
        // output text actually renders at, plus 5.
        containMAXHeight -= ((int)itemlistDes.printedSize.y + 5);


        separatorSprite3.transform.localPosition = new Vector3(175, containMAXHeight + 0.5f, 0); //分隔符

        containMAXHeight -= 10;
        itemPriceText.transform.localPosition = new Vector3(320, containMAXHeight + 2, 0);
        moneySprite.transform.localPosition = new Vector3(175, containMAXHeight - 5, 0);

        containMAXHeight -= 35;


        flawin.setBGsize(DataUtils.absInt(containMAXHeight));
        // The background is 30 narrower than the window and 50 shorter than the laid-out height.
        bgSprite.SetDimensions(fw.width - 30, DataUtils.absInt(containMAXHeight) - 50);//背景
        // The window reference is released once it has been sized.
        flawin = null;
    }


    /// <summary>
    /// Any earlier model is destroyed first, and the asset is looked up by modelName as it stands
    /// when the callback runs. The model is then parented to this panel and placed 75 below
    /// tempHeight at z -150, turned 120 degrees about y.
    /// </summary>
    void loadMountsComplete(AssemblyCSharp.LoadParam param)
    {
        if (petModel != null)
        {
            UnityEngine.Object.Destroy(petModel);
            petModel = null;
        }
        petModel = (UnityEngine.Object.Instantiate(param.assetbundle.Load(modelName), base.transform.localPosition, Quaternion.identity) as UnityEngine.GameObject);
        petModel.transform.parent = this.gameObject.transform;
        petModel.transform.localScale = Vector3.one;
        petModel.transform.localPosition = new Vector3(175, tempHeight - 75, -150);
        petModel.transform.eulerAngles = new Vector3(0, 120, 0);

    }

  

    public override int getHeight()
    {
        return DataUtils.absInt(containMAXHeight);
    }

    /// <summary>
    /// Destroying the panel's GameObject also destroys its children, including a model parented to
    /// it. The offset is reset to -110, and the dropped references are not reused.
    /// </summary>
    public void dispose()
    {
        containMAXHeight = -110;
        petModel = null;
        giftList = null;
        UnityEngine.Object.Destroy(this.gameObject);
    }

}
