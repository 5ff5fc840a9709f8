/*
 * Renders one row of an achievement list and handles its button. createChildren builds the row's
 * widgets and reads the achievement config. setData then finds the row's config entry by type and
 * ach_id, sets the button and finish image from award_status, and fills the name, target, award
 * and label texts. A button click sends a notification and loads an effect, and that load's
 * callback starts a second effect load handled by AchievementWindow. The static btnEffect is
 * shared by all rows, so only one such effect object is kept at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;
using AssemblyCSharp;

public class AchievementListItem : DragListCell {

    private UISprite bgImage;
    private UIAtlasSimpleBg finishImage;
    private UILabel nameText;
    private UISprite nameBg;
    private UILabel targetText;
    private UILabel awardText;
    private UILabel labelText;
    private Button getAwardBtn;
    /// <summary>
    /// Shared by every row; loadBtnEffectComplete destroys the previous instance before it creates
    /// a new one.
    /// </summary>
    public static GameObject btnEffect;

    /// <summary>
    /// Whole achievement config, read in createChildren and indexed by type in setData.
    /// </summary>
    private Dictionary<string,object> objData;
    private AchievementListItemVO data;
    private BoxCollider textCollider;
    /// <summary>
    /// Scratch values from the last setData call; detailData ends on the detail entry that setData
    /// chose.
    /// </summary>
    private Dictionary<string,object> typedata;
    private List<object> detailArr;
    private Dictionary<string,object> detailData;
    private Dictionary<string,object> targetData;
    private List<object> awardArr;
    private Dictionary<string,object> awardData;

    public AchievementListItem() {
    }

    protected override void createChildren() {
        // setData reads objData, so this method has to run before any data is assigned.
        objData = AchievementConfig.getConfig();

        bgImage = UICreate.createUISprite(gameObject,"defaultBaseboard6",419,-64);
        bgImage.SetDimensions(739, 106);
        // CalculateNextDepth gives each new widget a depth above the widgets already on the row,
        // so widgets created later draw on top.
        bgImage.depth = NGUITools.CalculateNextDepth(gameObject);
        finishImage = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("achievement","achFinishTip","uiatlas"), 567, -65, 158, 76, 0.1f);
        finishImage.setDepth(NGUITools.CalculateNextDepth(gameObject));
        // Stays hidden until setData sees award_status 1 or 2.
        finishImage.gameObject.SetActive(false);
        nameBg = UICreate.createUISprite(gameObject,"titleBg2",420,-30);
        nameBg.SetDimensions(202, 32);
        // Fixed depth; nameText, which gets the next depth afterwards, draws above it.
        nameBg.depth = 2;
        nameText = UICreate.createLabel(gameObject,"", 389, -22 ,100,30,20);
        nameText.name = "nameText";
        nameText.applyGradient = true;
        nameText.gradientTop = new Color(1f, 0.9f, 0.7f);
        nameText.gradientBottom = new Color(1f, 0.7f, 0);
        nameText.effectStyle = UILabel.Effect.Outline;
        nameText.effectDistance = new Vector2(1,1);
        nameText.pivot = UIWidget.Pivot.TopLeft;
        nameText.fontSize = 20;
        nameText.depth = NGUITools.CalculateNextDepth(gameObject);
        nameText.transform.localPosition = new Vector3(389, -22, 0);
        targetText = UICreate.createLabel(gameObject,"",62,-57,100,30,20);
        targetText.name = "targetText";
        targetText.pivot = UIWidget.Pivot.TopLeft;
        targetText.depth = NGUITools.CalculateNextDepth(gameObject);
        targetText.transform.localPosition = new Vector3(62, -57, 0);


        awardText = UICreate.createLabel(gameObject,"",62,-84,100,30,20);
        awardText.name = "awardText";
        awardText.pivot = UIWidget.Pivot.TopLeft;
        awardText.depth = NGUITools.CalculateNextDepth(gameObject);
        awardText.transform.localPosition = new Vector3(62, -84, 0);

        labelText = UICreate.createLabel(gameObject,"",245,-84,100,30,20);
        labelText.pivot = UIWidget.Pivot.TopLeft;
        labelText.name = "labelText";
        labelText.depth = NGUITools.CalculateNextDepth(gameObject);
        labelText.transform.localPosition = new Vector3(245, -84, 0);
        getAwardBtn = UICreate.createButton(gameObject,"",720,-64,125,60,24);
        getAwardBtn.onClick=onBtnClick;
        // Disabled until setData enables it for award_status 1.
        getAwardBtn.enable = false;
        getAwardBtn.setDepth(NGUITools.CalculateNextDepth(gameObject));

        // Base setup runs only after all child widgets exist.
        base.createChildren();
    }

    protected override void setData(object v) {
        data = v as AchievementListItemVO;

        // Config entries are keyed by the type number as a string, and each entry holds a detail
        // list.
        typedata = JsonUtil.getMiniObject(objData,data.type.ToString()) as Dictionary<string,object>;
        detailArr = JsonUtil.getMiniObject(typedata,"detail") as List<object>;
        // Linear search for the detail entry whose index equals ach_id; if none matches,
        // detailData is left on the last entry.
        for (int i = 0;i < detailArr.Count;i ++) {
            detailData = detailArr[i] as Dictionary<string,object>;
            if (Convert.ToInt32(detailData["index"]) == data.ach_id) {
                break;
            }
        }

        // Status 0 disables the button and hides the finish image; 1 enables the button and shows
        // the image; 2 disables the button but keeps the image. Any other value leaves the row as
        // it was.
        if (finishImage != null && getAwardBtn != null) {
            switch (data.award_status) {
            case 0:
                getAwardBtn.setText(LanUtil.getValue("100352"));
                getAwardBtn.enable = false;
                finishImage.gameObject.SetActive(false);
                break;
            case 1:
                getAwardBtn.setText(LanUtil.getValue("100353"));
                getAwardBtn.enable = true;
                finishImage.gameObject.SetActive(true);
                break;
            case 2:
                getAwardBtn.setText(LanUtil.getValue("100354"));
                getAwardBtn.enable = false;
                finishImage.gameObject.SetActive(true);
                break;
            default:
                break;
            }
        }
        nameText.text = detailData["name"].ToString();
        targetData = detailData["target"] as Dictionary<string,object>;
        string targetDesc = targetData["desc"].ToString();
        List<object> targetAmount = targetData["amount"] as List<object>;

        // The first three digits of ach_id choose the target format, so ach_id needs at least
        // three digits. A curr_value of -1 shows the configured amounts; otherwise the current
        // value is wrapped in [ff0000]…[-] color markup.
        if (data.ach_id.ToString().Substring(0,3) == "114" ) {
            // curr_value is split into curr_value/9+1 and curr_value%9; for 20 this gives 3 and 2.
            string targetAmount0 = data.curr_value == -1 ? targetAmount[0].ToString() : "[ff0000]"+(data.curr_value / 9 + 1) + "[-]" ;
            string targetAmount1 = data.curr_value == -1 ? targetAmount[1].ToString() : "[ff0000]"+(data.curr_value % 9) +"[-]";
            // Exact multiples of nine past the first block show as the previous block's ninth: 18
            // gives 2 and 9, not 3 and 0.
            if ((((data.curr_value) / 9)+1 > 1) && (((data.curr_value) % 9) == 0)) {
                targetAmount0 = data.curr_value == -1 ? targetAmount[0].ToString() : "[ff0000]" + ((data.curr_value / 9)) + "[-]" ;
                targetAmount1 = data.curr_value == -1 ? targetAmount[1].ToString() : "[ff0000]"+ 9 +"[-]";
            }
            targetText.text =  LanUtil.getValue("100358") + string.Format(targetDesc,targetAmount0,targetAmount1);
        }else if (data.ach_id.ToString().Substring(0,3) == "105" ) {
            string targetAmount00 = targetAmount[0].ToString();
            string targetValue = data.curr_value == -1 ? targetAmount00 : "[ff0000]"+data.curr_value+"[-]";
            targetText.text = LanUtil.getValue("100358") + string.Format(targetDesc,targetValue,targetAmount00);
        }else if (data.ach_id.ToString().Substring(0,3) == "102" ) {
            // Both the current and the target values go through transLvl before they fill
            // targetDesc.
            string targetValue = data.curr_value == -1 ? transLvl(int.Parse(targetAmount[0].ToString())): "[ff0000]"+transLvl(data.curr_value)+"[-]";
            targetText.text = LanUtil.getValue("100358") + string.Format(targetDesc,targetValue ,transLvl(int.Parse(targetAmount[0].ToString())));

        }else {
            // The current value, or the configured amount when it is -1, and the first configured
            // amount fill targetDesc's two placeholders.
            string targetAmount00 = targetAmount[0].ToString();
            string targetValue = data.curr_value == -1 ? targetAmount00 : "[ff0000]"+data.curr_value+"[-]";
            targetText.text = LanUtil.getValue("100358") + string.Format(targetDesc,targetValue,targetAmount00);
        }
        awardArr = detailData["award"] as List<object>;
        string awardString = "";
        // Each award's kind, type and amount are turned into text and appended; awardText is
        // passed along and updated on each pass.
        for (int j = 0;j < awardArr.Count;j ++) {
            awardData = awardArr[j] as Dictionary<string,object>;
            awardString = awardString + AchievementUtil.switchAwardStringToName(awardData["kind"].ToString(),awardData["type"].ToString(),Convert.ToInt32(awardData["amount"]),awardText);
            awardText.text = awardString;
        }
        // Drops the last character of the joined text, so at least one award entry is needed.
        awardString = awardString.Substring(0, awardString.Length - 1);
        awardText.text = LanUtil.getValue("100359") + awardString;
        // Cleared first so a reused row shows no label when the entry has none or its id is empty.
        labelText.text = "";
        if (detailData.ContainsKey("label"))
        {string id = detailData["label"].ToString();
            if(!string.IsNullOrEmpty(id))
            {
                // The label id is looked up as "<id>.name" in FashionUtil.titleConfig and inserted
                // through LanUtil.StringProfile.
                labelText.text = LanUtil.StringProfile(LanUtil.getValue("100360"),JsonUtil.getString(FashionUtil.titleConfig,id + ".name"));
            }
        }
    }

    /// <summary>
    /// Values above 1000 are split into thousands and remainder for text 100362, so 2035 gives 2
    /// and 35. Other values print lvl%1000 followed by text 100363.
    /// </summary>
    private string transLvl(int lvl) {
        if (lvl > 1000) {
            return string.Format(LanUtil.getValue("100362"),(lvl/1000),(lvl%1000));
        }else {
            return lvl%1000 + LanUtil.getValue("100363");
        }
    }

    /// <summary>
    /// Sends sGetAchievementAward with the row's type and ach_id, then loads the first effect and
    /// records its URL in AchievementWindow.instance.UrlList.
    /// </summary>
    private void onBtnClick(GameObject gameObject) {
        Hashtable ht = new Hashtable();
        ht["type"]  = data.type;
        ht["achID"] = data.ach_id;
        AppFacade.getInstance().SendNotification("sGetAchievementAward", ht);
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("Chengjiu_lingqu1", "effects/achievementEffect"), loadBtnEffectComplete,null,null,null,2);
        AchievementWindow.instance.UrlList.Add(UrlManager.ModelPath("Chengjiu_lingqu1","effects/achievementEffect"));
    }

    /// <summary>
    /// Replaces any earlier shared btnEffect, places the new one on this row and frees the loaded
    /// resource. It then starts the next effect load, whose completion AchievementWindow handles.
    /// </summary>
    public void loadBtnEffectComplete(LoadParam param) {
        if (btnEffect != null) {
            GameObject.Destroy(btnEffect);
        }
        btnEffect = GameObject.Instantiate(param.assetbundle.Load("Chengjiu_lingqu1",typeof(GameObject))) as GameObject;
        EffectUitl.resetShader (btnEffect.transform);
        btnEffect.name = "btnEffect";
        btnEffect.transform.parent = gameObject.transform;
        btnEffect.transform.localScale = Vector3.one;
        btnEffect.transform.localPosition = new Vector3(520,-40,-10);
        LoadManager.getInstance().removeResource(param.url);
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("Chengjiu_lingqu2", "effects/achievementEffect"), AchievementWindow.instance.loadFlyEffectComplete,null,null,null,2);
        AchievementWindow.instance.UrlList.Add(UrlManager.ModelPath("Chengjiu_lingqu3","effects/achievementEffect"));
    }

    /// <summary>
    /// Removes the window's effects and any pending OnMoveComplete invoke before base cleanup, then
    /// releases finishImage; the null check lets a repeated call skip that step.
    /// </summary>
    public override void clean() {
        AchievementWindow.instance.removeEffect();
        CancelInvoke("OnMoveComplete");
        base.clean();
        if (finishImage != null) {
            finishImage.Clean();
            finishImage = null;
        }
    }
}
