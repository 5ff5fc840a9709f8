/*
 * Shows an activity with one condition row: a time and content label, the row's condition text, a
 * progress bar toward cond[0], the remaining claim count, reward item icons and one operate
 * button. setData publishes the item as the shared current activity, reads the type and config,
 * refreshes the labels and rebuilds the icons. refreshLabelText waits for isCreate, so whichever
 * of OnStart and setData runs second fills the widgets. A click either claims the reward or opens
 * the module named by the config's link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

///<summary>
/// 有行对象的活动物品面板
/// </summary>
public class SAOneLinePanel : BasePanel
{
    private int type;
    /// <summary>
    /// 活动信息
    /// </summary>
    private string activityInfo = null;
    private PActTypeItem data = null;
    private UILabel lblActivityInfo;
    /// <summary>
    /// 剩余的领取次数
    /// </summary>
    private UILabel lblRewardTimes;
    private UILabel lblRewardCondition;
    private UIAtlasSimpleBg bg;
    private UIAtlasSimpleBg activityInfoBg;
    private UIAtlasSimpleBg getAwardConditionBg;
    private Button btnOperate;
    /// <summary>
    /// Icons for the current reward set; createImage destroys the old ones before building new
    /// ones, so icons do not pile up across setData calls.
    /// </summary>
    private List<ToolImage> imageList = new List<ToolImage>();
    private ProgressBar progressBar;
    private Dictionary<string, object> config;
    private UILabel lblRemark;

    /// <summary>
    /// Set at the end of OnStart; refreshLabelText does nothing until it is true.
    /// </summary>
    private bool isCreate = false;

    protected override void OnStart()
    {
        lblActivityInfo = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
        // ShrinkContent keeps long text inside the fixed 714 by 95 box instead of growing it.
        lblActivityInfo.overflowMethod = UILabel.Overflow.ShrinkContent;
        lblActivityInfo.SetDimensions(714, 95);
        lblActivityInfo.name = "lblActivityInfo";
        lblActivityInfo.effectStyle = UILabel.Effect.None;
        lblActivityInfo.depth = 3;
        lblActivityInfo.pivot = UIWidget.Pivot.TopLeft;
        lblActivityInfo.spacingY = 10;
        lblActivityInfo.transform.localPosition = new Vector3(223, -71);

        lblRewardCondition = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
        lblRewardCondition.effectStyle = UILabel.Effect.None;
        lblRewardCondition.name = "lblRewardCondition";
        lblRewardCondition.depth = 3;
        lblRewardCondition.pivot = UIWidget.Pivot.Center;
        lblRewardCondition.transform.localPosition = new Vector3(580, -332);

        lblRewardTimes = UICreate.createLabel(base.gameObject, "", 679, -466, 100, 30, 20);
        lblRewardTimes.effectStyle = UILabel.Effect.None;
        lblRewardTimes.name = "lblRewardTimes";
        lblRewardTimes.depth = 3;

        //备注标签
        lblRemark = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
        lblRemark.fontSize = 18;
        lblRemark.pivot = UIWidget.Pivot.Right;
        lblRemark.effectStyle = UILabel.Effect.None;
        lblRemark.name = "lblRemark";
        lblRemark.depth = 2;
        lblRemark.transform.localPosition = new Vector3(935, -157);

        btnOperate = UICreate.createButton(base.gameObject, "", 585, -445, 125, 60, 24);
        btnOperate.setSize(155, 58);
        btnOperate.setDepth(2);
        btnOperate.styleName = "Button_yellow";
        btnOperate.onClick = onBtnClick;

        bg = UICreate.createUIAtlasSimpleBg(
                    gameObject,
                    UrlManager.ModuleAtlasPath("servingActivity", "bb1", "uiatlas"),
                    580, -344,
                    761, 325,
                    0f
                );
        bg.depth = 1;
        activityInfoBg = UICreate.createUIAtlasSimpleBg(
                    gameObject,
                    UrlManager.ModuleAtlasPath("servingActivity", "bb3", "uiatlas"),
                    580, -110,
                    758, 127,
                    0f
                );
        activityInfoBg.depth = 2;
        getAwardConditionBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("servingActivity", "bb2", "uiatlas"),
                580, -332, 446, 30, 0f);
        getAwardConditionBg.depth = 2;

        progressBar = UICreate.createProgressBar(base.gameObject);
        progressBar.name = "progressBar";
        progressBar.setLocation(305, -383);
        progressBar.styleName = "ProgressBarGreen";
        progressBar.setSize(556, 27);
        progressBar.setDepth(3);

        isCreate = true;
        refreshLabelText();
    }

    private void onBtnClick(GameObject go)
    {
        // Flag 0 claims. Otherwise the button navigates when the flag is 2 or when
        // ServingActivityUtil.isRepeated() is true.
        if (data.reward_info[0].draw_flag == 0)
        {
            Hashtable hashTable = new Hashtable();
            hashTable["act_index"] = ServingActivityUtil.currActivityData.act_index;
            hashTable["reward_index"] = data.reward_info[0].index;
            hashTable["reward_count"] = data.reward_info[0].reward_set.Count;
            AppFacade.getInstance().SendNotification("sGetActivityAward", hashTable);
            Invoke("setButtonText", 0.1f);
        }
        else if (data.reward_info[0].draw_flag == 2 || ServingActivityUtil.isRepeated())
        {
            // A link of "consume" is replaced by a pick on the current time in milliseconds. An
            // even count picks Treasure and an odd one picks Mall, and Treasure falls back to Mall
            // when that function is not open.
            string link = config["link"] as string;
            if (config["link"] as string == "consume")
            {
                link = (int)(Time.time * 1000) % 2 == 0 ? "Treasure" : "Mall";
                if (link == "Treasure" && !MainWinUtil.IsOpenedFunction(link, false))
                    link = "Mall";
            }
            // PayWindow opens without the function check. Any other link must be non-empty and
            // pass IsOpenedFunction(link, true).
            if (!string.IsNullOrEmpty(link) && (MainWinUtil.IsOpenedFunction(link, true) || link == "PayWindow"))
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(link, 0, 0));
            }
        }
    }

    public override void setData(object obj)
    {
        data = obj as PActTypeItem;
        ServingActivityUtil.currActivityData = data;
        type = ServingActivityUtil.getType();
        config = ServingActivityConfig.getActivity();
        setActivityLabel();
        // Only the first reward entry supplies the icons.
        createImage(data.reward_info[0].reward_set);
    }

    /// <summary>
    /// 设置"活动信息"标签
    /// </summary>
    private void setActivityLabel()
    {
        string startTime = TimeTransform.getInstance().transSeconds10(data.start_tick);
        string endTime = TimeTransform.getInstance().transSeconds10(data.stop_tick);
        activityInfo = LanUtil.getValue(108200) + startTime + "-" + endTime + "\n";
        activityInfo += LanUtil.getValue(108201) + data.content;
        refreshLabelText();
    }

    /// <summary>
    /// 刷新标签内容
    /// </summary>
    private void refreshLabelText()
    {
        if (!isCreate || data == null) return;
        ServingActivityUtil.tickTimeLabel(
            lblActivityInfo,
            LanUtil.getValue(108200),
            data, LanUtil.getValue(108201) + data.content,
            ""
        );

        // Remaining claims are arrive minus drawed; arrive 3 and drawed 1 shows 2.
        lblRewardTimes.text = LanUtil.getValue(108202) + (data.reward_info[0].arrive - data.reward_info[0].drawed);
        lblRewardCondition.text = data.reward_info[0].content;

        // Flag 2, or flag 1 on a repeated activity, makes the button an enabled link labelled with
        // the config's getway text. Otherwise the text is id 110060 plus the flag, and the button
        // is disabled only for flag 1.
        if (data.reward_info[0].draw_flag == 2 || (ServingActivityUtil.isRepeated() && data.reward_info[0].draw_flag == 1))
        {
            btnOperate.enable = true;
            btnOperate.setText(config["getway"] as string);
        }
        else
        {
            btnOperate.enable = (data.reward_info[0].draw_flag != 1);
            btnOperate.setText(LanUtil.getValue(110060 + data.reward_info[0].draw_flag));
        }

        // The value is unclaimed count times cond[0], plus sub_value modulo cond[0]. With
        // cond[0]=100, arrive 2, drawed 1 and sub_value 250, it gives 1×100+50=150, shown as
        // "150/100".
        long curProgressMax = (data.reward_info[0].arrive - data.reward_info[0].drawed) * data.reward_info[0].cond[0]
                                + data.sub_value % data.reward_info[0].cond[0];

        progressBar.setValue(curProgressMax);
        progressBar.setText(LanUtil.StringProfile(new string[] { curProgressMax.ToString(), "/", data.reward_info[0].cond[0].ToString() }));
        progressBar.setMax(data.reward_info[0].cond[0]);

        string remark = "";
        // Without a "remark" key the empty string clears any earlier remark.
        if (config.ContainsKey("remark"))
            remark = string.Format(config["remark"] as string, ("[ffb400]" + data.second_sub + "[-]"));
        lblRemark.text = remark;
    }

    private void createImage(List<ProtoItem> itemList)
    {
        // This local list shadows the activity field named data inside this method.
        List<ToolVO> data = new List<ToolVO>();
        for (int i = 0; i < itemList.Count; ++i)
        {
            ProtoItem item = itemList[i];
            ToolVO vo = new ToolVO();
            vo.id = item.id.ToString();
            // PackVo builds a fresh VO from the id, replacing the object created above; index,
            // amount and bind are then copied from the proto item.
            vo = MoreUtil.PackVo(vo.id);
            vo.index = item.index;
            vo.counts = item.amount;
            vo.bind = item.bind;
            data.Add(vo);
        }
        for (int i = 0; i < imageList.Count; ++i)
        {
            imageList[i].Clean();
            UnityEngine.Object.Destroy(imageList[i].gameObject);
        }
        imageList.Clear();
        // The first icon's x moves left by 47 for each item, and icons sit 100 apart. Three items
        // start at 471 and land at 471, 571 and 671.
        int pos = 612 - 47 * data.Count;
        for (int i = 0; i < data.Count; i++)
        {
            ToolImage image = UICreate.create<ToolImage>(base.gameObject, pos + 100 * i, -244, 0);
            image.name = "image" + i.ToString("D2");
            image.gameObject.AddComponent<UIDragPanelContents>();
            image.cellType = 12;
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.setPackImageDepth(3);
            image.Value = data[i];
            imageList.Add(image);
            // Items that showLighEffect accepts get a gold effect attached to their icon.
            if (ServingActivityUtil.showLighEffect(data[i].id))
            {
                UIEffect p_effect = UICreate.createEffect(image.gameObject, UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"));
            }
        }
    }

    public override void dispose()
    {
    }
}
