/*
 * Window for browsing and equipping mount illusions. OnStart builds the UI, registers
 * MountIllusionMediator and sends "sGetMounIllusion". setData then receives a Proto51400406
 * snapshot: it fills the level and experience bar, splits the illusion list into six-item pages
 * for the DragList, and picks a mount to display. setMountModel loads the model, and its load
 * callback setEffect drops older models and attaches bone effects through a coroutine. The static
 * currShowId and currEquipId drive the equip button text. refreshMountIllusionData patches a
 * single entry and redraws.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using System.Collections.Generic;
using System;

public class MountIllusionWindow : Window {
    private UILabel lblMountName;
    private UILabel lblMountInfo;
    private UILabel lblMountLvl;
    private Button btnIllusion;
    private UIEffect mount;
    private DragList dragList;
    /// <summary>
    /// Latest snapshot. setLabel and the property button read it, so setData must run before either
    /// is used.
    /// </summary>
    private Proto.Proto51400406 data;
    private Dictionary<string, object> config;
    private ProgressBar bar;
    /// <summary>
    /// Resource URLs of the loaded mount models and effects, released by cleanMountEffect.
    /// </summary>
    private List<string> mountCleanList = new List<string>();
    /// <summary>
    /// Id of the mount being displayed. It is static, so its value outlives this window.
    /// </summary>
    public static int currShowId;
    /// <summary>
    /// Id of the equipped illusion; 0 is used after unequipping.
    /// </summary>
    public static int currEquipId = 0;
    private GameObject showPop;
    /// <summary>
    /// Matches the 451 width of the DragList clip area, so one page of scroll equals one page of
    /// illusions.
    /// </summary>
    private int pageWidth = 451;
    /// <summary>
    /// Number of six-item pages, set by setMountIllusionData.
    /// </summary>
    private int maxPage = 0;
    private int page = 0;
    /// <summary>
    /// When the snapshot has no first_id, a current id found in this list is displayed directly.
    /// </summary>
    private List<int> mountIllusionId = new List<int> { 600000001, 600000002, 600000013, 600000014 };
    /// <summary>
    /// Model objects created by setMountModel. cleanMount trims this list down to the newest one.
    /// </summary>
    private List<GameObject> mountList = new List<GameObject>();
    protected override void OnStart() {
        InitUI();
        AppFacade.getInstance().RegisterMediator(new MountIllusionMediator(this));
        AppFacade.getInstance().SendNotification("sGetMounIllusion");
    }
    private void InitUI() {
        setSize(974, 535);

        //button list
        GameObject gpBtnListForPetMount = new GameObject();
        ButtonList btnListForPetMount = gpBtnListForPetMount.AddComponent<ButtonList>();
        gpBtnListForPetMount.name = "ButtonListForPetMount";
        gpBtnListForPetMount.layer = content.layer;
        gpBtnListForPetMount.transform.parent = content.transform;
        btnListForPetMount.gameObject.transform.localPosition = new Vector3(-140, 30, 0);
        btnListForPetMount.setType(13, "MountIllusion");

        config = MountEvolutionConfig.getConfig();

        UISprite leftBack = UICreate.createUISprite(content, "defaultBaseboard1", 263, -222);
        leftBack.SetDimensions(462, 346);

        UISprite rightBack = UICreate.createUISprite(content, "defaultBaseboard2", 499, -280);
        rightBack.SetDimensions(952, 486);
        rightBack.depth = -1;

        UISprite leftBack1 = UICreate.createUISprite(content, "petBg", 282, -278);
        leftBack1.depth = 1;

        UISprite titleSpr = UICreate.createUISprite(content, "titleBg2", 263, -75);
        titleSpr.SetDimensions(370, 33);
        titleSpr.depth = 1;
        
        lblMountName = UICreate.createLabel(content, "", 0, 0);
        lblMountName.pivot = UIWidget.Pivot.Center;
        lblMountName.transform.localPosition = new Vector3(261, -76);
        lblMountName.effectStyle = UILabel.Effect.None;
        lblMountName.depth = 2;
        lblMountName.name = "lblMountName";

        lblMountInfo = UICreate.createLabel(content, "", 51, -439);      
        lblMountInfo.effectStyle = UILabel.Effect.None;
        lblMountInfo.name = "lblMountInfo";
        lblMountInfo.spacingY = 10;
        // The collider gives the info label a clickable area, and HreflLabel is attached to the
        // same object. setLabel can put [url] markup in this label's text.
        BoxCollider bc = lblMountInfo.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(105, 35);
        bc.center = new Vector3(123, -10);
        bc.gameObject.AddComponent<HreflLabel>();

        lblMountLvl = UICreate.createLabel(content, "", 25, -489);
        lblMountLvl.fontSize = 24;
        lblMountLvl.color = Color.black;
        lblMountLvl.name = "lblMountLvl";
        lblMountLvl.effectStyle = UILabel.Effect.None;
        lblMountLvl.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblMountLvl.SetDimensions(56, 24);

        UILabel lblProp = UICreate.createLabel(content, LanUtil.getValue(110757), 52, -510);
        lblProp.color = new Color32(247, 236, 119, 255);
        lblProp.name = "lblPropertyPlus";
        lblProp.effectStyle = UILabel.Effect.Outline;
        bc = lblProp.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(100, 30);
        bc.center = new Vector3(30, 0);
        // The collider's object is the label named "lblPropertyPlus", so clicks on it reach that
        // case in onBtnClick.
        UIEventListener.Get(bc.gameObject).onClick = onBtnClick;

        UILabel lblExpPlusTips = UICreate.createLabel(content, LanUtil.getValue(110758), 270, -510);
        lblExpPlusTips.effectStyle = UILabel.Effect.None;
        lblExpPlusTips.color = Color.black;
        lblExpPlusTips.name = "lblExpPlusTips";

        btnIllusion = UICreate.createButton(content, LanUtil.getValue(110751), 439, -432);
        btnIllusion.setSize(105, 58);
        btnIllusion.gameObject.name = "btnIllusion";
        btnIllusion.onClick = onBtnClick;

        Button btnMallLeft = UICreate.createButton(content, LanUtil.getValue(110759), 626, -490);
        btnMallLeft.setSize(105, 58);
        btnMallLeft.gameObject.name = "btnPageUp";
        btnMallLeft.onClick = onBtnClick;

        Button btnMallRight = UICreate.createButton(content, LanUtil.getValue(110760), 851, -490);
        btnMallRight.setSize(105, 58);
        btnMallRight.gameObject.name = "btnPageDown";
        btnMallRight.onClick = onBtnClick;

        //进度条
        bar = UICreate.createProgressBar(content);
        bar.name = "bar";
        bar.setLocation(93, -482);
        bar.setSize(390, 25);
        bar.setDepth(2);
        bar.styleName = "ProgressBarGreen";
        bar.setText("");

        dragList = new DragList(content, new Vector4(-3, 1, 451, 406), DragList.Vertical, "dragList");
        // Each cell is a MountIllusionListPage that receives one six-item page built by
        // setMountIllusionData.
        dragList.setCell<MountIllusionListPage>(398, 450, 1, 1);
        dragList.setLocation(737, -260, -1);
        dragList.isHorizontalPage = false;
        dragList.setBarVisible(false);
        dragList.depth = getParentDepth() + 1;
        dragList.isNeedToLoadNextData = true;
        // Scrolling snaps through pageAdjust, which works out the page from the scroll position.
        dragList.pageScrollCallBack = pageAdjust;
        
    }

    private void pageAdjust(int pageNow, bool isDiff = true) {
        DebugManager.Log("pageNow:" + pageNow);
        // The page is derived from the scroll offset. For example, x = -902 with 451-wide pages
        // gives page 2.
        page = -(int)dragList.myDragScrollList.transform.localPosition.x / pageWidth;
        page = Mathf.Clamp(page, 0, maxPage);
        pageTurn(page);
    }

    /// <summary>
    /// An alert is shown when the requested page is before the first or after the last one. The
    /// page is then clamped, and the panel springs to x = -page * 451, for example -902 for page 2.
    /// </summary>
    private void pageTurn(int page) {
        if (page < 0) OperateAlert.getInstance().show(LanUtil.getValue(110763));
        else if (page > maxPage-1) OperateAlert.getInstance().show(LanUtil.getValue(110764));
        this.page = Mathf.Clamp(page, 0, maxPage-1);
        SpringPanel.Begin(dragList.uiPanel.gameObject, new Vector3(-this.page * pageWidth, 0, -1), 15f);
    }

    private void onBtnClick(GameObject go) {
        switch (go.name) {
            case "btnIllusion":
                // Pressing the button while the shown mount is the equipped one unequips it.
                // Otherwise the shown mount is requested for equipping, and setButton later
                // updates the text.
                if (currEquipId == currShowId) {
                    AppFacade.getInstance().SendNotification("sRelieveMountIllusion");
                    currEquipId = 0;
                    btnIllusion.setText(LanUtil.getValue(110751));
                    return;
                }
                AppFacade.getInstance().SendNotification("sSelectMountIllusion", currShowId);

                break;
            case "btnPageUp":
                // The field moves first and then pageTurn clamps it. Paging up from page 0 shows
                // the alert and stays on page 0.
                int page = --this.page;
                pageTurn(page);

                break;
            case "btnPageDown":
                page = ++this.page;
                pageTurn(page);
                break;
            case "lblPropertyPlus":

                // Opens the property popup at the level stored in the last snapshot.
                MountIllusionProperty.getInstance().showWindow(data.curr_lvl);
                break;
        }
    }

    public override void destroy() {
        // The mediator is removed by name; this is the one registered in OnStart.
        AppFacade.getInstance().RemoveMediator("MountIllusionMediator");
        cleanMountEffect();
        // Also closes the new-illusion popup if one has been created.
        if (MountIllusionNewGet.instance != null)MountIllusionNewGet.getInstance().destroy();
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("mountIllusion", "uiatlas"));
        LoadManager.UnloadUnusedAssets();
        base.destroy();
    }


    private void cleanMountEffect() {
        for (int i = 0; i < mountCleanList.Count; i++) {
            LoadManager.getInstance().removeResource(mountCleanList[i]);
        }
        mountCleanList.Clear();
    }

    internal void setData(Proto.Proto51400406 data) {
        this.data = data;
        // Level text and experience bar are filled the same way in refreshMountIllusionData.
        lblMountLvl.text = "LV:" + data.curr_lvl;
        currEquipId = data.id;

        List<object> illusionLvl = JsonUtil.getMiniObject(config, "illusionLevel") as List<object>;

        // The experience needed is read from "illusionLevel" at the current level. With 500 there
        // and curr_exp 120, the bar text is "120/500".
        long exp = Convert.ToInt64(illusionLvl[data.curr_lvl]);
        bar.setMax(exp);
        bar.setValue(data.curr_exp);
        bar.setText(data.curr_exp + "/" + exp);

        

        setMountIllusionData();
        
        // Display choice, in order: first_id if it is nonzero, then data.id if it is in
        // mountIllusionId, then the first unlocked entry, then the first entry of the list.
        int id = data.first_id;

        if (id == 0 && mountIllusionId.Contains(data.id)) {
            id = currEquipId = data.id;
        } else if (id == 0) {
            for (int i = 0; i < data.illusion_list.Count; i++) {
                if (data.illusion_list[i].unlock) {
                    id = data.illusion_list[i].id;
                    break;
                }
            }
        }

        if (id == 0) id = data.illusion_list[0].id;

        setMountModel(id);
        // A nonzero first_id also opens the MountIllusionNewGet popup for that id.
        if (data.first_id != 0) MountIllusionNewGet.getInstance().showWindow(data.first_id);
    }

    private void setMountIllusionData() {
        List<object> list = new List<object>();
        List<Proto.ProtoAIllusion> dataList = new List<Proto.ProtoAIllusion>();
        // Groups the entries into pages of six. With 14 entries this gives pages of 6, 6 and 2, so
        // maxPage becomes 3.
        for (int i=0; i< data.illusion_list.Count;i++) {  
            dataList.Add(data.illusion_list[i]);
            if((i+1) % 6 == 0){
                list.Add(dataList);
                dataList = new List<Proto.ProtoAIllusion>();
            }
        }
        if (dataList.Count > 0) list.Add(dataList);
        dragList.setListData(list);
        maxPage = list.Count;
    }

    public void  setMountModel(int id) {
        // Does nothing when the mount object already carries this id as its name, which avoids
        // reloading the same model.
        if (mount != null && mount.name == id.ToString()) return;
        setLabel(id);
        string effectUrl = UrlManager.ModelPath(id.ToString(), "mounts");
        currShowId = id;
        // setEffect runs as the load callback for this effect and attaches the bone effects after
        // loading.
        mount = UICreate.createEffect(content, effectUrl, 0, 0, 0,  setEffect);
        mountList.Add(mount.gameObject);
        mountCleanList.Add(effectUrl);
        // Position, rotation and scale are read from config keys prefixed with the id, for example
        // "<id>.posX".
        float scale = JsonUtil.getFloat(config, id + ".scale");
        mount.transform.localPosition = new Vector3(JsonUtil.getInt(config, id + ".posX"),
                                                    JsonUtil.getInt(config, id + ".posY"),
                                                        JsonUtil.getInt(config, id + ".posZ"));
        mount.transform.eulerAngles = new Vector3(JsonUtil.getInt(config, id + ".angleX"),
                                                       JsonUtil.getInt(config, id + ".angleY"),
                                                        JsonUtil.getInt(config, id + ".angleZ"));
        mount.transform.localScale = new Vector3(scale, scale, scale);
    }

    private void setLabel(int id) {
        lblMountName.text = JsonUtil.getString(config, id + ".name");

        // The button shows the unequip text only for the equipped id.
        if (currEquipId == id) btnIllusion.setText(LanUtil.getValue(110765));
        else btnIllusion.setText(LanUtil.getValue(110751));
        Proto.ProtoAIllusion msg = null;
        for (int i = 0; i < data.illusion_list.Count; i++) {
            if (data.illusion_list[i].id == id) {
                msg = data.illusion_list[i];
                break;
            }
        }
        // Ids missing from the snapshot leave the info label unchanged.
        if (msg == null) {
            DebugManager.Log("id is not matched");
            return;
        }
        string lastTime = "";
        // Time text: locked entries get one message, and type 1 entries with no seconds get
        // another. Type 1 entries with seconds left get a day, hour and minute countdown.
        if (!msg.unlock) {
            lastTime = LanUtil.getValue(110766);
        }else if (msg.last_sec == 0 && msg.type == 1 && msg.unlock) {
            lastTime = LanUtil.getValue(110767);
        } else if (msg.last_sec != 0 && msg.type == 1 && msg.unlock) {
            // Example: last_sec 93784 gives 1 day, 2 hours and 3 minutes, and the 4 leftover
            // seconds are dropped.
            int day = msg.last_sec / (24 * 3600);
            int hour = msg.last_sec / 3600 % 24;
            int minute = msg.last_sec / 60 % 60;
            lastTime = String.Format(LanUtil.getValue(110752), day, hour, minute);
        }

        string info = LanUtil.getValue(110755) + "[-]";
        switch (msg.unlock_type) {
            case (int)Constant.MountIllusionType.Gift:
                info += LanUtil.getValue(110756);
                break;
            case (int)Constant.MountIllusionType.Acquire:
                info += LanUtil.getValue(110769)  ;
                break;
            case (int)Constant.MountIllusionType.LimitBuy:
                // LimitBuy wraps its hint in [u][url=...] markup, which makes the text a link.
                info = info + "[u][url=activity_100000044]" + LanUtil.getValue(110770) + "[/url][/u]";
                break;
            default:
                break;
        }
        // Unlocked type 0 entries, and any entry with seconds left, show the 110761 text instead
        // of the unlock hint.
        string addPorp = (msg.unlock && msg.type == 0) || msg.last_sec != 0 ? LanUtil.getValue(110755) + "[-]" + LanUtil.getValue(110761) : info;
        // The [000000] colour tag makes the text black, and the time line comes before the
        // property line.
        lblMountInfo.text = "[000000]" + lastTime + "\n" + addPorp;
    }

    

    private void setEffect() {
        cleanMountEffect();
        // The old model objects are removed only once the new model has finished loading.
        cleanMount();
        List<object> effectList = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), currShowId + ".mountPoint") as List<object>;
        StartCoroutine(loadEffect(effectList));
    }

    private void cleanMount()
    {
        // Keeps only the newest model, which setMountModel added to the end of the list.
        while (mountList.Count > 1) {
            GameObject.Destroy(mountList[0]);
            mountList.RemoveAt(0);
        }
    }

    IEnumerator loadEffect(List<object> effectList) {
        for (int i = 0; i < effectList.Count; i++) {
            // Effects are attached one per frame. Each config entry is a bone name under
            // root_renwu plus a suffix for the "GUI_ZQ_" effect path.
            yield return new WaitForEndOfFrame();
            List<object> effect = effectList[i] as List<object>;
            string name = effect[0].ToString();
            string url = UrlManager.ModelPath("GUI_ZQ_" + effect[1], "mounts/effects");
            // Stops when the mount has been replaced or its content is gone, or when a bone is
            // missing; any later effects are skipped.
            if (mount == null || mount.content == null ) {
                yield break;
            }
            Transform target = mount.content.transform.Find("root_renwu/" + name);
            if (target == null) {
                yield break;
            }
            UIEffect ef = UICreate.createEffect(target.gameObject, url);
            // Effect URLs are added to mountCleanList so that the next cleanMountEffect or destroy
            // releases them.
            mountCleanList.Add(url);
            ef.transform.localEulerAngles = Vector3.zero;
        }
    }

    internal void setButton(int p) {
        currEquipId = p;
        // The text is switched to the equipped wording only when the newly equipped id is the one
        // on display.
        if (currEquipId == currShowId) btnIllusion.setText(LanUtil.getValue(110765));
    }

    internal void refreshMountIllusionData(Proto.Proto80400604 msg) {        
        // Copies the time, type and unlock state from the message into the matching snapshot entry
        // in place. The snapshot keeps its other fields.
        for (int i = 0; i < data.illusion_list.Count; i++) {
            if (data.illusion_list[i].id == msg.id) {
                Proto.ProtoAIllusion info = data.illusion_list[i];
                info.last_sec = msg.last_sec;
                info.type = msg.type;
                info.unlock = msg.unlock;
                break;
            }
        }

        lblMountLvl.text = "LV:" + msg.curr_lvl;

        List<object> illusionLvl = JsonUtil.getMiniObject(config, "illusionLevel") as List<object>;

        long exp = Convert.ToInt64(illusionLvl[msg.curr_lvl]);
        bar.setMax(exp);
        bar.setValue(msg.curr_exp);
        bar.setText(msg.curr_exp + "/" + exp);
        // Redraws the shown mount's labels and rebuilds the pages from the patched entries.
        setLabel(currShowId);
        setMountIllusionData();
    }
}
