/*
 * A fixed 311 by 190 popup shows two reward amounts and a rank sentence, and closes either through
 * its button or by itself after a five-second countdown. getInstance lazily creates the one shared
 * instance on a new GameObject, and Unity later runs Start, which builds the widgets and then
 * centres the popup. showWindow stores the values and calls updateUI. If the widgets do not exist
 * yet, updateUI skips them, and the call from initUI fills them in later from the stored fields.
 * Each updateUI call restarts the countdown, whose last tick closes the window through the same
 * path as a click.
 */
using System;

using UnityEngine;


public class AreaReward : Popup
{
    private UISlicedSprite bg;
    private UILabel desclabel;
    private static AreaReward instance;
    private UISprite mapBg;
    private Button btn;

    private UILabel animalabel;
    private UILabel explabel;

    private int _rank;

    private UISprite bindCopperIcon;
    private UISprite lingliIcon;
    /// <summary>
    /// Length of the countdown in seconds; updateUI copies it into currentCount on every refresh.
    /// </summary>
    private int totalCounts = 5;
    private int currentCount = 0;

    private Boolean _isSuccess = false;
    private int _anima = 0;
    private int _exp = 0;

    void Start()
    {
        // Set before initUI because the background size and the centring in OnLaterStart both read
        // w and h.
        w = 311;
        h = 190;
        initUI();
        OnLaterStart();
    }

    private void initUI()
    {
        gameObject.name = "AreaReward";
        gameObject.transform.localScale = Vector3.one;

        bg = NGUITools.AddWidget<UISlicedSprite>(gameObject);
        bg.depth = 0;
        bg.pivot = UIWidget.Pivot.TopLeft;
        bg.name = "Background";
        // Uses the first of the three atlases that contains "cellbg1"; if none does, the sprite
        // keeps whatever atlas it was created with.
        if (MyUISettings.atlas.GetSprite("cellbg1") != null) bg.atlas = MyUISettings.atlas;
        else if (MyUISettings.atlas2.GetSprite("cellbg1") != null) bg.atlas = MyUISettings.atlas2;
        else if (MyUISettings.atlas3.GetSprite("cellbg1") != null) bg.atlas = MyUISettings.atlas3;
        bg.spriteName = "cellbg1";
        bg.transform.localScale = new Vector3(1, 1, 1);
        bg.SetDimensions(w, h);
        bg.transform.localPosition = Vector3.zero;

        desclabel = UICreate.createLabel(gameObject, "", 25, 33, 100, 30, 20);
        desclabel.name = "desclabel";
        desclabel.text = "";
        desclabel.pivot = UIWidget.Pivot.Center;
        desclabel.overflowMethod = UILabel.Overflow.ClampContent;
        desclabel.depth = 2;
        desclabel.SetDimensions(240, 100);

        desclabel.transform.localPosition = new Vector3(155, -66, 0);
        desclabel.effectStyle = UILabel.Effect.None;
        desclabel.color = HtmlUtil.fontBule;


        animalabel = UICreate.createLabel(gameObject, "", 25, 33, 100, 30, 20);
        animalabel.name = "animalabel";
        animalabel.text = "1000";
        animalabel.pivot = UIWidget.Pivot.Center;
        animalabel.depth = 2;
        animalabel.transform.localPosition = new Vector3(209, -115, 0);



        explabel = UICreate.createLabel(gameObject, "", 25, 33, 100, 30, 20);
        explabel.name = "explabel";
        explabel.text = "5000";
        explabel.pivot = UIWidget.Pivot.Center;
        explabel.depth = 2;
        explabel.transform.localPosition = new Vector3(97, -115, 0);


        btn = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 24);
        btn.setText(LanUtil.getValue(101633));
        btn.setLocation(157, -161, -10);
        btn.setSize(100, 45);
        btn.isClickSound = false;
        btn.setDepth(2);
        btn.onClick = new UIEventListener.VoidDelegate(onBtnClick);
        btn.effectStyle(UILabel.Effect.None, new Color(0.3764706f, 0.14117648f, 0f, 1f));


        bindCopperIcon = UICreate.createUISprite(gameObject, "money_0", 48, -115);
        bindCopperIcon.depth = 2;
        lingliIcon = UICreate.createUISprite(gameObject, "lingli", 161, -115);
        lingliIcon.depth = 1;

        // Fills the new labels from values that showWindow may have stored before Start ran.
        updateUI();
    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();

        // Integer halves shift the top-left-pivoted popup so its centre sits on the parent origin:
        // 311/2 = 155 and 190/2 = 95, giving (-155, 95, -250).
        gameObject.transform.localPosition = new Vector3(-w / 2, h / 2, -250);
    }

    public void showWindow(int anima,int exp,int rank)
    {
        show();
        
        _anima = anima;
        _exp = exp;
        _rank = rank;

        // Runs after the fields are set so the labels and the countdown use the new values.
        updateUI();
    }

    private void updateUI()
    {
        if (btn != null)
        {
            // Resetting here means reopening the popup always starts again from the full count.
            currentCount = totalCounts;
            btn.setText(String.Format(LanUtil.getValue("101627"), currentCount));

            // Cancelling first keeps repeated calls from stacking several timers, which would drop
            // the count more than once per second.
            CancelInvoke("count");
            // First tick after one second, then one each second: with 5, the text reads 5, 4, 3,
            // 2, 1, 0, and the window closes on the fifth tick.
            InvokeRepeating("count", 1, 1);
        }

        if (animalabel != null)
        {
            animalabel.text = _anima.ToString();
        }

        if (explabel != null)
        {
            explabel.text = _exp.ToString();
        }

        if (desclabel != null)
        {
            desclabel.text = String.Format(LanUtil.getValue("101632"), _rank);
        }
    }

    private void count()
    {
        // Each tick lowers the count and redraws the button text before the zero check, so the
        // text shows 0 on the closing tick.
        currentCount--;
        btn.setText(String.Format(LanUtil.getValue("101627"), currentCount));
        if (currentCount > 0)
        {

        }
        else
        {
            // Holds the count at zero and stops ticking before closing, so no further tick runs
            // during teardown.
            currentCount = 0;
            CancelInvoke("count");

            // Closes through the same handler as a button click; the argument is unused there.
            onBtnClick(null);
        }
    }

    void onBtnClick(GameObject gameObject)
    {
        destroy();
    }


    public override void destroy()
    {
        // Stops the countdown before the base teardown so no scheduled tick reaches the button
        // after the window is gone.
        CancelInvoke("count");
        base.destroy();
    }

    /// <summary>
    /// Creates the component only when no instance exists yet; later calls return the same one.
    /// </summary>
    public static AreaReward getInstance()
    {
        if (instance == null)
        {
            GameObject gameObject = new GameObject();
            instance = gameObject.AddComponent<AreaReward>();
            gameObject.name = "AreaReward";
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
        }
        return instance;
    }
}
