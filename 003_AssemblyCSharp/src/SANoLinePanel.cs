/*
 * Shows an activity with a single reward and no condition rows: a time and content label, a remark
 * line with second_sub, and one button. The first reward's draw_flag decides the button's text and
 * what a click does. setData and OnStart can run in either order; the isCreate and data checks in
 * refreshLabelText let whichever runs second fill the widgets. A click either sends a claim
 * request or opens the pay window.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

/// <summary>
/// 无需"行"条件和奖励的活动
/// </summary>
public class SANoLinePanel : BasePanel
{
    /// <summary>
    /// 活动信息
    /// </summary>
    private string activityInfo = null;
    private PActTypeItem data = null;
    private UILabel lblActivityInfo;
    private UIAtlasSimpleBg activityInfoBg;
    private Button btnOperate;
    private Dictionary<string, object> config;
    private UILabel lblRemark;

    /// <summary>
    /// Set at the end of OnStart; refreshLabelText does nothing until it is true.
    /// </summary>
    private bool isCreate = false;

    protected override void OnStart()
    {
        lblActivityInfo = UICreate.createLabel(base.gameObject, "label", 0, 0, 100, 30, 20);
        lblActivityInfo.overflowMethod = UILabel.Overflow.ResizeHeight;
        lblActivityInfo.SetDimensions(714, 343);
        lblActivityInfo.name = "lblActivityInfo";
        lblActivityInfo.effectStyle = UILabel.Effect.None;
        lblActivityInfo.depth = 3;
        lblActivityInfo.pivot = UIWidget.Pivot.TopLeft;
        lblActivityInfo.spacingY = 10;
        lblActivityInfo.transform.localPosition = new Vector3(223, -71);

        lblRemark = UICreate.createLabel(base.gameObject, "", 232, -485, 100, 30, 20);
        lblRemark.fontSize = 20;
        lblRemark.effectStyle = UILabel.Effect.None;
        lblRemark.name = "lblRemark";
        lblRemark.depth = 3;

        btnOperate = UICreate.createButton(base.gameObject, "", 851, -456, 125, 60, 24);
        btnOperate.setSize(155, 58);
        btnOperate.setDepth(3);
        btnOperate.styleName = "Button_yellow";
        btnOperate.onClick = onBtnClick;

        activityInfoBg = UICreate.createUIAtlasSimpleBg(
                    gameObject,
                    UrlManager.ModuleAtlasPath("servingActivity", "bb3", "uiatlas"),
                    580, -278,
                    758, 462,
                    0f
                );
        activityInfoBg.depth = 2;
        isCreate = true;
        refreshLabelText();
    }

    private void onBtnClick(GameObject go)
    {
        // draw_flag 0 sends sGetActivityAward with the shared current activity's act_index and the
        // first reward's index and item count. Flag 2 opens PayWindow, and any other flag does
        // nothing.
        if (data.reward_info[0].draw_flag == 0)
        {
            Hashtable hashTable = new Hashtable();
            hashTable["act_index"] = ServingActivityUtil.currActivityData.act_index;
            hashTable["reward_index"] = data.reward_info[0].index;
            hashTable["reward_count"] = data.reward_info[0].reward_set.Count;
            AppFacade.getInstance().SendNotification("sGetActivityAward", hashTable);
        }
        else if (data.reward_info[0].draw_flag == 2)
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow", 0, 0));
        }
    }

    public override void setData(object obj)
    {
        data = obj as PActTypeItem;
        // Published so other code, such as the click handler's act_index lookup, sees this
        // activity.
        ServingActivityUtil.currActivityData = data;
        config = ServingActivityConfig.getActivity();
        setActivityLabel();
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
        // Called from both setData and OnStart, so it waits until both the widgets and the data
        // exist.
        if (!isCreate || data == null) return;
        ServingActivityUtil.tickTimeLabel(
            lblActivityInfo,
            LanUtil.getValue(108200),
            data, LanUtil.getValue(108201) + data.content, ""
        );

        // Flag 2 only changes the text and leaves enable unchanged. Other flags use text id 110060
        // plus the flag, so flag 1 reads id 110061, and only flag 0 leaves the button enabled.
        if (data.reward_info[0].draw_flag == 2)
        {
            btnOperate.setText(LanUtil.getValue(110059));
        }
        else
        {
            btnOperate.setText(LanUtil.getValue(110060 + data.reward_info[0].draw_flag));
            btnOperate.enable = (data.reward_info[0].draw_flag == 0);
        }
        // second_sub is colored with "[ffb400]…[-]" markup and put into the remark template from
        // text 108206.
        lblRemark.text = string.Format(LanUtil.getValue(108206), "[ffb400]" + data.second_sub + "[-]");
    }

    public override void dispose()
    {
    }
}
