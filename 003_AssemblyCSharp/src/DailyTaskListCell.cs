/*
 * Renders one row of the daily-task list. setData looks up the task's config by id and fills in
 * the title, icon, progress text and reward item. It then sets a button state that decides whether
 * the claim button is enabled and whether the row is tinted as expired. Clicks send PureMVC
 * notifications: the underlined link asks to jump to another window, and the button claims the
 * reward.
 */
using System;

using UnityEngine;
using AssemblyCSharp;

public class DailyTaskListCell : DragListCell
{
    UISprite bgSprite;
    UISprite iconBgSprite;
    UIAtlasSimpleBg iconSprite;
    UILabel titleLabel;
    UILabel conditionLabel;
    ToolImage itemImage;
    Button button;
    UILabel goforward;

    /// <summary>
    /// 0 means in progress, 1 means the reward can be claimed, and 2 means expired without a
    /// reward. It is set in setData and read by the click handlers and by UpdateButtonState.
    /// </summary>
    int buttonState = 0;

    DailyTaskVO vo;
    public int index = 0;

    protected override void createChildren()
    {
        base.createChildren();
        bgSprite = UICreate.createUISprite(gameObject, "defaultBaseboard8", 0, 0);
        bgSprite.name = "BgSprite";
        bgSprite.SetDimensions(930, 120);
        bgSprite.depth = 0;
        bgSprite.type = UISprite.Type.Sliced;

        titleLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30);
        titleLabel.name = "NameLabel";
        // CalculateNextDepth puts each widget created here above the ones created before it, so
        // creation order sets drawing order.
        titleLabel.depth = NGUITools.CalculateNextDepth(gameObject);
        titleLabel.pivot = UIWidget.Pivot.Center;
        titleLabel.transform.localPosition = new Vector3(-370, 40, 0);
        titleLabel.effectStyle = UILabel.Effect.Outline;
        titleLabel.effectColor = new Color32(134, 37, 17, 255);
         

        iconBgSprite = UICreate.createUISprite(gameObject, "welfare_icon_bg", -370, -13, null, null, 0);
        iconBgSprite.name = "IconBgSprite";
        iconBgSprite.depth = 1;

        conditionLabel = UICreate.createLabel(gameObject, "label", 0, 0, 100, 30);
        conditionLabel.name = "ConditionLabel";
        conditionLabel.depth = NGUITools.CalculateNextDepth(gameObject);
        conditionLabel.overflowMethod = UILabel.Overflow.ClampContent;
        conditionLabel.pivot = UIWidget.Pivot.Center;
        conditionLabel.fontSize = 20;
        conditionLabel.transform.localPosition = new Vector3(-175, 0, 0);

        // The handler reads vo when clicked, so it sends the id of the task last passed to setData
        // and relies on setData having run first.
        goforward = UICreate.CreateUnderlineLabel(gameObject, LanUtil.getValue(110450), 0, 0, (go) =>
            {
                AppFacade.getInstance().SendNotification("LJumpOtherWindowFromDailyTask", vo.id);
            });
        goforward.depth = NGUITools.CalculateNextDepth(gameObject);
        goforward.name = "goforward";
        goforward.effectStyle = UILabel.Effect.Outline;
        goforward.color = Color.white;
        goforward.applyGradient = true;
        goforward.gradientTop = Color.white;
        goforward.gradientBottom = Color.yellow;

        itemImage = UICreate.create<ToolImage>(gameObject);
        itemImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
        itemImage.cellType = 12;
        itemImage.name = "ItemImage";
        itemImage.setPackImageDepth(NGUITools.CalculateNextDepth(gameObject));
        itemImage.transform.localPosition = new Vector3(190, 0, 0);

        button = UICreate.createButton(gameObject, "Button", 380, 0, 125, 60, 24);
        // Only state 1 sends the claim request. In states 0 and 2 the click does nothing here, and
        // UpdateButtonState also disables the button in those states.
        button.onClick = (go) =>
            {
                if (buttonState == 1)
                    AppFacade.getInstance().SendNotification("SGetDailyTaskReward", vo.id);
            };
        button.setSize(125, 60);
        button.setDepth(NGUITools.CalculateNextDepth(gameObject));
        button.setText(LanUtil.getValue("102501"));
    }

    /// <summary>
    /// Drops widget references and cleans the item image and button. Because iconSprite is set to
    /// null, the next setData builds a new icon.
    /// </summary>
    public override void clean()
    {
        base.clean();
        if (bgSprite != null)
        {
            bgSprite = null;
        }
        titleLabel = null;
        iconSprite = null;
        conditionLabel = null;
        if (itemImage != null)
        {
            itemImage.Clean();
            itemImage = null;
        }
        if (button != null)
        {
            button.Clean();
            button = null;
        }
    }

    /// <summary>
    /// Separate click handler keyed on the same state: 0 jumps to another window, 1 claims the
    /// reward, and 2 sends nothing.
    /// </summary>
    public void OnButtonClick(GameObject obj)
    {
        if (buttonState == 0)
        {
            AppFacade.getInstance().SendNotification("LJumpOtherWindowFromDailyTask", vo.id);
        }
        else if (buttonState == 1)
        {
            AppFacade.getInstance().SendNotification("SGetDailyTaskReward", vo.id);
        }
    }

    protected override void setData(object data)
    {
        base.setData(data);

        vo = data as DailyTaskVO;

        // The task id must be present in the parsed config, or the dictionary indexer throws
        // KeyNotFoundException.
        DailyTaskConfigObject taskVO = DailyTaskUtil.GetInstance().taskDict[vo.id.ToString()];
        titleLabel.text = taskVO.title;

        // The icon is built on first use because its atlas URL depends on the task's src. Later
        // calls only swap the Url.
        if (iconSprite == null)
        {
            iconSprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("activityIcon", taskVO.src, "uiatlas"), -370, -2, 1, 1);
            iconSprite.MakePixelPerfect();
            iconSprite.depth = 2;
        }
        else
        {
            iconSprite.Url = UrlManager.ModuleAtlasPath("activityIcon", taskVO.src, "uiatlas");
        }

        // Ids 1 and 2 show only the description, with no progress counter.
        if (vo.id == 1 || vo.id == 2)
        {
            conditionLabel.text = string.Format("[044d83]{0}[-]", taskVO.des);
        }
        else
        {
            int tempV = 0;
            string color = "[ff0000]";
            // The shown progress is capped at the target and turns green once the target is
            // reached. For example, curr_value 3 with value 5 shows red 3/5, and curr_value 7 with
            // value 5 shows green 5/5.
            if (vo.curr_value >= vo.value)
            {
                tempV = vo.value;
                color = "[00ff00]";
            }
            else
            {
                tempV = vo.curr_value;
                color = "[ff0000]";
            }

            // Id 28 differs from the other ids only in the language key appended after the
            // counter.
            if (vo.id == 28)
            {
                conditionLabel.text = string.Format("[044d83]{0} {1}{2}/{3}[-] {4}[-]", taskVO.des
                                                        , color
                                                        , tempV
                                                        , vo.value
                                                        , LanUtil.getValue(102004));
            }
            else
            {
                conditionLabel.text = string.Format("[044d83]{0} {1}{2}/{3}[-] {4}[-]", taskVO.des
                                                        , color
                                                        , tempV
                                                        , vo.value
                                                        , LanUtil.getValue(102005));
            }
        }

        // Rewards are keyed by the target value as a string, so value 5 looks up rewardDict["5"].
        // With no match, the item image keeps whatever it held before.
        if (taskVO.rewardDict.ContainsKey(vo.value.ToString()))
            itemImage.Value = taskVO.rewardDict[vo.value.ToString()];

        // Expired without a reward takes priority and gives state 2. Any nonzero has_reward then
        // gives 1, and everything else gives 0.
        if (vo.is_over != 0 && vo.has_reward == 0)
        {
            //任务超时
            buttonState = 2;
        }
        else if (vo.has_reward != 0)
        {
            buttonState = 1;
        }
        else
        {
            buttonState = 0;
        }

        UpdateButtonState();
        // Uses the same test as state 2, so only expired, unrewarded rows are tinted. This must
        // run after the icon is created, because SetCellGray writes to iconSprite.
        if (vo.is_over != 0 && vo.has_reward == 0)
        {
            SetCellGray(true);
        }
        else
        {
            SetCellGray(false);
        }
    }

    /// <summary>
    /// States 0 and 1 share label 102501 and differ only in enable, while state 2 shows 102502. Any
    /// other value leaves the button unchanged.
    /// </summary>
    void UpdateButtonState()
    {
        switch (buttonState)
        {
            case 0:
                button.setText(LanUtil.getValue("102501"));
                button.enable = false;
                break;
            case 1:
                button.setText(LanUtil.getValue("102501"));
                button.enable = true;
                break;
            case 2:
                button.setText(LanUtil.getValue("102502"));
                button.enable = false;
                break;
        }
    }

    /// <summary>
    /// When true, it tints the background, icon and icon frame with Color32(0, 255, 255, 255),
    /// drops the condition text to alpha 20 and puts the reward item in gray mode. When false, it
    /// restores white and turns gray mode off.
    /// </summary>
    void SetCellGray(bool b)
    {
        if (b)
        {
            bgSprite.color = new Color32(0, 255, 255, 255);
            iconSprite.color = new Color32(0, 255, 255, 255);
            iconBgSprite.color = new Color32(0, 255, 255, 255);
            conditionLabel.color = new Color32(255, 255, 255, 20);
            itemImage.setGray(true);
        }
        else
        {
            bgSprite.color = Color.white;
            iconSprite.color = Color.white;
            iconBgSprite.color = Color.white;
            conditionLabel.color = Color.white; 
            itemImage.setGray(false);
        }
    }
}
