/*
 * Builds the tooltip body for a pet egg: name, bind type, description with an aptitude value from
 * config, a 3D model loaded asynchronously, source text and price. initComponet creates the
 * widgets, and a setDatas call that arrives earlier is stored and replayed. setDatas stacks
 * widgets downward with the negative cursor containMAXHeight, which finally sizes the
 * ItemDetailWindow and is what getHeight returns. The model arrives after setDatas returns, and
 * loadMountsComplete places it from tempHeight, the cursor saved before loading. dispose clears
 * references and destroys the GameObject.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;

public class PetEggItem : BasePanel
{

    public bool isCreate;
    /// <summary>
    /// Running y cursor, negative downward, starting at -140.
    /// </summary>
    public int containMAXHeight = -140;
    private bool isWaiting = false;
    private UISprite bgSprite;
    private UISprite nameBg;

    private UILabel itemNameText;
    private UILabel itemLvlText;
    private UILabel itemDesText;
    private UILabel itemPriceText;
    private UILabel itemlistDes;
    private ToolImage itemImage;
    private ToolVO tempData = null;
    private UISprite moneySprite;
    private UISprite separatorSprite2;
    private UISprite separatorSprite3;
    private int thisID;
    private GameObject go;
    /// <summary>
    /// Config key whose value is appended to the description as the aptitude.
    /// </summary>
    private static string aptitudeStr = "petAptitude";
    private GameObject petModel;
    private List<object> giftList;
    private ItemDetailWindow flawin;

    void Start()
    {
        initComponet();
    }

    public void initComponet()
    {
        nameBg = UICreate.createUISprite(gameObject, "titleBg2", 175.0f, -25.0f);
        nameBg.SetDimensions(300, 30);
        nameBg.name = "nameBg";
        nameBg.depth = 0;
        //名字背景

        bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard2", 0, 0);
        bgSprite.pivot = UIWidget.Pivot.TopLeft;
        bgSprite.transform.localPosition = new Vector3(15, -42);
        bgSprite.name = "bg";

        bgSprite.depth = 0;
        itemNameText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemNameText.alignment = NGUIText.Alignment.Center;
        itemNameText.pivot = UIWidget.Pivot.Center;
        itemNameText.transform.localPosition = new Vector3(175, -25, 0);
        itemNameText.name = "itemNameText";
        itemNameText.depth = 1;
        itemLvlText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemLvlText.name = "itemLvlText";
        itemLvlText.transform.localPosition = new Vector3(115, -92, 0);


        itemDesText = UICreate.createBlackLabel(gameObject, "", 0, 0, 100, 30, 20);
        itemDesText.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemDesText.pivot = UIWidget.Pivot.TopLeft;
        itemDesText.name = "itemDesText";
        itemDesText.SetDimensions(300, 20);
        itemDesText.spacingY = 4;

        itemlistDes = UICreate.createNormalLabel(this.gameObject, LanUtil.getValue(105500), 0, 0, 100, 30, 20, 1);
        itemlistDes.name = "itemlistDes";

        itemlistDes.overflowMethod = UILabel.Overflow.ResizeHeight;
        itemlistDes.pivot = UIWidget.Pivot.TopLeft;
        // Starting position only; setDatas moves this label.
        itemlistDes.transform.localPosition = new Vector3(22, -111.8F, 0);
        itemlistDes.SetDimensions(300, 20);
        itemlistDes.spacingY = 7;

        go = UICreate.createGameObject(gameObject, 0, 0, 0);
        itemImage = go.AddComponent<ToolImage>();
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.setLocation(65, -90, 0);
        go.name = "itemImage";
        itemImage.setPackImageDepth(2);
        itemImage.showItemCount = false;
        itemImage.enable = false;


        itemPriceText = UICreate.createLabel(gameObject, LanUtil.getValue(105501)+ "  ", 0, 0, 100, 30, 20);
        itemPriceText.name = "itemPriceText";
        // With a TopRight pivot the x is the label's right edge; setDatas puts it at 320, and
        // setMoneyLocaiton measures back from there.
        itemPriceText.pivot = UIWidget.Pivot.TopRight;
        itemPriceText.transform.localPosition = new Vector3(0, 0, 0);

        moneySprite = UICreate.createMoneyIcon(gameObject, 1, 0f, 0f, -0.01f, 0);
        moneySprite.gameObject.SetActive(false);

        separatorSprite2 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0);
        separatorSprite2.name = "separatorSprite2";
        separatorSprite2.SetDimensions(300, 3);
        separatorSprite3 = UICreate.createUISprite(gameObject, "cutoffRule2", 0, 0);
        separatorSprite3.SetDimensions(300, 3);
        separatorSprite3.name = "separatorSprite3";

        this.isCreate = true;
        if (this.isWaiting)
        {
            this.isWaiting = false;
            setDatas(this.tempData , flawin);
        }
    }

    public void setDatas(ToolVO data ,ItemDetailWindow fw )
    {
        if (data == null)
            return;
        this.tempData = data;
        flawin = fw;

        if (!isCreate)
        {
            this.isWaiting = true;
            return;
        }

        // Stored copy no longer needed once it is being applied.
        this.tempData = null;

        itemNameText.text = ToolUtil.getItemNameWithColor(data);
        // On this tooltip the level label shows the bind type instead of a level.
        itemLvlText.text = ToolUtil.BIND_TYPE_ARR[data.bind];

        // The config entry for this item; if it has no aptitude key, str stays empty and only the
        // prefix text is shown.
        Dictionary<string, object> temp = JsonUtil.getMiniObject(PackConfig.getConfig(), data.id) as Dictionary<string, object>;
        string str = "";
        object furStr;
        if (temp.TryGetValue(aptitudeStr, out furStr))
        {
            str = furStr.ToString();
        }


        itemDesText.text = data.des + "\n" +LanUtil.getValue(105467)+ str;
        if (data.sysPrice > 0)
        {
            this.itemPriceText.text =LanUtil.getValue(105501)+ "   " + data.sysPrice;
            moneySprite.spriteName = "money_" + data.sellMoneyType;
        }
        else
        {
            itemPriceText.text = LanUtil.getValue(105502);
        }
        itemImage.Value = data;
        // Moves up 5 for the separator, then back down 5 for the description; from a fresh -140
        // the separator lands at -135.
        containMAXHeight += 5;

        separatorSprite2.transform.localPosition = new Vector3(175, containMAXHeight, 0);
        containMAXHeight -= 5;
        itemDesText.transform.localPosition = new Vector3(30, containMAXHeight);
        // Leaves a fixed 180 units below the description's top instead of a measured height.
        containMAXHeight -= 180;

        modelName = JsonUtil.getString(PackConfig.getConfig(), data.id + ".model");
        // Saved because the model load finishes later; on a fresh layout this is -320.
        tempHeight = containMAXHeight;

        // The load is asynchronous, so loadMountsComplete reads modelName and tempHeight from
        // fields rather than locals.
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(modelName, "mounts"),
        this.loadMountsComplete, null, null, null, 2);
     
        // A further 100 units reserved for the model area.
        containMAXHeight -= 100;
        itemlistDes.text = HtmlUtil.Color(LanUtil.getValue(100584) + data.outputDes, HtmlUtil.black);
        itemlistDes.transform.localPosition = new Vector3(30, containMAXHeight);
        itemlistDes.gameObject.AddComponent<HreflLabel>();
        containMAXHeight -= ((int)itemlistDes.printedSize.y + 5);

        separatorSprite3.transform.localPosition = new Vector3(175, containMAXHeight + 0.5f, 0);
        containMAXHeight -= 10;

        itemPriceText.transform.localPosition = new Vector3(320, containMAXHeight);
        if (data.sysPrice > 0)
        {
            // The coin is placed later by a timer callback; by then containMAXHeight includes the
            // final -35 that setMoneyLocaiton relies on.
            FrameTimerManager.getInstance("default").add(5, 1, this.setMoneyLocaiton);
        }
        else
        {
            moneySprite.gameObject.SetActive(false);
        }
        containMAXHeight -= 35;
        flawin.setBGsize(DataUtils.absInt(this.containMAXHeight));
        // The inner background starts at (15,-42), so it is 30 narrower than the window and 50
        // shorter than the total height.
        bgSprite.SetDimensions(fw.w - 30, DataUtils.absInt(this.containMAXHeight) - 50);

        flawin = null;
    }

    private void setMoneyLocaiton()
    {

        // With the TopRight pivot, x minus width is the price text's left edge, and the coin goes
        // 55 to the right of it. For example, x 320 with width 150 gives 225.
        float w = NGUIMath.CalculateRelativeWidgetBounds(this.itemPriceText.transform).size.x * this.itemPriceText.transform.localScale.x;
        moneySprite.transform.localPosition = new Vector3(this.itemPriceText.transform.localPosition.x - w + 55, this.containMAXHeight - 7.5F + 25, 0);
        moneySprite.gameObject.SetActive(true);

    }


    /// <summary>
    /// Destroys any earlier model, instantiates the asset named modelName from the bundle and
    /// parents it to this tooltip. It then sets a default placement from tempHeight and a
    /// 120-degree yaw. Three specific model names override scale, and two also override position;
    /// the last of these uses a fixed y instead of tempHeight.
    /// </summary>
    private void loadMountsComplete(LoadParam param)
    {
        if (petModel != null)
        {
            GameObject.Destroy(petModel);
            petModel = null;
        }
        petModel = GameObject.Instantiate(param.assetbundle.Load(modelName, typeof(GameObject)),
        transform.localPosition, Quaternion.identity) as GameObject;

        petModel.transform.parent = gameObject.transform;
        petModel.transform.localScale = Vector3.one;
        petModel.transform.localPosition = new Vector3(175, tempHeight - 75, -150);
        petModel.transform.eulerAngles = new Vector3(5, 120, 0);
        if (modelName == "70000002")
        {
            petModel.transform.localScale = new Vector3(0.8F, 0.8F, 0.8F);
        }
        else if (modelName == "70000001")
        {
            petModel.transform.localScale = new Vector3(1.5F, 1.5F, 1.5F);
            petModel.transform.localPosition = new Vector3(150, tempHeight - 75 + 30, -100);
        }
        // 大熊
        if (modelName == "70000003")
        {
            petModel.transform.localScale = new Vector3(1.3F, 1.3F, 1.3F);
            petModel.transform.localPosition = new Vector3(177, -380 - 5, -40);
            petModel.transform.eulerAngles = new Vector3(0, -177, 0);
        }

        // Sets the action parameter to 0 only on models that have an Animator.
        if (petModel.GetComponent<Animator>() != null)
            petModel.GetComponent<Animator>().SetInteger("action", 0);
    }

    public override int getHeight()
    {
        return DataUtils.absInt(containMAXHeight);
    }

    private int tempHeight = 0;
    private string modelName = "";

    /// <summary>
    /// Resets the cursor to -110 and clears references, then destroys this GameObject; the model,
    /// being a child, is destroyed with it.
    /// </summary>
    public void dispose()
    {
        containMAXHeight = -110;
        tempData = null;
        petModel = null;
        giftList = null;
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// The loaded model, or null before the load completes.
    /// </summary>
    public GameObject itemModel
    {
        get { return petModel; }
    }
}
