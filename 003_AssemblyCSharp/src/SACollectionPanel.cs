/*
 * Shows a collection-type activity: a row of required items, each with an owned/needed count, a
 * row of reward items, the activity time and text, a times counter and an action button. OnStart
 * builds the fixed widgets and setData builds the item rows; refreshLabelText waits until both
 * have run, so they may come in either order. Only the first reward entry, reward_info[0], is
 * used. The button claims the reward when it is available, or opens the module named by the config
 * link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class SACollectionPanel : BasePanel
{
    /// <summary>
    /// Set at the end of OnStart; until then refreshLabelText returns at once.
    /// </summary>
    private bool isCreate = false;
    private int type;
    private List<ToolImage> imageList = new List<ToolImage>();
    private string activityInfo;
    private PActTypeItem data;
    private UILabel lblActivityInfo;
    private UILabel lblRewardTimes;
    private UIAtlasSimpleBg bg;
    private List<UILabel> processList = new List<UILabel>();
    private UIAtlasSimpleBg activityInfoBg;
    private Button btnOperate;
    private Dictionary<string, object> config;
    private UILabel lblRemark;
    private UISprite frame;
    protected override void OnStart()
    {
        lblActivityInfo = UICreate.createLabel(gameObject, "label", 0, 0);
        lblActivityInfo.overflowMethod = UILabel.Overflow.ResizeHeight;
        lblActivityInfo.SetDimensions(714, 95);
        lblActivityInfo.name = "lblActivityInfo";
        lblActivityInfo.effectStyle = UILabel.Effect.None;
        lblActivityInfo.depth = 3;
        lblActivityInfo.pivot = UIWidget.Pivot.TopLeft;
        lblActivityInfo.spacingY = 10;
        lblActivityInfo.transform.localPosition = new Vector3(223, -71f);

        lblRewardTimes = UICreate.createLabel(gameObject, "", 679, -475);
        lblRewardTimes.effectStyle = UILabel.Effect.None;
        lblRewardTimes.name = "lblRewardTimes";
        lblRewardTimes.depth = 3;

        lblRemark = UICreate.createLabel(gameObject, "label", 0, 0);
        lblRemark.fontSize = 18;
        lblRemark.pivot = UIWidget.Pivot.Right;
        lblRemark.effectStyle = UILabel.Effect.None;
        lblRemark.name = "lblRemark";
        lblRemark.depth = 2;
        lblRemark.transform.localPosition = new Vector3(935, -157);

        btnOperate = UICreate.createButton(gameObject, "", 608-38, -457, 125, 60);
        btnOperate.setSize(155, 58);
        btnOperate.setDepth(2);
        btnOperate.styleName = "Button_yellow";
        btnOperate.onClick = onBtnClick;

        bg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("servingActivity", "bb1", "uiatlas"), 580, -344, 761, 325);
        bg.depth = 1;

        activityInfoBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("servingActivity", "bb3", "uiatlas"), 580, -110, 758, 127);
        activityInfoBg.depth = 2;



        frame = UICreate.createUISprite(gameObject, "defaultBaseboard6", 595-28, -244);
        frame.depth = 2;

        UISprite sp= UICreate.createUISprite(gameObject, "rightArrow", 593-18, -318);
        sp.transform.localEulerAngles=new Vector3(0,180,-90);
        sp.transform.localScale=new Vector3(0.8f,1f,1f);
        sp.SetDimensions(45, 50);
        sp.depth = 2;
        isCreate = true;
        // Fills the labels at once when setData has already run.
        refreshLabelText();
    }

    private void onBtnClick(GameObject go)
    {
        // Type 1032 stops with an alert when sub_value has reached the allowed times, or when
        // arrive is 0.
        if (data.first_type == 1032)
        {
            if (data.sub_value >= data.reward_info[0].times)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(108214));
                return;
            }
            if (data.reward_info[0].arrive == 0)
            {
                OperateAlert.getInstance().show(LanUtil.getValue(108213));
                return;
            }
        }
        // draw_flag 0 sends the claim request; the labels and button are refreshed 0.2 s later.
        if (data.reward_info[0].draw_flag == 0)
        {
            Hashtable ht = new Hashtable();
            ht["act_index"] = ServingActivityUtil.currActivityData.act_index;
            ht["reward_index"] = data.reward_info[0].index;
            ht["reward_count"] = data.reward_info[0].reward_set.Count;
            AppFacade.getInstance().SendNotification("sGetActivityAward", ht);
            Invoke("refreshLabelText", 0.2f);
        }
        else if (data.reward_info[0].draw_flag == 2 || ServingActivityUtil.isRepeated())
        {
            // Same link rules as the award rows: "consume" picks Treasure or Mall by millisecond
            // parity, with Mall as the fallback.
            string path = config["link"] as string;
            if (config["link"] as string == "consume")
            {
                path = (int)(Time.time * 1000) % 2 == 0 ? "Treasure" : "Mall";
                if (path == "Treasure" && !MainWinUtil.IsOpenedFunction(path, false))
                {
                    path = "Mall";
                }
            }
            // "PayWindow" opens without the opened-function check.
            if (!string.IsNullOrEmpty(path) && (MainWinUtil.IsOpenedFunction(path, true) || path == "PayWindow" ))
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(path, 0, 0, null));
        }
    }

    public override void setData(object obj)
    {
        data = obj as PActTypeItem;
        // Stored as the shared current activity before the type and config are read.
        ServingActivityUtil.currActivityData = data;
        type = ServingActivityUtil.getType();
        config = ServingActivityConfig.getActivity();
        createImage(data.reward_info[0].reward_set, data.reward_info[0].cond);
        setActivityLabel();
    }

    /// <summary>
    /// cond is a flat list of triples (item id, bind, needed count); itlist holds the rewards. Both
    /// rows are rebuilt from scratch on each call.
    /// </summary>
    private void createImage(List<ProtoItem> itlist, List<long> list)
    {
        // Old images are destroyed, and the count labels go with them because they are their
        // children.
        for (int i = 0; i < imageList.Count; i++)
        {
            imageList[i].Clean();
            GameObject.Destroy(imageList[i].gameObject);
        }
        processList.Clear();
        imageList.Clear();
        // Integer arithmetic centres the row: 6 cond values (2 items) give 612 - 282 / 3 = 518,
        // and the items go at 518 and 618 since x = startX + 100 * i / 3 for i = 0, 3.
        int startX = 612 - 47 * list.Count / 3;
        for (int i = 0; i < list.Count; i += 3)
        {
            ToolVO item = new ToolVO();
            item.id = list[i].ToString();
            item = MoreUtil.PackVo(item.id);
            // list[i + 1] and list[i + 2] need the cond count to be a multiple of three.
            item.bind = Convert.ToInt32(list[i + 1]);
            ToolImage image = UICreate.create<ToolImage>(gameObject, startX + 100 * i / 3, -244);
            // The loop index steps by 3, so the names run "image00", "image03" and so on.
            image.name = "image" + i.ToString("D2");
            image.gameObject.AddComponent<UIDragPanelContents>();
            image.cellType = 12;
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.setPackImageDepth(3);
            image.showItemCount = false;
            image.Value = item;
            imageList.Add(image);

            if (ServingActivityUtil.showLighEffect(item.id))
            {
                
                UIEffect effect = UICreate.createEffect(image.gameObject, UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"));
            }

            UILabel lbl = UICreate.createLabel(image.gameObject, "", 0, 0);
            lbl.pivot = UIWidget.Pivot.Right;
            lbl.transform.localPosition = new Vector3(32, -25);
            lbl.effectStyle = UILabel.Effect.Outline;
            lbl.depth = 7;
            processList.Add(lbl);
            int myCount = PackListUtil.getInstance().getVoInBag(item.id).counts;
            int needCount = Convert.ToInt32(list[i + 2]);
            // The count shows needed/owned, with owned in green when it meets the need and in red
            // when short, e.g. "5/" then 3 in red.
            string color = myCount >= needCount ? "[00ff00]" : "[ff0000]";
            lbl.text = needCount + "/" + color + myCount + "[-]";
        }
        // Reward row: 2 rewards give startX 617 - 94 = 523, so they sit at 523 and 623.
        startX = 617 - 47 * itlist.Count;
        for (int i = 0; i < itlist.Count; i++)
        {
            ToolVO item = new ToolVO();
            item.id = itlist[i].id.ToString();
            item = MoreUtil.PackVo(item.id);
            item.index = itlist[i].index;
            item.counts = 0;
            item.bind = itlist[i].bind;
            item.counts = itlist[i].amount;
            ToolImage image = UICreate.create<ToolImage>(gameObject, startX + 100 * i, -384);
            image.name = "award image";
            image.gameObject.AddComponent<UIDragPanelContents>();
            image.cellType = 12;
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.Value = item;
            image.setPackImageDepth(3);
            imageList.Add(image);
        }
        // The "×arrive" label hangs on the last image made, which needs at least one required or
        // reward item.
        UILabel l = UICreate.createLabel(imageList[imageList.Count - 1].gameObject, "", 0, 0);
        l.pivot = UIWidget.Pivot.Left;
        l.transform.localPosition = new Vector3(40, -25);
        l.effectStyle = UILabel.Effect.Outline;
        l.depth = 7;
        processList.Add(l);
        l.text = ("×" + data.reward_info[0].arrive);
    }

    public override void dispose()
    {
    }

    private void setActivityLabel()
    {
        // The start and stop ticks are turned into display text by the shared time formatter.
        string startTimeInfo = TimeTransform.getInstance().transSeconds10(data.start_tick);
        string stopTimeInfo2 = TimeTransform.getInstance().transSeconds10(data.stop_tick);
        activityInfo = LanUtil.getValue(108200) + startTimeInfo + "-" + stopTimeInfo2 + "\n";
        activityInfo += LanUtil.getValue(108201) + data.content;
        refreshLabelText();
    }

    private void refreshLabelText()
    {
        if (!isCreate || data == null) return;
        // The activity info label is written through tickTimeLabel from the time prefix, the
        // activity data and the content text.
        ServingActivityUtil.tickTimeLabel(lblActivityInfo, LanUtil.getValue(108200), data, LanUtil.getValue(108201) + data.content, "");

        // Shows sub_value against the allowed times of the first reward entry.
        lblRewardTimes.text = string.Format(LanUtil.getValue(108212), data.sub_value, data.reward_info[0].times);
        // The frame fits the required items: 2 items (6 cond values) give 12 + 2 * 107 = 226 wide.
        frame.SetDimensions(12 + data.reward_info[0].cond.Count / 3 * 107, 96);

        // Same button rule as the award rows: navigate mode when draw_flag is 2 or the activity is
        // repeatable and already drawn; otherwise the caption comes from 110060 + draw_flag, and
        // flag 1 disables the button.
        if (data.reward_info[0].draw_flag == 2 || (ServingActivityUtil.isRepeated() && data.reward_info[0].draw_flag==1))
        {
            btnOperate.enable = true;
            btnOperate.setText(config["getway"] as string);
        }
        else
        {
            btnOperate.enable = data.reward_info[0].draw_flag != 1;
            btnOperate.setText(LanUtil.getValue(110060 + data.reward_info[0].draw_flag));
        }

        string str = "";

        // Without a "remark" config entry the remark is cleared; otherwise second_sub is put into
        // the format in a highlight colour.
        if (config.ContainsKey("remark"))
            str = string.Format(config["remark"] as string, "[ffb400]" + data.second_sub + "[-]");

        lblRemark.text = str;
    }
}
