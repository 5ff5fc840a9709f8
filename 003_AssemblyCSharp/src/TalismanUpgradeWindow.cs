/*
 * Builds and drives a panel that shows one talisman's model, its attribute values at the current
 * and next rank level, its skill text, its combat power, and either the item needed to activate it
 * or the controls to equip and promote it. OnStart registers a TalismanUpgradeMediator, builds
 * every widget once in InitUI and then sends the info request. SetListData fills the horizontal
 * list, while SetData reads the talisman's config and refreshes every widget; UpdateData and
 * ActivityTalisman both go through SetData and then update the matching list cell. Model display
 * is a chain of asynchronous loads: SetData requests the model bundle, LoadModel instantiates it
 * and requests the effect bundle, and InitModelEffectComplete attaches the effect to a named node
 * of that model. The action button's GameObject name selects which notification a click sends.
 * destroy releases the widgets, clears shared TalismanData state and unloads the loaded bundles.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;

//单个法宝升级面板
public class TalismanUpgradeWindow : Window
{
    /// <summary>
    /// Created and registered in OnStart; destroy removes it by its MediatorName.
    /// </summary>
    private TalismanUpgradeMediator mediator;
    private ButtonList buttonList;
    private SimpleBg bgSprite;
    /// <summary>
    /// Cells hold TalismanVo data; UpdateData and ActivityTalisman search them by id to refresh one
    /// cell.
    /// </summary>
    private DragList dragList;//法宝列表
    private UILabel tipLabel;//提示文本
    private UILabel emptyLabel;//没有数据时的提示文本
    private GameObject modelParent;
    /// <summary>
    /// The current instantiated model; LoadModel destroys and replaces it, and OnModelClick hands
    /// it to the preview panel.
    /// </summary>
    private GameObject model;//模型
    private GameObject modelEffect;//模型特效
    /// <summary>
    /// Its GameObject name is also its action key: "activityBtn", "putOn" or "putOut", read by
    /// OnActivityClick and rewritten by SetData and ChangeBtnState.
    /// </summary>
    private Button activityBtn;//请求激活按钮/穿上按钮
    private GameObject proObj;

    private UIAtlasSimpleBg talismanName;//法宝名称
    private UIAtlasSimpleBg fightSprite;
    private UILabel fightLb;//战力
    private UISprite titleBg;//标题背景
    private UILabel titleLb;//标题
    private UILabel currProLb;//当前属性
    /// <summary>
    /// One arrow per attribute row; SetData addresses them by the row index of each attribute key.
    /// </summary>
    private List<UISprite> arrowList;//箭头图片集合
    private UILabel nextProLb;//升级加属性
    private UIAtlasSimpleBg skillIcon;//技能图标
    private UIAtlasSimpleBg skillBg;//技能图标背景
    private UILabel skillLvlLabel;//技能等级
    private UILabel skillDes;//技能描述
    private GameObject unActivityObj;//未激活显示物体集合
    private UILabel needMaterial;//需要物品显示
    private UILabel materialLabel;//物品名称
    private Button promoteBtn;//提升星级或品质按钮
    private UILabel topLvlLabel;//已满级 提示
    private TalismanPromotePanel promotePanel;//法宝提升面板

    /// <summary>
    /// The talisman's "rankInfo" config section; its "pro" entry maps each attribute key to a list
    /// of values indexed by rank level.
    /// </summary>
    private Dictionary<string, object> rankConfig;

    private TalismanVo data;//法宝数据
    private float modelScale;//模型缩放
    private Vector3 modelPos;//模型位置
    /// <summary>
    /// The srcId of the last requested model, so SetData starts a new load only when the model id
    /// changes.
    /// </summary>
    private string lastModel;//记录上一个模型
    /// <summary>
    /// The highest rank level index, equal to the length of the first attribute's value list minus
    /// one; a list of 11 values gives 10.
    /// </summary>
    private int maxLevel;//技能属性最大列数

    protected override void OnStart()
    {
        base.OnStart();
        this.setSize(974, 535);
        this.name = "TalismanUpgrade";

        mediator = new TalismanUpgradeMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);

        // Widgets are built before the request goes out, so they exist by the time any response is
        // handled.
        this.InitUI();

        //发送请求
        AppFacade.getInstance().SendNotification("sGetTalismanUpgradeInfo");
    }

    /// <summary>
    /// Creates every widget once, in content-local coordinates. proObj groups the info section so
    /// OnPromoteClick can hide it while the promote panel is shown, and unActivityObj groups the
    /// activation-material widgets.
    /// </summary>
    private void InitUI()
    {
        //功能列表
        GameObject listObj = new GameObject();
        buttonList = listObj.AddComponent<ButtonList>();
        listObj.name = "ButtonList";
        listObj.layer = content.layer;
        listObj.transform.parent = content.transform;
        buttonList.setType(14, "TalismanUpgrade");

        bgSprite = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("talisman/upgradeBg.png"), 500, -277);
        bgSprite.name = "bgSprite";
        bgSprite.depth = 0;
        //list列表拖拽
        dragList = new DragList(content, new Vector4(32, -181, 330, 456), DragList.Horizontal, "dragList");
        dragList.setCell<TalismanItem>(90, 250, 1, 1, 0);
        dragList.setLocation(165, -100, -1);
        dragList.isHorizontalPage = false;
        dragList.setBarVisible(false);
        dragList.depth = PopupUtil.getNewDepth();

        // The label carries no text; its 300x300 collider at (535, -260) covers the model area, so
        // clicks there reach OnModelClick.
        emptyLabel = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        emptyLabel.pivot = UIWidget.Pivot.Center;
        emptyLabel.transform.localPosition = new Vector3(535, -260, -10);
        BoxCollider emptyLabelBoll = emptyLabel.gameObject.AddComponent<BoxCollider>();
        emptyLabelBoll.center = Vector3.zero;
        emptyLabelBoll.size = new Vector3(300, 300);
        UIEventListener emptyLabelListener = emptyLabel.gameObject.AddComponent<UIEventListener>();
        emptyLabelListener.onClick = this.OnModelClick;

        //模型
        modelParent = UICreate.createGameObject(content);
        modelParent.name = "modelParent";

        tipLabel = UICreate.createColorLabel(content, LanUtil.getValue("108407"), 368, -495, 100, 30, 20);
        tipLabel.name = "tipLabel";
        tipLabel.effectStyle = UILabel.Effect.Outline;
        tipLabel.depth = 1;

        activityBtn = UICreate.createButton(content, LanUtil.getValue("108409"), 510, -450, 125, 60, 24);
        activityBtn.name = "activityBtn";
        activityBtn.setDepth(2);
        activityBtn.onClick = this.OnActivityClick;
        // Stays hidden until SetData receives a non-null talisman.
        activityBtn.gameObject.SetActive(false);

        proObj = UICreate.createGameObject(content);
        proObj.name = "proObj";

        talismanName = UICreate.createUIAtlasSimpleBg(proObj, "", 850, -70);
        talismanName.depth = 1;
        talismanName.MakePixelPerfect();

        fightSprite = UICreate.createUIAtlasSimpleBg(proObj, UrlManager.ModuleAtlasPath("talisman", "fight"), 790, -110,70,30);
        fightSprite.depth = 1;

        fightLb = UICreate.createLabel(proObj, "", 830, -113, 100, 30, 20);
        fightLb.fontSize = 28;
        fightLb.spacingX = 2;
        fightLb.applyGradient = true;
        fightLb.gradientTop = new Color32(240, 232, 85, 255);
        fightLb.gradientBottom = new Color32(218, 141, 30, 255);
        fightLb.name = "fightLb";
        fightLb.depth = 1;

        // titleBg and titleLb are reused for all three section headers, so each field ends up
        // holding only the last header created.
        titleBg = UICreate.createUISprite(proObj, "titleBg2");
        titleBg.transform.localPosition = new Vector3(830, -150, 0);
        titleBg.SetDimensions(190, 35);
        titleBg.depth = 1;
        titleBg.name = "titleBg1";

        titleLb = UICreate.createColorLabel(proObj, LanUtil.getValue("108402"), 0, 0, 100, 30, 20);
        titleLb.pivot = UIWidget.Pivot.Center;
        titleLb.name = "proTitle";
        titleLb.fontSize = 22;
        titleLb.effectStyle = UILabel.Effect.Outline;
        titleLb.transform.localPosition = new Vector3(830, -150);
        titleLb.depth = 2;

        currProLb = UICreate.createLabel(proObj, "", 0, 0, 100, 30, 20);
        currProLb.name = "currProLb";
        currProLb.spacingY = 2;
        currProLb.pivot = UIWidget.Pivot.TopLeft;
        currProLb.transform.localPosition = new Vector3(725, -175);
        currProLb.depth = 1;

        arrowList = new List<UISprite>();
        // Four arrows at y = -182, -204, -226 and -248, one 22-unit step per text row below the
        // top of currProLb at -175.
        for (int i = 0; i < 4; i++)
        {
            UISprite arrowSprite = UICreate.createUISprite(proObj, "up_arrow");
            arrowSprite.transform.localPosition = new Vector3(890, -182 - i * 22);
            arrowSprite.SetDimensions(20, 22);
            arrowSprite.depth = 3;
            arrowSprite.name = "arrow_" + (i + 1);
            arrowSprite.gameObject.SetActive(false);

            arrowList.Add(arrowSprite);
        }

        nextProLb = UICreate.createLabel(proObj, "", 0, 0, 100, 30, 20);
        nextProLb.name = "nextProLb";
        nextProLb.spacingY = 2;
        nextProLb.pivot = UIWidget.Pivot.TopLeft;
        nextProLb.transform.localPosition = new Vector3(900, -175);
        nextProLb.depth = 1;

        titleBg = UICreate.createUISprite(proObj, "titleBg2");
        titleBg.transform.localPosition = new Vector3(830, -280, 0);
        titleBg.SetDimensions(190, 35);
        titleBg.depth = 1;
        titleBg.name = "titleBg2";

        titleLb = UICreate.createColorLabel(proObj, LanUtil.getValue("108403"), 0, 0, 100, 30, 20);
        titleLb.pivot = UIWidget.Pivot.Center;
        titleLb.name = "skillTitle";
        titleLb.fontSize = 22;
        titleLb.effectStyle = UILabel.Effect.Outline;
        titleLb.transform.localPosition = new Vector3(830, -280);
        titleLb.depth = 2;

        skillBg = UICreate.createUIAtlasSimpleBg(proObj, UrlManager.ModuleAtlasPath("skill", "itemBg"), 735, -345,85,85);
        skillBg.setDepth(1);

        skillIcon = UICreate.createUIAtlasSimpleBg(proObj, "", 735, -345,70,70);
        skillIcon.setDepth(2);

        skillLvlLabel = UICreate.createLabel(proObj, "", 720, -370, 100, 30, 20);
        skillLvlLabel.name = "skillLvlLabel";
        skillLvlLabel.depth = 3;

        skillDes = UICreate.createLabel(proObj, "", 0, 0, 100, 30, 20);
        skillDes.pivot = UIWidget.Pivot.TopLeft;
        skillDes.transform.localPosition = new Vector3(780, -305);
        skillDes.name = "skillDes";
        // ShrinkContent inside the 185x90 box scales long skill text down instead of letting it
        // overflow.
        skillDes.overflowMethod = UILabel.Overflow.ShrinkContent;
        skillDes.SetDimensions(185, 90);
        skillDes.depth = 1;

        //未激活物体集合
        unActivityObj = UICreate.createGameObject(content);
        unActivityObj.name = "unActivityObj";
        unActivityObj.gameObject.SetActive(false);

        titleBg = UICreate.createUISprite(unActivityObj, "titleBg2");
        titleBg.transform.localPosition = new Vector3(830, -420, 0);
        titleBg.SetDimensions(190, 35);
        titleBg.depth = 1;
        titleBg.name = "titleBg3";

        titleLb = UICreate.createColorLabel(unActivityObj, LanUtil.getValue("108413"), 0, 0, 100, 30, 20);
        titleLb.pivot = UIWidget.Pivot.Center;
        titleLb.name = "activityTitle";
        titleLb.fontSize = 22;
        titleLb.effectStyle = UILabel.Effect.Outline;
        titleLb.transform.localPosition = new Vector3(830, -420);
        titleLb.depth = 2;

        needMaterial = UICreate.createLabel(unActivityObj, LanUtil.getValue("108414"), 710, -455, 100, 30, 20);
        needMaterial.name = "needMaterial";
        needMaterial.depth = 1;

        materialLabel = UICreate.createLabel(unActivityObj, "", 0, 0, 100, 30, 20);
        materialLabel.pivot = UIWidget.Pivot.Center;
        materialLabel.name = "materialLabel";
        materialLabel.effectStyle = UILabel.Effect.None;
        materialLabel.transform.localPosition = new Vector3(845, -485);
        materialLabel.depth = 1;
        // The collider makes the label clickable; SetData stores the needed item id in its
        // GameObject name for OnMaterialClick.
        BoxCollider materialLabelBoll = materialLabel.gameObject.AddComponent<BoxCollider>();
        materialLabelBoll.center = Vector3.zero;
        materialLabelBoll.size = new Vector3(180, 40);
        UIEventListener materialLabelListener = materialLabel.gameObject.AddComponent<UIEventListener>();
        materialLabelListener.onClick = this.OnMaterialClick;

        //提升星级或品质按钮
        promoteBtn = UICreate.createButton(proObj, LanUtil.getValue("108406"), 845, -450, 125, 60, 24);
        promoteBtn.name = "promoteBtn";
        promoteBtn.setDepth(2);
        promoteBtn.gameObject.SetActive(false);
        promoteBtn.onClick = this.OnPromoteClick;

        topLvlLabel = UICreate.createLabel(proObj, LanUtil.getValue("108415"), 800, -450, 100, 30, 20);
        topLvlLabel.name = "topLvlLabel";
        topLvlLabel.depth = 1;
        topLvlLabel.fontSize = 22;
        topLvlLabel.color = Color.red;
        topLvlLabel.gameObject.SetActive(false);

        // The promote panel gets a reference to proObj and is created with isUpgrade set to true.
        promotePanel = UICreate.create<TalismanPromotePanel>(content, 1275, 0, -100);
        promotePanel.proObj = proObj;
        promotePanel.isUpgrade = true;

    }

    /// <summary>
    /// With a null talisman it returns at once and leaves the previous display untouched. Otherwise
    /// every value comes from config paths built as id + "." + field, with rank-grade or rank-level
    /// suffixes.
    /// </summary>
    public void SetData(TalismanVo obj)
    {
        data = obj;
        if (data == null) return;

        currProLb.text = "";
        nextProLb.text = "";

        //技能Id
        data.skillId = JsonUtil.getInt(TalismanData.getConfig(), data.id + ".skillId");
        //缩放
        modelScale = JsonUtil.getFloat(TalismanData.getConfig(), data.id + ".scale");
        //模型id确认
        data.srcId = JsonUtil.getString(TalismanData.getConfig(), data.id + ".srcId" + "." + data.rankGrade);
        List<object> positionList = JsonUtil.getMiniObject(TalismanData.getConfig(), data.id + ".location" + "." + data.rankGrade) as List<object>;
        // The location entry is a three-element list read as x, y and z.
        modelPos = new Vector3(JsonUtil.getInt(positionList, "0"), JsonUtil.getInt(positionList, "1"), JsonUtil.getInt(positionList, "2"));
        //模型载入
        if (lastModel != data.srcId)
        {
            lastModel = data.srcId;
            // The srcId is passed as the custom parameter, and LoadModel drops any result whose
            // parameter no longer matches the current srcId.
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(data.srcId, "roles"), LoadModel, data.srcId, null, null, 2);
        }
        activityBtn.gameObject.SetActive(true);

        //星级及品质
        rankConfig = JsonUtil.getMiniObject(TalismanData.getConfig(), data.id + ".rankInfo") as Dictionary<string, object>;

        //属性
        Dictionary<string, object> dic = JsonUtil.getMiniObject(rankConfig, "pro") as Dictionary<string, object>;

        // All arrows are hidden first, so only rows that get a next value show one.
        for (int i = 0; i < arrowList.Count; i++)
        {
            arrowList[i].gameObject.SetActive(false);
        }
        // The level count is taken from the first attribute key alone.
        maxLevel = (JsonUtil.getMiniObject(dic, dic.Keys.ToArray()[0]) as List<object>).Count - 1;

        // For each attribute key the current value is read at index rankLvl. For an activated
        // talisman below maxLevel, the next-level gain is shown as well: a current value of 120
        // and a next value of 150 show "+30" next to arrow i.
        for (int i = 0; i < dic.Count; i++)
        {
            int curValue = JsonUtil.getInt(dic, dic.Keys.ToArray()[i] + "." + data.rankLvl);
            currProLb.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(dic.Keys.ToArray()[i].ToString()) + "：", "00ff00") + LanUtil.StringProfile("+", curValue.ToString()) + "\n";

            // Unactivated talismans show only the current column.
            if (data.activityState == 1)
            {
                if (data.rankLvl < maxLevel)
                {
                    int nextValue = JsonUtil.getInt(dic, dic.Keys.ToArray()[i] + "." + (data.rankLvl + 1));
                    arrowList[i].gameObject.SetActive(true);
                    nextProLb.text += HtmlUtil.Color(LanUtil.StringProfile("+", (nextValue - curValue).ToString()) + "\n", "00ff00");
                }
            }
        }

        //技能属性
        int percent = 0;
        int value = 0;
        if (data.skillLvl == 0)
        {
            skillLvlLabel.text = "";
            percent = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(), data.skillId + ".detail." + data.skillLvl + ".effect.0.percent"));
            value = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(), data.skillId + ".detail." + data.skillLvl + ".effect.0.value"));
        }
        else
        {
            skillLvlLabel.text = "Lv" + data.skillLvl;
            percent = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(), data.skillId + ".detail." + (data.skillLvl - 1) + ".effect.0.percent"));
            value = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(), data.skillId + ".detail." + (data.skillLvl - 1) + ".effect.0.value"));
        }

        // reMark is a format string with {0} for the percent and {1} for the value; percent 15 and
        // value 200 insert "[00FF00]15%[-]" and "[00FF00]200[-]", both as NGUI color tags.
        string str = JsonUtil.getString(TalismanData.SkillConfig(), data.skillId + ".reMark");
        skillDes.text = string.Format(str, "[00FF00]" + percent + "%[-]", "[00FF00]" + value + "[-]");

        skillIcon.Url = UrlManager.ModuleAtlasPath("skill", data.skillId.ToString());
        talismanName.Url = UrlManager.ModuleAtlasPath("talisman", "name_" + data.id);

        //战力
        fightLb.text = "[b]" + TalismanData.GetForceWithTalisman(data) + "[-]";

        //是否激活
        if (data.activityState == 1)
        {
            unActivityObj.SetActive(false);
            promoteBtn.gameObject.SetActive(true);

            // If this talisman is the player's equipped one, the button takes the "putOut" key;
            // otherwise it takes "putOn".
            if (PlayerData.getInstance().data.talismanId == data.id)
            {
                activityBtn.setText(LanUtil.getValue("108405"));
                activityBtn.name = "putOut";
            }
            else
            {
                activityBtn.setText(LanUtil.getValue("108404"));
                activityBtn.name = "putOn";
            }

            currProLb.transform.localPosition = new Vector3(725, -175);
            promoteBtn.gameObject.SetActive(true);
            skillIcon.setGray(false);
        }
        else
        {
            // Unactivated: the material section is shown, promotion is hidden and the button
            // becomes the activation request.
            unActivityObj.SetActive(true);
            promoteBtn.gameObject.SetActive(false);

            activityBtn.name = "activityBtn";
            activityBtn.setText(LanUtil.getValue("108409"));

            // With no next-value column, the current column moves from x 725 to 785.
            currProLb.transform.localPosition = new Vector3(785, -175);
            //所需材料名
            string needItemId = JsonUtil.getString(TalismanData.getConfig(), data.id + ".activityNeed" + "." + "0." + "0");
            materialLabel.text = "[u]" + ToolUtil.getItemNameWithColor(MoreUtil.getVoById(needItemId)) + "[-]";
            materialLabel.name = needItemId;

            skillIcon.setGray(false);
        }

        //提升按钮显示判断
        if (data.rankLvl >= maxLevel)
        {
            promoteBtn.gameObject.SetActive(false);
            topLvlLabel.gameObject.SetActive(true);
            currProLb.transform.localPosition = new Vector3(785, -175);
        }
        else
        {
            topLvlLabel.gameObject.SetActive(false);
        }

        //刷新提升面板
        if (promotePanel != null)
        {
            promotePanel.setData(data, dragList);
        }
    }

    /// <summary>
    /// The drag panel is enabled only for more than 5 entries, so 5 or fewer entries cannot be
    /// scrolled.
    /// </summary>
    public void SetListData(List<object> list)
    {
        dragList.setListData(list);
        if (dragList.uiDPanel) dragList.uiDPanel.enabled = list.Count > 5;
    }

    /// <summary>
    /// Takes a Hashtable with id and four rank fields and ignores it unless the id matches the
    /// displayed talisman. It reads data.id first, so it is meant for use after SetData has set a
    /// talisman.
    /// </summary>
    public void UpdateData(object obj)
    {
        Hashtable table = obj as Hashtable;
        if (data.id == (int)table["id"])
        {
            data.rankLvl = (int)table["rankLvl"];
            data.rankGrade = (int)table["rankGrade"];
            data.rankStar = (int)table["rankStar"];
            data.rankValue = (int)table["rankValue"];

            SetData(data);
            // Only the first cell with a matching id is updated.
            for (int i = 0; i < dragList.getTileList.cellList.Count; i++)
            {
                if ((dragList.getTileList.cellList[i].data as TalismanVo).id == data.id)
                {
                    dragList.getTileList.cellList[i].setValue(data);
                    return;
                }
            }
        }


    }

    //载入模型
    private void LoadModel(LoadParam param)
    {
        // Drops results for a model that is no longer current, for example after a different
        // talisman was selected mid-load. Scale and position go on the parent, and the model
        // itself is reset to identity beneath it.
        if (param.customParam == null || param.customParam.ToString() != data.srcId) return;
        modelParent.transform.localScale = Vector3.one * modelScale;
        modelParent.transform.localPosition = modelPos;

        if (model != null)
        {
            GameObject.Destroy(model.gameObject);
            model = null;
        }

        model = GameObject.Instantiate(param.assetbundle.Load(data.srcId, typeof(GameObject))) as GameObject;

        model.transform.parent = modelParent.transform;
        // AlwaysAnimate keeps the animator running even when Unity would otherwise cull it as not
        // visible.
        model.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;

        model.transform.localScale = Vector3.one;
        model.transform.localPosition = Vector3.zero;

        EffectUitl.resetShader(model.transform);

        // Element 1 of effect[rankGrade], prefixed with "GUI_", names the effect bundle. It is
        // loaded only once the model exists, because the effect is parented to one of the model's
        // nodes.
        string url = "GUI_" + JsonUtil.getString(TalismanData.getConfig(), data.id + ".effect" + "." + data.rankGrade + ".1");

        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(url, "effects/talismanEffect"), this.InitModelEffectComplete, url, null, null, 2);
    }

    /// <summary>
    /// Destroys any previous effect, then places the new one with zero local transform under the
    /// model node named by element 0 of the same effect entry.
    /// </summary>
    private void InitModelEffectComplete(LoadParam param)
    {
        if (modelEffect != null)
        {
            GameObject.Destroy(modelEffect.gameObject);
            modelEffect = null;
        }

        string nodeName = JsonUtil.getString(TalismanData.getConfig(), data.id + ".effect" + "." + data.rankGrade + ".0");
        modelEffect = GameObject.Instantiate(param.assetbundle.Load(param.customParam.ToString(), typeof(GameObject))) as GameObject;
        modelEffect.transform.parent = model.transform.FindChild(nodeName);
        modelEffect.transform.localScale = Vector3.one;
        modelEffect.transform.localEulerAngles = Vector3.zero;
        modelEffect.transform.localPosition = Vector3.zero;

        EffectUitl.resetShader(modelEffect.transform);

        // The load parameter is kept so destroy can unload this effect bundle.
        Res_model = param;
    }
    /// <summary>
    /// The last effect load parameter; it is null until an effect has finished loading.
    /// </summary>
    LoadParam Res_model;

    //激活点击
    private void OnActivityClick(GameObject go)
    {
        // Equip and unequip share one notification and differ only in the "isPut" flag.
        switch (go.name)
        {
            case "activityBtn":
                AppFacade.getInstance().SendNotification("sActivityTalismanUpgrade", data.id);
                break;

            case "putOn":
                Hashtable param = new Hashtable();
                param["id"] = data.id;
                param["isPut"] = true;
                AppFacade.getInstance().SendNotification("sChangeTalisman", param);
                break;

            case "putOut":
                Hashtable param1 = new Hashtable();
                param1["id"] = data.id;
                param1["isPut"] = false;
                AppFacade.getInstance().SendNotification("sChangeTalisman", param1);
                break;
        }
    }

    //激活
    public void ActivityTalisman(TalismanVo vo)
    {
        // Replaces the displayed talisman with the given one, then updates its list cell.
        SetData(vo);
        for (int i = 0; i < dragList.getTileList.cellList.Count; i++)
        {
            if ((dragList.getTileList.cellList[i].data as TalismanVo).id == vo.id)
            {
                dragList.getTileList.cellList[i].setValue(vo);
                return;
            }
        }
    }

    //点击模型 弹出单个法宝特效预览界面 
    private void OnModelClick(GameObject go)
    {
        // Nothing happens until a model has loaded; the model is hidden here while the preview
        // panel shows it.
        if (model != null)
        {
            TalismanViewPanel.GetInstance().ShowPanel(data.id, model);
            model.gameObject.SetActive(false);
        }
    }

    //物品材料点击
    private void OnMaterialClick(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        // The item id comes from the GameObject name that SetData assigned.
        ToolVO vo = MoreUtil.getVoById(go.name);
        ItemDetailUtil.openDetail(12, vo);
    }

    private void OnPromoteClick(GameObject go)
    {
        if (promotePanel != null)
        {
            // proObj is hidden while the promote panel is shown, and that panel also holds a
            // reference to proObj.
            proObj.gameObject.SetActive(false);
            promotePanel.ShowPanel(true);
        }
    }

    /// <summary>
    /// Sets the same button key as SetData: true gives "putOut", false gives "putOn".
    /// </summary>
    internal void ChangeBtnState(bool p)
    {
        if (p)
        {
            activityBtn.setText(LanUtil.getValue("108405"));
            activityBtn.name = "putOut";
        }
        else
        {
            activityBtn.setText(LanUtil.getValue("108404"));
            activityBtn.name = "putOn";
        }
    }

    /// <summary>
    /// Releases the widgets and clears the shared TalismanData selection. It resets lastRankStar
    /// and lastQualityStar to -1, so the next opening does not see values from this one.
    /// </summary>
    public override void destroy()
    {
        base.destroy();
        
        if (bgSprite != null) { bgSprite.Unload(); bgSprite = null; }
        if (dragList != null) { dragList.dispose(); dragList = null; }        
        if (talismanName != null) { talismanName.Clean(); talismanName = null; }
        if (fightSprite != null) { fightSprite.Clean(); fightSprite = null; }
        if (skillIcon != null) { skillIcon.Clean(); skillIcon = null; }
        if (skillBg != null) { skillBg.Clean(); skillBg = null; }
        if (promotePanel != null) { promotePanel.dispose(); promotePanel = null; }
        if (TalismanData.selectItem)
        {
            TalismanData.selectItem.clean();
            TalismanData.selectItem = null;
        }
        TalismanData.lastRankStar = -1;
        TalismanData.lastQualityStar = -1;

        // The mediator is removed here, after it was registered in OnStart.
        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);

        LoadManager.getInstance().removeResource(UrlManager.ModelPath("talisman", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("skill", "uiatlas"));
        // Only the bundle for the current srcId is unloaded here; models loaded earlier are not.
        if (data != null) LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.srcId, "roles"));
        // The effect bundle is unloaded through the name stored in the last effect load parameter.
        if (Res_model != null) LoadManager.getInstance().removeResource(UrlManager.ModelPath(Res_model.customParam.ToString(), "effects/talismanEffect"));
    }
}
