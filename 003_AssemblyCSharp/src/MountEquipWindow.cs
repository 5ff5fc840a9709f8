/*
 * Mount equipment window. OnStart builds eight equipment slots and side panels, asks for panel
 * info and registers MountEquipMediator, which then calls setdata with the attribute message and
 * refreshMountEquip when the slots change. setdata fills the attribute text and, the first time
 * only, loads the mount model asynchronously. loadMountComplete places, rotates and scales the
 * model from MountEvolutionConfig by shape id, then attaches effects either at once or through
 * further loads that end in loadMountEffect. Empty slots show a part icon that opens an activity.
 * destroy removes the mediator, unloads the model and cleans the atlas backgrounds.
 */
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class MountEquipWindow : Window
{
    /// <summary>
    /// Eight slot images; entry i matches key i in MountEquipUtil.mountEquipDic and entry i of
    /// partList.
    /// </summary>
    private List<EquipImage> viewImagList = new List<EquipImage>();
    /// <summary>
    /// Every atlas background the window creates; destroy calls Clean on each one.
    /// </summary>
    private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
    /// <summary>
    /// Part icons for each slot, active only while the matching slot is empty.
    /// </summary>
    private List<UIAtlasSimpleBg> partList = new List<UIAtlasSimpleBg>();
    /// <summary>
    /// Effect objects attached to the mount model; loadAllMountEffect destroys these before it
    /// loads new ones.
    /// </summary>
    private List<GameObject> effect_list = new List<GameObject>();

    /// <summary>
    /// Shape id from the panel message, kept so destroy unloads the same model path.
    /// </summary>
    private string mountId;
    /// <summary>
    /// Stays null until loadMountComplete runs; setdata and the compound button both check it.
    /// </summary>
    private GameObject mountGo;
    private UILabel lblTitle;
    private UILabel lblProperty;
    private CustomInlayButton btnSuitPro;
    public static MountEquipWindow instance;
    private Button btnCompound;
    private int currentMountShape; // 当前穿戴装备坐骑造型

    protected override void OnStart()
    {
        // The static instance lets other code reach the open window; destroy sets it back to null.
        instance = this;
        this.initUI();
        // The request goes out before the mediator exists, so its reply reaches setdata only if it
        // is delivered after RegisterMediator has run.
        AppFacade.getInstance().SendNotification("sMountEquipPanelInfo");
        AppFacade.getInstance().RegisterMediator(new MountEquipMediator(this));
        this.setSize(974, 535);

        GameObject buttonListForPetMount = new GameObject();
        ButtonList buttonList = buttonListForPetMount.AddComponent<ButtonList>();
        buttonListForPetMount.name = "ButtonListForPetMount";
        buttonListForPetMount.layer = content.layer;
        buttonListForPetMount.transform.parent = content.transform;
        buttonList.gameObject.transform.localPosition = new Vector3(-140, 30, 0);
        buttonList.setType(13, "MountEquip");
    }

    private void initUI()
    {
        btnCompound = UICreate.createButton(content, LanUtil.getValue(110902), 830, -493, 125, 60, 24);
        btnCompound.setSize(125, 60);
        btnCompound.name = "btnCompound";
        btnCompound.onClick = onbtnClick;
        UISprite bg1 = UICreate.createUISprite(content, "defaultBaseboard1", 342, -284, null, null, 0);
        bg1.SetDimensions(624, 475);
        UISprite bg2 = UICreate.createUISprite(content, "defaultBaseboard2", 813, -249, null, null, 0);
        bg2.SetDimensions(307, 406);
        UISprite bg3 = UICreate.createUISprite(content, "defaultBaseboard6", 813, -265, null, null, 0);
        bg3.SetDimensions(286, 356);
        bg3.depth = 1;
        UISprite titleBg = UICreate.createUISprite(content, "titleBg2", 810, -67, null, null, 0);
        titleBg.SetDimensions(250, 33);
        titleBg.depth = 1;
        lblTitle = UICreate.createLabel(content, LanUtil.getValue(110903), 0, 0, 100, 30, 20);
        lblTitle.effectStyle = UILabel.Effect.None;
        lblTitle.depth = 2;
        lblTitle.name = "lblTitle";
        lblTitle.pivot = UIWidget.Pivot.Center;
        lblTitle.transform.localPosition = new Vector3(818, -69);
        UILabel lblRule = UICreate.createLabel(content, LanUtil.getValue(107512), 152, -488, 100, 30, 20);
        lblRule.name = "lblRule";
        BoxCollider ruleCollider = lblRule.gameObject.AddComponent<BoxCollider>();
        // Adds a 10-unit margin on both axes and moves the centre right by half the label width,
        // e.g. a 120-wide label gets a 130-wide box centred at x 60.
        ruleCollider.size = new Vector3(lblRule.width + 10, lblRule.height + 10);
        ruleCollider.center = new Vector3(lblRule.width / 2, 0);
        UIEventListener.Get(ruleCollider.gameObject).onClick = delegate(GameObject go)
        {
            // The tip body numbers two localized rules as "1." and "2." on separate lines.
            TipsPanel.getInstance().ShowWindow("1." + LanUtil.getValue(110905) + "。\n2." + LanUtil.getValue(110930), LanUtil.getValue(110554));
        };
        lblProperty = UICreate.createLabel(content, "", 686, -303, 100, 30, 20);
        lblProperty.effectStyle = UILabel.Effect.None;
        lblProperty.depth = 2;
        lblProperty.name = "lblProperty";
        lblProperty.spacingY = 30;
        UISprite playerBg = UICreate.createUISprite(content, "playerBg", 346, -270, null, null, 0);
        playerBg.SetDimensions(376, 426);
        playerBg.depth = 1;
        btnSuitPro = UICreate.createCustomInlayButton(
                        content, "btnSuitPro",
                        "batchAdd", "click_Mask", "",
                        346, -483, onbtnClick,
                        "mall"
                     );
        btnSuitPro.setText(LanUtil.getValue(110922), true);
        btnSuitPro.setSize(100, 40);
        btnSuitPro.setTextlabelPosition(Vector3.zero);
        btnSuitPro.setTextlabelColor(Color.white);
        btnSuitPro.setDepth(3);
        for (int i = 0; i < 6; i++)
        {
            UISprite fenduan2 = UICreate.createUISprite(content, "cutoffRule2", 814, -137 - 50 * i, null, null, 0);
            fenduan2.SetDimensions(270, 3);
            fenduan2.depth = 2;
        }
        for (int i = 0; i < 8; i++)
        {
            GameObject childItem = new GameObject();
            childItem.name = "equipImage" + i;
            childItem.layer = content.layer;
            childItem.transform.parent = content.transform;
            EquipImage view = childItem.AddComponent<EquipImage>();
            view.cellType = 32;
            view.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            view.setPackImageDepth(2);
            view.showItemCount = false;
            view.ShowSingleGrid = false;
            view.showBind = false;

            UIAtlasSimpleBg childItemBg0 = UICreate.createUIAtlasSimpleBg(view.gameObject, UrlManager.ModuleAtlasPath("otherToolIcon", "single_grid", "uiatlas"), 0, 0, 1, 1, 0);
            childItemBg0.depth = 1;
            cleanList.Add(childItemBg0);

            // Part icons use the atlas names "1" to "8", one per slot, drawn over the grid
            // background at depth 2.
            UIAtlasSimpleBg mountEquipPart = UICreate.createUIAtlasSimpleBg(view.gameObject, UrlManager.ModuleAtlasPath("mountEquip", (i + 1).ToString(), "uiatlas"), 0, 0, 1, 1, 0);
            mountEquipPart.depth = 2;
            partList.Add(mountEquipPart);
            cleanList.Add(mountEquipPart);
            // The collider sits on the part icon, so a slot responds with gotoActivity only while
            // it is empty and its icon is active.
            BoxCollider equipPartCollider = mountEquipPart.gameObject.AddComponent<BoxCollider>();
			equipPartCollider.size = new Vector3(70, 70);
            equipPartCollider.center = new Vector3(0, 0);
            UIEventListener.Get(equipPartCollider.gameObject).onClick = gotoActivity;

            // Slots form two columns of four: i / 4 picks x 92 or 593, and i % 4 steps y down by
            // 122 from -101, so slot 5 lands at (593, -223).
            view.setLocation(92 + (i / 4) * 501, -101 - (i % 4) * 122, 0);
            viewImagList.Add(view);

            // Slots already held in MountEquipUtil show straight away, before any server update
            // arrives.
            if (MountEquipUtil.mountEquipDic.ContainsKey(i))
            {
                this.viewImagList[i].Value = MountEquipUtil.mountEquipDic[i];
                this.partList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 跳转到装备合成助手
    /// </summary>
    /// <param name="go"></param>
    private void gotoActivity(GameObject go)
    {
        ActivityWindow.activityId = 100000043;
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("activity", 0, 0, null));
        destroy();
    }

    private void onbtnClick(GameObject go)
    {
        switch (go.name)
        {
            case "btnCompound":
                // Compounding opens only once the mount model has loaded.
                if (mountGo != null)
                    AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MECompound", 0, 0, null));
                break;
            case "btnSuitPro":
                // getInstance is called only for its effect; the result is not kept.
                MESuitPropPanel.getInstance();
                break;
            default:
                break;
        }
    }

    public override void destroy()
    {
        // Removed by name so notifications stop reaching this window once it is gone.
        AppFacade.getInstance().RemoveMediator("MountEquipMediator");
        // Uses the mountId stored by setdata; it is still null if no panel info has arrived.
        LoadManager.getInstance().removeResource(UrlManager.ModelPath(mountId, "mounts"));
        instance = null;
        for (int i = 0; i < cleanList.Count; i++)
            cleanList[i].Clean();
        cleanList.Clear();
        base.destroy();
    }

    /// <summary>
    /// 显示装备
    /// </summary>
    public void refreshMountEquip()
    {
        // Each slot shows its dictionary entry or nothing, and its part icon is active exactly
        // when the slot is empty.
        for (int i = 0; i < this.viewImagList.Count; i++)
        {
            bool showAtlas = MountEquipUtil.mountEquipDic.ContainsKey(i);
            this.viewImagList[i].Value = showAtlas ? MountEquipUtil.mountEquipDic[i] : null;
            this.partList[i].gameObject.SetActive(!showAtlas);
        }
    }

    internal void setdata(Proto51400414 data)
    {
        // attr must hold at least seven values, each on its own line after a localized caption;
        // the caption keys do not follow attr order, e.g. attr[3] gets 104907 and attr[5] gets
        // 104905.
        lblProperty.text = LanUtil.StringProfile(new string[]{
                            LanUtil.getValue(104902), data.attr[0].ToString(), "\n",
                            LanUtil.getValue(104903), data.attr[1].ToString(), "\n",
                            LanUtil.getValue(104904), data.attr[2].ToString(), "\n",
                            LanUtil.getValue(104907), data.attr[3].ToString(), "\n",
                            LanUtil.getValue(104908), data.attr[4].ToString(), "\n",
                            LanUtil.getValue(104905), data.attr[5].ToString(), "\n",
                            LanUtil.getValue(104906), data.attr[6].ToString(), "\n"
        });
        // The model loads once per window; later panel messages update the text but keep the first
        // mount, even when mount_id changes.
        if (mountGo == null)
        {
            mountId = data.mount_id.ToString();
            // mountId travels as the custom parameter and comes back in loadMountComplete as both
            // the shape id and the asset name.
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(mountId, "mounts"), loadMountComplete, mountId);
        }
    }

    /// <summary>
    /// 创建坐骑
    /// </summary>
    private void loadMountComplete(LoadParam param)
    {
        // The window can be destroyed while the model loads; content is then null and the result
        // is dropped.
        if (content == null) return;
        // 坐骑模型
        GameObject mountLayer = UICreate.createGameObject(this.content, 2, -110, 0);
        this.currentMountShape = Convert.ToInt32(param.customParam);
        // The prefab inside the bundle is named by the shape id itself.
        this.mountGo = Instantiate(param.assetbundle.Load(param.customParam.ToString(), typeof(GameObject))) as GameObject;
        this.mountGo.name = "mount";
        this.mountGo.transform.parent = mountLayer.transform;
        // 装备坐骑
        if (this.currentMountShape == 600000001 || this.currentMountShape == 600000002)
        {
            // These two shape ids attach effects at once from their mountPoint entries; every
            // other shape goes through loadAllMountEffect.
            this.loadMountIllusionEffect();
            mountLayer.transform.localPosition = new Vector3(2, -58);
        }
        else
        {
            this.loadAllMountEffect(); // 化形坐骑和成长坐骑
            mountLayer.transform.localPosition = new Vector3(-38, -58);
        }
        // Config keys take the form "<shape>.<field>", e.g. shape 600000003 reads
        // "600000003.posX".
        Dictionary<string, object> dic = MountEvolutionConfig.getConfig();
        //位置
        mountGo.transform.localPosition = new Vector3(JsonUtil.getFloat(dic, this.currentMountShape + ".posX"),
                                                      JsonUtil.getFloat(dic, this.currentMountShape + ".posY"),
                                                      JsonUtil.getFloat(dic, this.currentMountShape + ".posZ"));
        //角度
        mountGo.transform.eulerAngles = new Vector3(JsonUtil.getFloat(dic, this.currentMountShape + ".angleX"),
                                                    JsonUtil.getFloat(dic, this.currentMountShape + ".angleY"),
                                                    JsonUtil.getFloat(dic, this.currentMountShape + ".angleZ"));
        //大小
        mountGo.transform.localScale = new Vector3(JsonUtil.getFloat(dic, this.currentMountShape + ".scaleX"),
                                                   JsonUtil.getFloat(dic, this.currentMountShape + ".scaleY"),
                                                   JsonUtil.getFloat(dic, this.currentMountShape + ".scaleZ"));

        // Action 0 is set only on models that have an Animator.
        if (mountGo.GetComponent<Animator>() != null)
            mountGo.GetComponent<Animator>().SetInteger("action", 0);

        //个性化设定位置
        if (this.currentMountShape == 600000001)
            mountGo.transform.localPosition = new Vector3(308, -358, -177);
        else if (this.currentMountShape == 600000002)
            mountGo.transform.localPosition = new Vector3(324, -368, -300);
    }

    /// <summary>
    /// 幻影坐骑挂载特效
    /// </summary>
    private void loadMountIllusionEffect()
    {
        // mountPoint is a list of pairs: entry 0 names the attach point, and entry 1 is the suffix
        // appended to "GUI_ZQ_" to form the effect name.
        List<object> effectPoints = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), this.currentMountShape + ".mountPoint") as List<object>;
        List<object> list;
        for (int i = 0; i < effectPoints.Count; i++)
        {
            list = effectPoints[i] as List<object>;
            string effectPoint = list[0].ToString();
            //瞄定坐骑挂载点
            string newPath = UrlManager.ModelPath("GUI_ZQ_" + list[1], "mounts/effects");
            // Attach points are looked up under the model's root_renwu child, except "rootLayer",
            // which here means the model root.
            Transform point = mountGo.transform.Find("root_renwu/" + effectPoint);
            if (effectPoint == "rootLayer") point = mountGo.transform;
            if (point == null)
            {
                DebugManager.LogError(list[1] + " effect point is not found");
                // A missing point ends the whole loop, so later entries get no effect either.
                return;
            }
            // These effects are created at once by UICreate.createEffect, not loaded through
            // LoadManager.
            UIEffect effect = UICreate.createEffect(point.gameObject, newPath);
            effect_list.Add(effect.gameObject);
            effect.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// 创建身上所有特效，先清空
    /// </summary>
    private void loadAllMountEffect()
    {
        if (this.effect_list.Count != 0)
        {
            for (int i = 0; i < this.effect_list.Count; i++)
            {
                // Unity's Destroy removes these objects at the end of the frame, not at once.
                Destroy(this.effect_list[i]);
            }
        }
        List<object> equipEffects = new List<object>();
        // The last digit of the shape id chooses the path: 600000012 gives 2 and reads mountPoint,
        // while 600000015 gives 5 and loads no effects.
        int evoType = this.currentMountShape % 10;
        if (evoType == 2 || evoType == 3)
        {
            equipEffects = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), this.currentMountShape + ".mountPoint") as List<object>;
            // Both branches hide the configured points and disable the configured animators; only
            // the effect list differs.
            this.HideMountPoint(false);
            this.HideAnimator(false);
        }
        else
        {
            equipEffects = null;
            this.HideMountPoint(false);
            this.HideAnimator(false);
        }

        if (equipEffects != null)
        {
            List<object> point;
            int length = equipEffects.Count;
            for (int i = 0; i < length; i++)
            {
                point = equipEffects[i] as List<object>;
                string equip = point[1].ToString();
                // Entries with an empty effect name are skipped.
                if (equip != "")
                {
                    string effectPoint = point[0].ToString();
                    //穿坐骑装备的特效挂点
                    string newPath = UrlManager.ModelPath(string.Format("GUI_ZQ_{0}", equip), "mounts/effects");
                    // The point and effect name travel as the load's custom parameter so
                    // loadMountEffect knows where to attach the result.
                    Dictionary<string, string> param = new Dictionary<string, string>();
                    param["effectName"] = string.Format("GUI_ZQ_{0}", equip);
                    param["effectPoint"] = effectPoint;
                    LoadManager.getInstance().LoadSceneUnity3d(newPath, loadMountEffect, param);
                }
            }
        }
    }

    /// <summary>
    /// 隐藏影响的挂载点上的特效或动画
    /// </summary>
    /// <param name="show"></param>
    private void HideAnimator(bool show)
    {
        // animator entries are pairs; HideAnima finds the child by the second string.
        if (JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), this.currentMountShape + ".animator") != null)
        {
            List<object> pointArray = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), this.currentMountShape + ".animator") as List<object>;
            for (int i = 0; i < pointArray.Count; i++)
            {
                List<object> point = pointArray[i] as List<object>;
                this.HideAnima((string)point[0], (string)point[1], show);
            }
        }
    }

    private void HideMountPoint(bool show)
    {
        // point entries are pairs like animator; HidePoint finds the child by the second string
        // and sets it active or inactive.
        if (JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), this.currentMountShape + ".point") != null)
        {
            List<object> pointArray = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), this.currentMountShape + ".point") as List<object>;
            for (int i = 0; i < pointArray.Count; i++)
            {
                List<object> point = pointArray[i] as List<object>;
                this.HidePoint((string)point[0], (string)point[1], show);
            }
        }
    }

    /// <summary>
    /// 隐藏单个坐骑挂载点
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="name"></param>
    /// <param name="show"></param>
    private void HidePoint(string pos, string name, bool show)
    {
        Transform point;
        if (pos == "")
        {
            point = this.mountGo.transform.FindChild(name);
        }
        else
        {
            point = this.mountGo.transform.FindChild(name);
        }
        // A child that is not found is ignored.
        if (point != null)
            point.gameObject.SetActive(show);
    }

    private void HideAnima(string point, string name, bool show)
    {
        Transform anima;
        if (point == "")
        {
            anima = this.mountGo.transform.FindChild(name);
        }
        else
        {
            anima = this.mountGo.transform.FindChild(name);
        }
        if (anima != null)
            anima.gameObject.GetComponent<Animator>().enabled = show;
    }

    public void loadMountEffect(LoadParam param)
    {
        // Effects can finish loading after the window closes; content is then null and the asset
        // is ignored.
        if (content == null) return;
        Dictionary<string, string> dic = param.customParam as Dictionary<string, string>;
        //到挂载点
        string effectPoint = dic["effectPoint"];
        string effectName = dic["effectName"];
        Transform point;
        // An empty point means the model root, "rootLayer" means the root_renwu child, and any
        // other name means a child under root_renwu.
        if (effectPoint == "")
        {
            point = this.mountGo.transform;
        }
        else if (effectPoint == "rootLayer")
        {
            point = this.mountGo.transform.Find("root_renwu/");
        }
        else
        {
            point = this.mountGo.transform.Find("root_renwu/" + effectPoint);
        }
        if (point == null)
        {
            Debug.Log("找到不坐骑特效挂点：" + effectPoint);
            return;
        }
        // The prefab inside the bundle has the effect's name, "GUI_ZQ_" plus the config suffix.
        GameObject bundleObj = Instantiate(param.assetbundle.Load(effectName, typeof(GameObject))) as GameObject;
        bundleObj.name = effectName;
        bundleObj.transform.parent = point;
        bundleObj.transform.localScale = Vector3.one;
        bundleObj.transform.localPosition = Vector3.zero;
        bundleObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
        // Tracked so loadAllMountEffect can destroy it on the next load.
        this.effect_list.Add(bundleObj);
        EffectUitl.resetShader(bundleObj.transform);
    }

    public void setModelVissible(bool v)
    {
        // Needs the model to be loaded; mountGo is null until loadMountComplete has run.
        this.mountGo.gameObject.SetActive(v);
    }
}
