/*
 * A small window that shows one formatted line with a seconds counter, ticking down once per
 * second until it reaches 0. The proxy calls showWindow with the server's left time. setText holds
 * the text until initUI has built the label.
 */
using UnityEngine;

public class FactionFightingCountDownWindow : Window
{
    public static FactionFightingCountDownWindow instance;
    private UILabel desLabel;
    private int time;
    private string descString = "";

    public FactionFightingCountDownWindow()
    {
    }

    protected override void OnStart()
    {
        initUI();
        setBGStyle("cellbg1");
    }

    private void initUI()
    {
        setSize(300, 100);

        desLabel = UICreate.createLabel(content,"label" , 0, 0, 100, 30, 20);
        desLabel.text = descString;
        desLabel.name = "desLabel";
        desLabel.pivot = (UIWidget.Pivot.Left);
        desLabel.multiLine = true;
        desLabel.lineWidth = 250;
        desLabel.transform.localPosition = new Vector3(25, 0, 0);
    }

    public void showWindow(int leftTime)
    {
        show();
        setCountDown(leftTime);
    }

    /// <summary>
    /// A new value replaces time at once, but a tick starts only when none is running. Example: 3
    /// shows 3, then 2, 1 and 0; the fourth tick finds 0, cancels and shows 0 again.
    /// </summary>
    private void setCountDown(int sec)
    {
        time = sec;
        if (time > 0)
        {
            setText(string.Format(LanUtil.getValue("100809"), time));
        }
        if (time > 0 && !IsInvoking("countDown"))
        {
            // CancelInvoke removes every pending Invoke on this component, not just countDown.
            stopCountDown();
            InvokeRepeating("countDown", 1, 1);
        }
    }

    private void countDown()
    {
        if (time <= 0)
        {
            stopCountDown();
        }
        else
        {
            time--;
        }

        setText(string.Format(LanUtil.getValue("100809"), time));
    }

    private void stopCountDown()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Before initUI the label does not exist, so the text is stored in descString and applied when
    /// the label is created.
    /// </summary>
    public void setText(string str)
    {
        if (desLabel != null)
            desLabel.text = str;
        else
            descString = str;
    }

    public static FactionFightingCountDownWindow getInstance()
    {
        if (instance == null)
        {
            GameObject gameObj = new GameObject();
            instance = gameObj.AddComponent<FactionFightingCountDownWindow>();
            gameObj.name = "FactionFightingCountDownWindow";
        }
        return instance;
    }
}
