/*
 * Lays out an activity page: an upper scroll view with the activity's time span and description,
 * and a lower table of WAAwardCell rows listing its rewards. CreateSubviews must run before
 * SetData. SetData reads the start and stop ticks and the theme from WonderActivityUtil's static
 * state, fills the labels and the table, and decides whether the text area can scroll.
 * DestroySubviews cleans the backgrounds and the table.
 */
using UnityEngine;

public class WAPanel1 : MonoBehaviour {

    public int baseDepth = 2;
    UIAtlasSimpleBg bgUp;
    UIAtlasSimpleBg bgDown;
    XScrollView scrollView;
    UILabel timeLabel;
    UILabel descLabel;
    XTableView awardTableView;


    public void CreateSubviews()
    {
        bgUp = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_1", "uiatlas"), 20, 107, 588, 168);
        bgUp.name = "BgUpSprite";
        bgUp.depth = NGUITools.CalculateNextDepth(gameObject) + baseDepth;
        bgUp.type = UISprite.Type.Sliced;

        bgDown = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("wonderActivity", "wa_bg_2", "uiatlas"), 18, -104, 578, 246);
        bgDown.name = "BgDownSprite";
        bgDown.depth = NGUITools.CalculateNextDepth(gameObject) + baseDepth;
        bgDown.type = UISprite.Type.Sliced;

        // The labels below are children of the scroll view so they move with it; 140 is the view's
        // height, which SetData compares the text height against.
        scrollView = UICreate.create<XScrollView>(gameObject, 20, 107);
        scrollView.CreateSubviews(558, 140);
        scrollView.name = "XScrollView";

        timeLabel = UICreate.createBlackLabel(scrollView.gameObject, "", -262, 52);
        timeLabel.name = "TimeLabel";
        timeLabel.depth = NGUITools.CalculateNextDepth(gameObject) + baseDepth;
        timeLabel.fontSize = 19;

        descLabel = UICreate.createBlackLabel(scrollView.gameObject, "", 0, 0);
        descLabel.name = "DescLabel";
        descLabel.depth = NGUITools.CalculateNextDepth(gameObject) + baseDepth;
        descLabel.fontSize = 19;
        descLabel.pivot = UIWidget.Pivot.TopLeft;
        descLabel.spacingY = 4;
        // With ResizeHeight the label keeps its width of 531 and grows downward from its top-left
        // pivot, so its height after SetData reflects the amount of text.
        descLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        descLabel.SetDimensions(531, 86);
        descLabel.transform.localPosition = new Vector3(-262, 37);

        awardTableView = UICreate.create<XTableView>(gameObject, 17, -103);
        awardTableView.name = "AwardTableView";
        awardTableView.CreateSubviews<WAAwardCell>(570, 235, 90);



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
        string start = TimeTransform.transSeconds9(WonderActivityUtil.startTick);
        string stop = TimeTransform.transSeconds9(WonderActivityUtil.stopTick);

        timeLabel.text = string.Format(LanUtil.getValue(107200), start, stop);
        descLabel.text = string.Format(LanUtil.getValue(107201), WonderActivityUtil.themeVO.actContent);

        // Scrolling is turned on only when both labels plus a 5-unit gap fill the 140-high view.
        // For example, heights 20 and 120 give 145, so dragging is on; 20 and 100 give 125, so it
        // is off.
        if (timeLabel.height + descLabel.height + 5 >= 140)
        {
            scrollView.canDraggable = true;
        }
        else {
            scrollView.canDraggable = false;
        }


        awardTableView.SetCellData(WonderActivityUtil.themeVO.awardList);
        awardTableView.ResetPosition();

    }
}
