/*
 * Shows one talisman at a time: a draggable list of talismans, a 3D model with an attached effect,
 * its stats and skill, and buttons to activate, equip or unequip, and promote it. OnStart
 * registers the mediator, builds every widget once in InitUI, then requests the soul info. Results
 * come back through the public methods SetData, SetListData, UpdateData, ActivityTalisman and
 * ChangeBtnState, which redraw from the shared data field. Model display is asynchronous: SetData
 * requests the model bundle, LoadModel instantiates it and requests an effect bundle, and
 * InitModelEffectComplete attaches that effect to a bone. destroy releases the loaded assets,
 * resets shared TalismanData state and removes the mediator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;

public class TalismanSoulWindow : Window
{
    /// <summary>
    /// Registered with the facade in OnStart and removed by its name in destroy.
    /// </summary>
    private TalismanSoulMediator mediator;
    private ButtonList buttonList;              //一级标签按钮
    private SimpleBg bgSprite;             //背景
    private DragList dragList;                  //列表
    private UILabel tipLabel;
    private UILabel emptyLabel;
    private GameObject modelParent;
    private GameObject model;
    private GameObject modelEffect;
    private Button activityBtn;
    private GameObject proObj;
    private UIAtlasSimpleBg talismanName;
    private UIAtlasSimpleBg fightSprite;
    private UILabel fightLb;
    private UISprite titleBg;
    private UILabel titleLb;
    private UILabel currProLb;
    /// <summary>
    /// Four up arrows, one per stat row; arrow i belongs to the i-th line written into currProLb
    /// and nextProLb.
    /// </summary>
    private List<UISprite> arrowList;
    private UILabel nextProLb;
    private UIAtlasSimpleBg skillIcon;
    private UIAtlasSimpleBg skillBg;
    private UILabel skillLvlLabel;
    private UILabel skillDes;
    private GameObject unActivityObj;
    private UILabel needMaterial;
    private UILabel materialLabel;
    private Button promoteBtn;
    private UILabel topLvlLabel;
    private TalismanPromotePanel promotePanel;
    private Dictionary<string, object> qualityConfig;
    /// <summary>
    /// Talisman currently shown; the click handlers and both load callbacks all read it.
    /// </summary>
    private TalismanVo data;
    /// <summary>
    /// Read in SetData, but applied to modelParent only when a model load completes.
    /// </summary>
    private float modelScale;
    private Vector3 modelPos;
    /// <summary>
    /// srcId of the last requested model; SetData skips the load when the new srcId is the same.
    /// </summary>
    private string lastModel;
    /// <summary>
    /// Highest quality level index, one less than the length of the first stat array in the quality
    /// config.
    /// </summary>
    private int maxLevel;
    private UILabel cantActivity;
    /// <summary>
    /// Load result of the latest effect bundle, kept so destroy can unload that effect by name.
    /// </summary>
    private LoadParam Res_model;

    /// <summary>
    /// The mediator is registered and the widgets built before the info request goes out, so any
    /// reply handled through the mediator finds the widgets in place.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        setSize(974, 535);
        name = "TalismanSoul";
        mediator = new TalismanSoulMediator(this);
        AppFacade.getInstance().RegisterMediator(mediator);
        InitUI();
        AppFacade.getInstance().SendNotification("sGetTalismanSoulInfo");
    }

    /// <summary>
    /// The titleBg and titleLb fields are reassigned three times here, so only the last title pair
    /// stays referenced; the others live on only as children of their parents.
    /// </summary>
    private void InitUI()
    {
        // 一级按钮
        GameObject btnParent = new GameObject();
        buttonList = btnParent.AddComponent<ButtonList>();
        btnParent.name = "ButtonList";
        btnParent.layer = content.layer;
        btnParent.transform.parent = content.transform;
        buttonList.setType(EndlessLoopButtonList.BUTTON_TYPE.HORIZONTAL, "TalismanSoul");

        // 背景
        bgSprite = UICreate.createSimpleBg(content, UrlManager.GetImagesPath("talisman/soulBg.png"), 500, -277);
        bgSprite.name = "bgSprite";
        bgSprite.depth = 0;

        // 列表
        dragList = new DragList(content, new Vector4(32, -181, 330, 456), DragList.Horizontal, "dragList");
        dragList.setCell<TalismanItem>(90, 250, 1, 1, 0f, 0);
        dragList.setLocation(165, -100);
        dragList.isHorizontalPage = false;
        dragList.setBarVisible(false);
        dragList.depth = PopupUtil.getNewDepth();

        //未拥有护身符的底图
        emptyLabel = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
        emptyLabel.pivot = UIWidget.Pivot.Center;
        emptyLabel.transform.localPosition = new Vector3(535, -260, -10);
        // The label has no text, so this 300x300 collider over the model area works as an
        // invisible hit target that opens the model viewer through OnModelClick.
        BoxCollider bc = emptyLabel.gameObject.AddComponent<BoxCollider>();
        bc.center = Vector3.zero;
        bc.size = new Vector3(300, 300);
        emptyLabel.gameObject.AddComponent<UIEventListener>().onClick = OnModelClick;

        modelParent = UICreate.createGameObject(content, 0, 0, 0);
        modelParent.name = "modelParent";
        tipLabel = UICreate.createColorLabel(content, LanUtil.getValue("108408"), 415, -495, 100, 30, 20);
        tipLabel.name = "tipLabel";
        tipLabel.effectStyle = UILabel.Effect.Outline;
        tipLabel.fontSize = 22;
        tipLabel.depth =1;
        activityBtn = UICreate.createButton(content, LanUtil.getValue("108409"), 510, -450, 125, 60, 24);
        activityBtn.name = "activityBtn";
        activityBtn.setDepth(2);
        // One handler serves three actions; it dispatches on the button's GameObject name, which
        // SetData and ChangeBtnState switch between "activityBtn", "putOn" and "putOut".
        activityBtn.onClick = OnActivityClick;
        activityBtn.gameObject.SetActive(false);

        cantActivity = UICreate.createLabel(content, LanUtil.getValue("108441"), 445, -450, 100, 30, 20);
        cantActivity.name = "cantActivity";
        cantActivity.depth = 1;
        cantActivity.fontSize = 22;
        cantActivity.color = Color.red;
        cantActivity.gameObject.SetActive(false);

        proObj = UICreate.createGameObject(content, 0, 0, 0);
        proObj.name = "proObj";
        talismanName = UICreate.createUIAtlasSimpleBg(proObj, "", 850, -70, 1, 1, 0);
        talismanName.MakePixelPerfect();
        talismanName.depth = 1;
        fightSprite = UICreate.createUIAtlasSimpleBg(proObj, UrlManager.ModuleAtlasPath("talisman", "fight", "uiatlas"), 790, -110, 70, 30);
        fightSprite.depth = 1;
        fightLb = UICreate.createLabel(proObj, "", 830, -113, 100, 30, 20);
        fightLb.fontSize = 28;
        fightLb.spacingX = 2;
        fightLb.applyGradient = true;
        fightLb.gradientTop  = new Color32(240, 232, 085, 255);
        fightLb.gradientBottom= new Color32(218, 141, 030, 255);
        fightLb.name = "fightLb";
        fightLb.depth = 1;
        titleBg = UICreate.createUISprite(proObj, "titleBg2", 0, 0);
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
        for (int i = 0; i < 4; i++)
        {
            UISprite up = UICreate.createUISprite(proObj, "up_arrow", 0, 0);
            // Rows step 22 units down, so the four arrows sit at y = -182, -204, -226 and -248
            // beside the stat lines.
            up.transform.localPosition = new Vector3(890, -182 + (-22) * i, 0);
            up.SetDimensions(20, 22);
            up.depth = 3;
            up.name = "arrow_" + (i + 1);
            up.gameObject.SetActive(false);
            arrowList.Add(up);
        }

        nextProLb = UICreate.createLabel(proObj, "", 0, 0, 100, 30, 20);
        nextProLb.name = "nextProLb";
        nextProLb.spacingY = 2;
        nextProLb.pivot = UIWidget.Pivot.TopLeft;
        nextProLb.transform.localPosition = new Vector3(900, -175);
        nextProLb.depth = 1;
        titleBg = UICreate.createUISprite(proObj, "titleBg2", 0, 0);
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
        skillBg = UICreate.createUIAtlasSimpleBg(proObj, UrlManager.ModuleAtlasPath("skill", "itemBg", "uiatlas"), 735, -345, 85, 85);
        skillBg.setDepth(1);
        skillIcon = UICreate.createUIAtlasSimpleBg(proObj, "", 735, -345, 70, 70);
        skillIcon.setDepth(2);
        skillLvlLabel = UICreate.createLabel(proObj, "", 720, -370, 100, 30, 20);
        skillLvlLabel.name = "skillLvlLabel";
        skillLvlLabel.depth = 3;
        skillDes = UICreate.createLabel(proObj, "", 0, 0, 100, 30, 20);
        skillDes.pivot = UIWidget.Pivot.TopLeft;
        skillDes.transform.localPosition = new Vector3(780, -305);
        skillDes.name = "skillDes";
        skillDes.overflowMethod = UILabel.Overflow.ShrinkContent;
        skillDes.SetDimensions(185, 90);
        skillDes.depth = 1;

        // Groups the activation requirement section; SetData shows it only for talismans that are
        // not activated.
        unActivityObj = UICreate.createGameObject(content, 0, 0, 0);
        unActivityObj.name = "unActivityObj";
        unActivityObj.gameObject.SetActive(false);
        titleBg = UICreate.createUISprite(unActivityObj, "titleBg2", 0, 0);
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
        // The collider makes the material name clickable; SetData stores the required item id in
        // this label's name, and OnMaterialClick reads it back from there.
        bc = materialLabel.gameObject.AddComponent<BoxCollider>();
        bc.center = Vector3.zero;
        bc.size = new Vector3(180, 40);
        materialLabel.gameObject.AddComponent<UIEventListener>().onClick = OnMaterialClick;

        promoteBtn = UICreate.createButton(proObj, LanUtil.getValue("108401"), 845, -450, 125, 60, 24);
        promoteBtn.name = "promoteBtn";
        promoteBtn.setDepth(2);
        promoteBtn.gameObject.SetActive(false);
        promoteBtn.onClick = OnPromoteClick;

        topLvlLabel = UICreate.createLabel(proObj, LanUtil.getValue("108415"), 800, -450, 100, 30, 20);
        topLvlLabel.name = "topLvlLabel";
        topLvlLabel.depth = 1;
        topLvlLabel.fontSize = 22;
        topLvlLabel.color = Color.red;
        topLvlLabel.gameObject.SetActive(false);

        promotePanel = UICreate.create<TalismanPromotePanel>(content, 1275, 0, -100);
        // The panel is given proObj; OnPromoteClick hides proObj when it opens the panel.
        promotePanel.proObj = proObj;
        promotePanel.isUpgrade = false;
    }

    /// <summary>
    /// Redraws the whole right side and the model for one talisman. A null argument is stored and
    /// the method returns, leaving the widgets as they were.
    /// </summary>
    public void SetData(TalismanVo obj)
    {
        data = obj;
        if (data == null) return;
        currProLb.text = "";
        nextProLb.text = "";
        data.skillId = JsonUtil.getInt(TalismanData.getConfig(), data.id + ".skillId");
        // Model id and placement are looked up per rank grade, so a talisman can change model when
        // its rank grade changes.
        data.srcId = JsonUtil.getString(TalismanData.getConfig(), data.id + ".srcId." + data.rankGrade);
        modelScale = JsonUtil.getFloat(TalismanData.getConfig(), data.id + ".scale");
        List<object> pos = JsonUtil.getMiniObject(TalismanData.getConfig(), data.id + ".location." + data.rankGrade) as List<object>;
        // The location entry is a three-element list read as x, y, z.
        modelPos = new Vector3(JsonUtil.getInt(pos, "0"), JsonUtil.getInt(pos, "1"), JsonUtil.getInt(pos, "2"));
        // UpdateData leaves rankGrade untouched, so after a quality upgrade srcId matches
        // lastModel and the model is not reloaded.
        if (lastModel != data.srcId)
        {
            lastModel = data.srcId;
            // srcId is passed as the custom parameter; LoadModel compares it with the current
            // srcId to drop loads that finish after the selection changed.
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(data.srcId, "roles"), LoadModel, data.srcId, null, null, 2);
        }
        activityBtn.gameObject.SetActive(true);
        qualityConfig = JsonUtil.getMiniObject(TalismanData.getConfig(), data.id + ".qualityInfo") as Dictionary<string, object>;
        Dictionary<string, object> proConfig = JsonUtil.getMiniObject(qualityConfig, "pro") as Dictionary<string, object>;
        // Arrows are hidden first so none left over from a previous talisman stay visible.
        for (int i = 0; i < arrowList.Count;i++ )
        {
            arrowList[i].gameObject.SetActive(false);
        }
        // For example, a first stat array with 6 entries gives maxLevel 5.
        maxLevel = (JsonUtil.getMiniObject(proConfig, proConfig.Keys.ToArray()[0]) as List<object>).Count - 1;
        for (int i = 0; i < proConfig.Count; i++)
        {
            // Each stat key maps to an array indexed by quality level; this reads the value at the
            // current level and appends one stat line.
            int proValue = JsonUtil.getInt(proConfig, proConfig.Keys.ToArray()[i] + "." + data.qualityLvl);
            currProLb.text += HtmlUtil.Color((IntensifyUtil.switchProStringToName(proConfig.Keys.ToArray()[i].ToString()) + "：").ToString(), "00ff00") + LanUtil.StringProfile("+", proValue.ToString()) + "\n";
            if (data.activityState == 1)
            {
                if (data.qualityLvl < maxLevel)
                {
                    // For an activated talisman below max level, the next column shows the gain:
                    // current 120 and next 150 give "+30", and the matching arrow is turned on.
                    int nextProValue = JsonUtil.getInt(proConfig, proConfig.Keys.ToArray()[i] + "." + (data.qualityLvl+1));
                    arrowList[i].gameObject.SetActive(true);
                    nextProLb.text += HtmlUtil.Color(LanUtil.StringProfile("+", (nextProValue - proValue).ToString()) + "\n", "00ff00");
                }
            }
        }
        int skillValue = 0;
        int rateValue = 0;
        // Skill level 0 and level 1 both read detail entry 0; otherwise entry skillLvl-1 is used,
        // e.g. level 3 reads "detail.2". Mathf.Abs shows negative config values as positive.
        if (data.skillLvl == 0)
        {
            skillLvlLabel.text = "";
            skillValue = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(), data.skillId + ".detail." + data.skillLvl + ".effect.0.percent"));
            rateValue = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(), data.skillId + ".detail." + data.skillLvl + ".effect.0.value"));
        }
        else
        {
            skillLvlLabel.text = "Lv" + data.skillLvl;
            skillValue = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(), data.skillId + ".detail." + (data.skillLvl-1) + ".effect.0.percent"));
            rateValue = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(), data.skillId + ".detail." + (data.skillLvl-1) + ".effect.0.value"));
        }
        string desStr = JsonUtil.getString(TalismanData.SkillConfig(), data.skillId + ".reMark");
        // The reMark string is used as a format with {0} as the green percent and {1} as the green
        // value.
        skillDes.text = string.Format(desStr,  "[00FF00]" + skillValue + "%[-]","[00FF00]" + rateValue + "[-]");
        skillIcon.Url = UrlManager.ModuleAtlasPath("skill", data.skillId.ToString(), "uiatlas");
        talismanName.Url = UrlManager.ModuleAtlasPath("talisman", "name_" + data.id, "uiatlas");
        fightLb.text = "[b]" + TalismanData.GetForceWithTalisman(data) + "[-]";
        if (data.activityState == 1)
        {
            unActivityObj.SetActive(false);
            promoteBtn.gameObject.SetActive(true);
            // The equip toggle is named by whether the player's current talisman is this one,
            // which OnActivityClick uses to pick put on or put off.
            if(PlayerData.getInstance().data.talismanId == data.id)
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
        }
        else
        {
            unActivityObj.SetActive(true);
            promoteBtn.gameObject.SetActive(false);
            activityBtn.name = "activityBtn";
            activityBtn.setText(LanUtil.getValue("108409"));
            currProLb.transform.localPosition = new Vector3(785, -175);
            // The required item is the first entry of the first activityNeed group; its id is also
            // kept in the label's name for the click handler.
            string itemId = JsonUtil.getString(TalismanData.getConfig(), data.id + ".activityNeed.0.0");
            materialLabel.text = "[u]" + ToolUtil.getItemNameWithColor(MoreUtil.getVoById(itemId)) + "[-]";
            materialLabel.name = itemId;
        }
        // These lines run after both branches and override them: with rankLvl 9 an activated
        // talisman still gets the activity and promote buttons hidden, a grayed skill icon and the
        // cantActivity label.
        activityBtn.gameObject.SetActive(data.rankLvl >= 10);
        skillIcon.setGray(data.rankLvl < 10);
        cantActivity.gameObject.SetActive(data.rankLvl < 10);
        promoteBtn.gameObject.SetActive(data.rankLvl >= 10 && data.qualityLvl < maxLevel);
        // At max quality the top level label takes the promote button's place, and the stats move
        // right because there is no next-level column.
        if (data.qualityLvl >= maxLevel)
        {
            topLvlLabel.gameObject.SetActive(true);
            currProLb.transform.localPosition = new Vector3(785, -175);
        }
        else
        {
            topLvlLabel.gameObject.SetActive(false);
        }
        if (promotePanel != null)
        {
            promotePanel.setData(data, dragList);
        }
    }

    //设置列表数据
    public void SetListData(List<object> list)
    {
        dragList.setListData(list);
        // 是否显示滚动条
        if (dragList.uiDPanel) dragList.uiDPanel.enabled = list.Count > 5;
    }

    /// <summary>
    /// obj is a Hashtable with the shown talisman's id and its new quality and skill fields;
    /// entries must be boxed ints for the casts to succeed. An id for another talisman is ignored.
    /// </summary>
    public void UpdateData(object obj)
    {
        Hashtable data1 = obj as Hashtable;
        if (data.id == (int)data1["id"])
        {
            data.qualityLvl = (int)data1["qualityLvl"];
            data.qualityGrade = (int)data1["qualityGrade"];
            data.qualityStar= (int)data1["qualityStar"];
            data.qualityValue = (int)data1["qualityValue"];
            data.skillId = (int)data1["skillId"];
            data.skillLvl = (int)data1["skillLvl"];
            // The fields are written into the same object held by data, the window is redrawn, and
            // the first list cell holding that id is refreshed.
            SetData(data);
            for (int i = 0; i < dragList.getTileList.cellList.Count; i++)
            {
                if((dragList.getTileList.cellList[i].data as TalismanVo).id == data.id)
                {
                    dragList.getTileList.cellList[i].setValue(data);
                    break;
                }
            }
        }
    }

    private void LoadModel(LoadParam param)
    {
        // Discards a load whose id no longer matches the shown talisman, so a slow load cannot
        // replace a newer model.
        if (param.customParam == null || param.customParam.ToString() != data.srcId) return;
        modelParent.transform.localScale = Vector3.one * modelScale;
        modelParent.transform.localPosition = modelPos;
        if (model != null)
        {
            // The old model is destroyed before the new one is created, keeping a single model
            // under modelParent.
            UnityEngine.Object.Destroy(model.gameObject);
            model = null;
        }
        model = UnityEngine.Object.Instantiate(param.assetbundle.Load(data.srcId, typeof(GameObject))) as GameObject;
        model.transform.parent = modelParent.transform;
        // AlwaysAnimate keeps the model animating even when its renderers are culled.
        model.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
        model.transform.localScale = Vector3.one;
        model.transform.localPosition = Vector3.zero;
        EffectUitl.resetShader(model.transform);

        // The effect entry for this rank grade holds the bone name at index 0 and the effect name
        // at index 1; the name gets a "GUI_" prefix and is passed as the custom parameter for the
        // next callback.
        string skillModel = "GUI_" + JsonUtil.getString(TalismanData.getConfig(), data.id + ".effect." + data.rankGrade + ".1");
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(skillModel, "effects/talismanEffect"), InitModelEffectComplete, skillModel, null, null, 2);
    }

    /// <summary>
    /// Replaces any previous effect and parents the new one under the bone looked up by name on the
    /// current model.
    /// </summary>
    private void InitModelEffectComplete(LoadParam param)
    {
        if (modelEffect != null)
        {
            UnityEngine.Object.Destroy(modelEffect.gameObject);
            modelEffect = null;
        }
        string boneName = JsonUtil.getString(TalismanData.getConfig(), data.id + ".effect." + data.rankGrade + ".0");
        modelEffect = UnityEngine.Object.Instantiate(param.assetbundle.Load(param.customParam.ToString(), typeof(GameObject))) as GameObject;
        modelEffect.transform.parent = model.transform.FindChild(boneName);
        // 初始化
        modelEffect.transform.localScale = Vector3.one;
        // Zeroed local transform puts the effect at the bone's origin with the bone's orientation.
        modelEffect.transform.localEulerAngles = Vector3.zero;
        modelEffect.transform.localPosition = Vector3.zero;
        EffectUitl.resetShader(modelEffect.transform);

        Res_model = param;
    }

    /// <summary>
    /// Names other than the three handled ones do nothing.
    /// </summary>
    private void OnActivityClick(GameObject go)
    {
        switch (go.name)
        {
            case "activityBtn":
                AppFacade.getInstance().SendNotification("sActivityTalismanSoul", data.id);
                break;
            case "putOn":
                // "sChangeTalisman" takes a Hashtable with the talisman id and isPut true to equip
                // or false to unequip.
                Hashtable ht = new Hashtable();
                ht["id"] = data.id;
                ht["isPut"] = true;
                AppFacade.getInstance().SendNotification("sChangeTalisman", ht);
                break;
            case "putOut":
                Hashtable ht1 = new Hashtable();
                ht1["id"] = data.id;
                ht1["isPut"] = false;
                AppFacade.getInstance().SendNotification("sChangeTalisman", ht1);
                break;
        }
    }

    /// <summary>
    /// Redraws with the activated talisman and refreshes the first list cell with the same id.
    /// </summary>
    public void ActivityTalisman(TalismanVo vo)
    {
        SetData(vo);
        for (int i = 0; i < dragList.getTileList.cellList.Count; i++)
        {
            if ((dragList.getTileList.cellList[i].data as TalismanVo).id == vo.id)
            {
                dragList.getTileList.cellList[i].setValue(vo);
                break;
            }
        }
    }

    /// <summary>
    /// Hands the live model to the view panel and hides it here; nothing happens before a model has
    /// loaded.
    /// </summary>
    private void OnModelClick(GameObject go)
    {
        if (model != null)
        {
            TalismanViewPanel.GetInstance().ShowPanel(data.id, model);
            model.gameObject.SetActive(false);
        }
    }

    private void OnMaterialClick(GameObject go)
    {
        AudioUtil.playClickBtnSound();
        // The clicked label's name holds the item id stored by SetData.
        ToolVO vo = MoreUtil.getVoById(go.name);
        ItemDetailUtil.openDetail(12, vo);
    }

    private void OnPromoteClick(GameObject go)
    {
        if (promotePanel != null)
        {
            // The stat section is hidden while the promote panel is open.
            proObj.gameObject.SetActive(false);
            promotePanel.ShowPanel(true);
        }
    }

    /// <summary>
    /// true means the talisman is now equipped, so the button becomes "putOut"; false makes it
    /// "putOn", the same naming SetData uses.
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
    /// Besides releasing widgets and loaded assets, this clears TalismanData.selectItem and sets
    /// lastRankStar and lastQualityStar to -1, so the next window starts from that reset state.
    /// </summary>
    public override void destroy()
    {
        base.destroy();
        if (bgSprite != null)
        {
            bgSprite.Unload();
            bgSprite = null;
        }
        if (dragList != null)
        {
            dragList.dispose();
            dragList = null;
        }
        if (talismanName != null)
        {
            talismanName.Clean();
            talismanName = null;
        }
        if (fightSprite != null)
        {
            fightSprite.Clean();
            fightSprite = null;
        }
        if (skillIcon != null)
        {
            skillIcon.Clean();
            skillIcon = null;
        }
        if (skillBg != null)
        {
            skillBg.Clean();
            skillBg = null;
        }
        if(promotePanel != null)
        {
            promotePanel.dispose();
            promotePanel = null;
        }
        if (TalismanData.selectItem)
        {
            TalismanData.selectItem.clean();
            TalismanData.selectItem = null;
        }
        TalismanData.lastRankStar = -1;
        TalismanData.lastQualityStar = -1;

        AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("talisman", "uiatlas"));
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("skill", "uiatlas"));
        // The role model path needs data.srcId, so it is released only when a talisman was shown.
        if (data != null)
        {
            LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.srcId, "roles"));
        }
        if (Res_model != null && Res_model.customParam != null)
        {
            LoadManager.getInstance().removeResource(UrlManager.ModelPath(Res_model.customParam.ToString(), "effects/talismanEffect"));
        }
    }
}
