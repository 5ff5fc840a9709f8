/*
 * Shows an activity with a single award: a tall background, a scroll area holding the time range
 * and description, a tip image, and one WAAwardCell. CreateSubviews builds these once. SetData
 * then fills them from WonderActivityUtil, formatting the start and stop ticks and passing only
 * the first entry of themeVO.awardList to the award cell. DestroySubviews releases the two
 * backgrounds and the award cell's widgets.
 */
using UnityEngine;

/// <summary>
/// 行囊达成
/// </summary>
public class WAPanel3 : MonoBehaviour
{
    public int baseDepth = 2;
    private UIAtlasSimpleBg bgUp;
    private UIAtlasSimpleBg bgDown;
    private UIAtlasSimpleBg tipSprite;
    private WAAwardCell awardView;
    private XScrollView scrollView;
    private UILabel timeLabel;
    private UILabel descLabel;

    public void CreateSubviews()
    {
        bgUp = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_1", "uiatlas"), 17, -17, 584, 416);
        bgUp.name = "BgUpSprite";
        bgUp.depth = NGUITools.CalculateNextDepth(this.gameObject) + baseDepth;
        bgUp.type = UISprite.Type.Sliced;
        bgDown = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_2", "uiatlas"), 19, -159, 548, 96);
        bgDown.name = "BgDownSprite";
        bgDown.depth = NGUITools.CalculateNextDepth(this.gameObject) + baseDepth;
        bgDown.type = UISprite.Type.Sliced;
        tipSprite = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_awardTip", "uiatlas"), 23, -93, 1, 1);
        tipSprite.name = "TipSprite";
        tipSprite.depth = NGUITools.CalculateNextDepth(this.gameObject) + baseDepth;
        // The time and description labels are children of this 248-high scroll area, so they
        // scroll together.
        scrollView = UICreate.create<XScrollView>(gameObject, 20, 53);
        scrollView.CreateSubviews(558, 248);
        scrollView.name = "XScrollView";
        timeLabel = UICreate.createBlackLabel(scrollView.gameObject, "", -262, 102, 100, 30, 20);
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
        descLabel.transform.localPosition = new Vector2(-262, 86);
        awardView = UICreate.create<WAAwardCell>(gameObject, 19, -158, 0);
        awardView.name = "WAAwardCell";
        awardView.BaseDepth = 10;
        // Index 0 matches the one entry, awardList[0], that SetData hands this cell.
        awardView.cellIndex = 0;
        awardView.transform.localScale = new Vector3(0.95f, 1, 1);
        awardView.CreateSubviews(Vector2.zero);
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
        awardView.DestroySubviews();
    }

    public void SetData()
    {
        string startTime = TimeTransform.transSeconds9(WonderActivityUtil.startTick);//活动开启时间
        string stopTime = TimeTransform.transSeconds9(WonderActivityUtil.stopTick);//活动关闭时间
        timeLabel.text = string.Format(LanUtil.getValue(107200), startTime, stopTime);
        descLabel.text = string.Format(LanUtil.getValue(107201), WonderActivityUtil.themeVO.actContent);

        // 248 matches the scroll height. For example, a 30-high time label and a 220-high
        // description give 255, which is not below 248, so dragging is enabled.
        if ((timeLabel.height + descLabel.height + 5) < 248)
        {
            scrollView.canDraggable = false;
        } else
        {
            scrollView.canDraggable = true;
        }
        // Indexing entry 0 throws if awardList is empty, so an activity shown here must carry at
        // least one reward. Any rewards after the first are not displayed.
        object obj = WonderActivityUtil.themeVO.awardList[0];
        awardView.SetData(obj);

    }
}
