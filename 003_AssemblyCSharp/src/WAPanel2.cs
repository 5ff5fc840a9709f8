/*
 * Shows an activity with a progress bar and a scrolling list of award rows. CreateSubviews builds
 * the widgets once. SetData fills the time range, description, progress caption and award rows
 * from the static WonderActivityUtil state. Update refreshes the bar from
 * WonderActivityUtil.themeVO on every frame while the panel is active, so themeVO must be set
 * before the panel is activated; the window keeps the panel inactive until a detail reply has
 * stored it. DestroySubviews releases the two backgrounds and the award table's cells.
 */
using UnityEngine;

/// <summary>
/// 战力提升/等级达成/收服伙伴达成
/// </summary>
public class WAPanel2 : MonoBehaviour
{
    /// <summary>
    /// Added to the depth of the backgrounds and the scrolling labels. The window sets it to 3
    /// before calling CreateSubviews, so a change made after that has no effect.
    /// </summary>
    public int baseDepth = 2;
    private UIAtlasSimpleBg bgUp;
    private UIAtlasSimpleBg bgDown;
    private XScrollView scrollView;
    private UILabel timeLabel;
    private UILabel descLabel;
    private UILabel progressLabel;
    private ProgressBar progressBar;
    private XTableView awardTableView;

    public void CreateSubviews()
    {
        bgUp = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_1", "uiatlas"), 20, 107, 588, 168);
        bgUp.name = "BgUpSprite";
        // Each CalculateNextDepth call counts the widgets already made under this object, so each
        // later widget gets a higher depth and draws on top of the earlier ones.
        bgUp.depth = NGUITools.CalculateNextDepth(this.gameObject) + baseDepth;
        bgUp.type = UISprite.Type.Sliced;
        bgDown = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_2", "uiatlas"), 18, -123, 580, 212);
        bgDown.name = "BgDownSprite";
        bgDown.depth = NGUITools.CalculateNextDepth(this.gameObject) + baseDepth;
        bgDown.type = UISprite.Type.Sliced;
        scrollView = UICreate.create<XScrollView>(gameObject, 20, 107);
        scrollView.CreateSubviews(558, 140);
        scrollView.name = "XScrollView";
        // The time and description labels are children of the 140-high scroll area, so they move
        // together when it is dragged.
        timeLabel = UICreate.createBlackLabel(scrollView.gameObject, "", -262, 52, 100, 30, 20);
        timeLabel.name = "TimeLabel";
        timeLabel.depth = NGUITools.CalculateNextDepth(this.gameObject) + baseDepth;
        timeLabel.fontSize = 19;
        descLabel = UICreate.createBlackLabel(scrollView.gameObject, "", 0, 0, 100, 30, 20);
        descLabel.name = "DescLabel";
        descLabel.depth = NGUITools.CalculateNextDepth(this.gameObject) + baseDepth;
        descLabel.fontSize = 19;
        descLabel.pivot = UIWidget.Pivot.TopLeft;
        descLabel.spacingY = 4;
        descLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        descLabel.SetDimensions(531, 86);
        descLabel.transform.localPosition = new Vector2(-262, 37);
        // The progress caption and bar are parented to the panel itself, so they stay fixed
        // outside the scroll area and take no baseDepth offset.
        progressLabel = UICreate.createColorLabel(gameObject, LanUtil.getValue("101916"), -252, 2, 100, 30, 20);
        progressLabel.name = "ProgressLabel";
        progressLabel.depth = NGUITools.CalculateNextDepth(this.gameObject);
        progressBar = UICreate.createProgressBar(gameObject);
        progressBar.styleName = "ProgressBarGreen";
        progressBar.setDepth(NGUITools.CalculateNextDepth(this.gameObject));
        progressBar.setLocation(-129, 1);
        progressBar.setSize(420, 25);

        awardTableView = UICreate.create<XTableView>(gameObject, 17, -120);
        awardTableView.name = "AwardTableView";
        awardTableView.CreateSubviews<WAAwardCell>(570, 202, 88);
    }

    public void DestroySubviews()
    {
        if (bgUp != null)
        {
            bgUp.Clean();
            bgUp = null;
        }
        if (bgDown != null)
        {
            bgDown.Clean();
            bgDown = null;
        }
        timeLabel = null;
        descLabel = null;
        // awardTableView is used without a null check, so CreateSubviews must have run first.
        awardTableView.DestroySubviews();
    }

    public void SetData()
    {
        string startTime = TimeTransform.transSeconds9(WonderActivityUtil.startTick);//活动开启时间
        string stopTime = TimeTransform.transSeconds9(WonderActivityUtil.stopTick);//活动关闭时间
        timeLabel.text = string.Format(LanUtil.getValue(107200), startTime, stopTime);
        descLabel.text = string.Format(LanUtil.getValue(107201), WonderActivityUtil.themeVO.actContent);

        // 140 is the scroll height passed at creation, with 5 added as padding. A 30-high time
        // label and a 100-high description give 135, so the text stays fixed. A 110-high
        // description gives 145 and makes the area draggable.
        if ((timeLabel.height + descLabel.height + 5) < 140)
        {
            scrollView.canDraggable = false;
        } else
        {
            scrollView.canDraggable = true;
        }
        // Only act types 1004 and 1005 have a caption; any other type leaves the label empty.
        progressLabel.text = WonderActivityUtil.GetPregressTextWithActType(WonderActivityUtil.themeVO.actType);
        awardTableView.SetCellData(WonderActivityUtil.themeVO.awardList);
        awardTableView.ResetPosition();
    }

    public void Update()
    {
        // Runs every frame while the panel is active and reads themeVO without a check, so themeVO
        // must be non-null whenever the panel is shown. A progress of 3 with a total of 10 sets
        // the bar to 3 of 10 and shows "3/10".
        progressBar.setMax(WonderActivityUtil.themeVO.total);
        progressBar.setValue(WonderActivityUtil.themeVO.progress);
        progressBar.setText(WonderActivityUtil.themeVO.progress + "/" + WonderActivityUtil.themeVO.total);
    }
}
