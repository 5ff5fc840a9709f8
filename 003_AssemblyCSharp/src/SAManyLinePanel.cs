/*
 * Shows one activity with several reward rows: an info box with a ticking time label and a remark
 * line, above a horizontal list with one SAAwardListItem per reward entry. setData may run before
 * or after OnStart. It stores the item and publishes it as ServingActivityUtil.currActivityData,
 * and OnStart replays setData when data is already present. Switching to a different act_index
 * springs the list back to its origin, and coolDown forwards to every cell currently in the list.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

/// <summary>
/// 多行的冲级返利 及 在线领取
/// </summary>
public class SAManyLinePanel : BasePanel
{
    /// <summary>
    /// 活动信息
    /// </summary>
    private string activityInfo = "";

    /// <summary>
    /// 备注信息
    /// </summary>
    private string remark = "";
    private UILabel lblRemark = null;
    private UILabel lblActivityInfo = null;
    private UIAtlasSimpleBg activityInfoBg;
    private DragList dragList;
    /// <summary>
    /// Latest activity item; it stays null until setData runs, and OnStart checks it before
    /// rendering.
    /// </summary>
    private PActTypeItem data;

    protected override void OnStart()
    {
        activityInfoBg = UICreate.createUIAtlasSimpleBg(
                    gameObject,
                    UrlManager.ModuleAtlasPath("servingActivity", "bb3", "uiatlas"),
                    580, -88,
                    758, 79,
                    0f
                );
        activityInfoBg.depth = 1;

        // 剪掉丑底
        UIPanel p = activityInfoBg.gameObject.AddComponent<UIPanel>();
        p.renderQueue = UIPanel.RenderQueue.StartAt;
        p.startingRenderQueue = 3400;
        p.depth = 60;
        p.clipping = UIDrawCall.Clipping.SoftClip;
        p.baseClipRegion = new Vector4(0f, 29f, 770f, 142f);

        lblActivityInfo = UICreate.createLabel(activityInfoBg.gameObject, activityInfo, 0, 0, 100, 30, 20);
        lblActivityInfo.fontSize = 18;
        lblActivityInfo.overflowMethod = UILabel.Overflow.ResizeHeight;
        lblActivityInfo.pivot = UIWidget.Pivot.TopLeft;
        // The top-left pivot makes ResizeHeight grow the text downward from a fixed corner.
        lblActivityInfo.transform.localPosition = new Vector3(-357, 29);
        lblActivityInfo.SetDimensions(714, 60);
        lblActivityInfo.name = "lblActivityInfo";
        lblActivityInfo.effectStyle = UILabel.Effect.None;
        lblActivityInfo.depth = 2;

        // Runs only when setData came before OnStart; otherwise setActivityInfo fills the label
        // later.
        if (data != null)
        {
            ServingActivityUtil.tickTimeLabel(
                lblActivityInfo,
                LanUtil.getValue(108200),
                data, LanUtil.getValue(108201) + data.content,
                LanUtil.getValue(108208)
            );
        }

        lblRemark = UICreate.createLabel(activityInfoBg.gameObject, remark, 0, 0, 100, 30, 20);
        lblRemark.fontSize = 18;
        lblRemark.pivot = UIWidget.Pivot.Right;
        lblRemark.effectStyle = UILabel.Effect.None;
        lblRemark.name = "lblRemark";
        lblRemark.depth = 2;
        lblRemark.transform.localPosition = new Vector3(357, -24);

        dragList = new DragList(gameObject, new Vector4(-2, -130, 766, 388), DragList.Horizontal, "dragList");
        dragList.setCell<SAAwardListItem>(130, 760, 1, 1, 0, 0);
        dragList.setLocation(579, -194, -1);
        dragList.setBarLocation(642, -232, -1);
        dragList.depth = 35;
        dragList.autoShowAndHideEffect(15, 90);    //这个面板加上拖动效果

        // Replays the data now that the list exists, because an earlier setData returned before
        // filling any rows.
        if (data != null)
            setData(data);
    }

    public override void setData(object obj)
    {
        data = obj as PActTypeItem;
        // 清零坐标位置
        if (dragList != null && ServingActivityUtil.currActivityData != null && ServingActivityUtil.currActivityData.act_index != data.act_index)
            SpringPanel.Begin(dragList.uiDPanel.gameObject,Vector3.zero,5f);
        // Must come after the comparison above, which checks the new act_index against the
        // activity shown before.
        ServingActivityUtil.currActivityData = data;
        
        setActivityInfo();
        // Before OnStart the list does not exist yet; the rows are filled when OnStart calls
        // setData again.
        if (dragList == null)
            return;
        List<object> datalist = new List<object>();
        for (int i = 0; i < data.reward_info.Count; ++i)
        {
            datalist.Add(data.reward_info[i]);
        }
        dragList.setListData(datalist);

        // Dragging is on only with more than three rows; three rewards stay fixed, while four can
        // scroll.
        dragList.uiDPanel.enabled = datalist.Count > 3;
    }

    //冷却离线领取
    internal void coolDown()
    {
        // Walks the cells the list currently holds; each one is an SAAwardListItem because of
        // setCell in OnStart.
        var cells = dragList.getTileList.cellList;
        foreach (ListCell cell in cells)
        {
            (cell as SAAwardListItem).coolDown();
        }
    }

    /// <summary>
    /// 设置活动信息
    /// </summary>
    private void setActivityInfo()
    {
        Dictionary<string, object> configInfo = ServingActivityConfig.getActivity();
        remark = "";
        // 设置备注
        if (configInfo.ContainsKey("remark"))
            remark = string.Format(configInfo["remark"] as string, ("[ffb400]" + data.sub_value + "[-]"));
        if (configInfo.ContainsKey("comment"))
            remark += string.Format(configInfo["comment"] as string, ("[ffb400]" + data.second_sub + "[-]"));
        // An update_tick of zero adds no update time to the remark.
        if (configInfo.ContainsKey("update_tick") && data.update_tick != 0)
            remark += (configInfo["update_tick"] as string) + TimeTransform.getInstance().transSeconds10(data.update_tick);
        // The labels are null before OnStart, so text is applied only once they exist. The remark
        // field keeps the text for OnStart to use.
        if (lblActivityInfo != null)
        {
            ServingActivityUtil.tickTimeLabel(
                lblActivityInfo,
                LanUtil.getValue(108200),
                data, LanUtil.getValue(108201) + data.content,
                LanUtil.getValue(108208)
            );
        }
        if (lblRemark != null)
            lblRemark.text = remark;
    }

    public override void dispose() { }
}
