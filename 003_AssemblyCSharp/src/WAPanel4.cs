/*
 * Shows an activity made only of text: a background and a scroll area holding the time range and
 * the description. CreateSubviews builds the widgets, and SetData fills them from
 * WonderActivityUtil afterwards. The panel has no award or progress widgets, so DestroySubviews
 * only releases the background.
 */
using UnityEngine;

/// <summary>
/// 元宵投壶活动
/// </summary>
public class WAPanel4 : MonoBehaviour
{
    public int baseDepth = 2;
    private UIAtlasSimpleBg bgUp;
    private XScrollView scrollView;
    private UILabel timeLabel;
    private UILabel descLabel;

    public void CreateSubviews()
    {
        bgUp = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_1", "uiatlas"), 20, -18, 588, 420);
        bgUp.name = "BgUpSprite";
        bgUp.depth = NGUITools.CalculateNextDepth(this.gameObject) + baseDepth;
        bgUp.type = UISprite.Type.Sliced;
        
        // The scroll area is 384 high. The labels are placed near its top edge, at y 170 and 150.
        scrollView = UICreate.create<XScrollView>(gameObject, 20, -15);
        scrollView.CreateSubviews(558, 384);
        scrollView.name = "XScrollView";
        timeLabel = UICreate.createBlackLabel(scrollView.gameObject, "", -262, 170, 100, 30, 20);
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
        descLabel.transform.localPosition = new Vector2(-262, 150);
    }

    public void DestroySubviews()
    {
        if (bgUp != null)
        {
            bgUp.Clean();
            bgUp = null;
        }
        timeLabel = null;
        descLabel = null;
    }

    public void SetData()
    {
        string startTime = TimeTransform.transSeconds9(WonderActivityUtil.startTick);//活动开启时间
        string stopTime = TimeTransform.transSeconds9(WonderActivityUtil.stopTick);//活动关闭时间
        timeLabel.text = string.Format(LanUtil.getValue(107200), startTime, stopTime);
        descLabel.text = string.Format(LanUtil.getValue(107201), WonderActivityUtil.themeVO.actContent);

        // 384 matches the scroll height. A 30-high time label plus a 340-high description gives
        // 375 and keeps the text fixed. A 360-high description gives 395 and enables dragging.
        if ((timeLabel.height + descLabel.height + 5) < 384)
        {
            scrollView.canDraggable = false;
        }
        else
        {
            scrollView.canDraggable = true;
        }
    }
}
