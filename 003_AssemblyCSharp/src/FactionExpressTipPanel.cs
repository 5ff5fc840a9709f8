/*
 * A lazily created single panel on the main UI that shows time left and progress. GetInstance
 * builds it on the first call, and SetData rewrites both labels from localized templates.
 * DestroySubviews clears the static instance and destroys the GameObject, so the next GetInstance
 * builds a new panel.
 */
using UnityEngine;

public class FactionExpressTipPanel : MonoBehaviour
{
    private UISprite bgSprite;
    private UILabel timeLabel;
    private UILabel progressLabel;

    private static FactionExpressTipPanel instance;
    public static FactionExpressTipPanel GetInstance()
    {
        if(instance == null)
        {
            instance = UICreate.create<FactionExpressTipPanel>(DataUtils.getMainUIGo, 25, 396);
            instance.gameObject.name = "FactionExpressTipPanel";
            instance.CreateSubviews();
        }

        return instance;
    }

    private void CreateSubviews()
    {
        bgSprite = UICreate.createUISprite(gameObject, "task_cell_bg", 0, 0);
        bgSprite.SetDimensions(240, 80);
        bgSprite.transform.localPosition = new Vector3(159, -110, 2);
        bgSprite.name = "BgSprite";
        bgSprite.depth = NGUITools.CalculateNextDepth(gameObject);

        // Both labels are children of bgSprite, so they move with it and take depths above it.
        timeLabel = UICreate.createLabel(bgSprite.gameObject, "label"
            , 0, 0, 100, 30, 20);

        timeLabel.depth = NGUITools.CalculateNextDepth(bgSprite.gameObject);
        timeLabel.name = "TimeLabel";
        timeLabel.pivot = UIWidget.Pivot.Center;
        timeLabel.transform.localPosition = new Vector3(0, 10, 0);
        // Until SetData runs, the time shows as "0:0" and the progress as 0.
        timeLabel.text = string.Format(LanUtil.getValue(102425), "0:0");
        timeLabel.color = Color.white;

        progressLabel = UICreate.createLabel(bgSprite.gameObject, string.Format(LanUtil.getValue(102426), 0), 0, 0, 100, 30, 20);
        progressLabel.depth = NGUITools.CalculateNextDepth(bgSprite.gameObject);
        progressLabel.name = "ProgressLabel";
        progressLabel.pivot = UIWidget.Pivot.Center;
        progressLabel.transform.localPosition = new Vector3(0, -20, 0);
        progressLabel.color = Color.white;
    }

    public void SetData(int leftTime, int progerss)
    {
        // leftTime is passed through TimeTransform.transSeconds5 before formatting; progerss is
        // inserted as is.
        timeLabel.text = string.Format(LanUtil.getValue(102425), TimeTransform.getInstance().transSeconds5(leftTime));
        progressLabel.text = string.Format(LanUtil.getValue(102426), progerss);
    }

    public void DestroySubviews()
    {
        bgSprite = null;
        instance = null;
        Destroy(gameObject);
    }
}
