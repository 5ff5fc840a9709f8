/*
 * Shows a three-column wheel picker for a value of up to three digits: the left, middle and right
 * columns hold hundreds, tens and units. Each column is a vertical NGUI scroll view over ten cells
 * 0–9 spaced 80 units apart. showWindow stores the maximum and the callbacks, OnStart builds the
 * columns and springs them to show the maximum, and every drag end schedules changePage.
 * changePage reads the three scroll offsets back into the static selectValue, clamped to the
 * maximum. Confirm invokes callback and then destroy, which fires closeBack, resets the panels and
 * clears the statics, so callers must read selectValue inside callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 滚轮展示的数值的最大值 最小值默认0
/// </summary>
public class NumberWheel : Window
{
    public delegate void ConfirmCallback();
    /// <summary>
    /// Read by SetData and changePage; showWindow must set it before OnStart runs, otherwise the
    /// wheel starts at 0 and every selection clamps to 0.
    /// </summary>
    private int maxNumber;
    private int minNumber;
    /// <summary>
    /// Static and shared; destroy resets it to 0 after the callbacks have run.
    /// </summary>
    public static int selectValue;
    public static NumberWheel.ConfirmCallback callback;
    public static NumberWheel.ConfirmCallback closeBack;
    public static NumberWheel instance;
    private GameObject leftPanel;
    private GameObject leftGrid;
    private GameObject middlePanel;
    private GameObject middleGrid;
    private GameObject rightPanel;
    private GameObject rightGrid;
    private Button sureBtn;
    private UISprite wheelBg;
    private UIPanel uipLeft;
    private UIPanel uipMiddle;
    private UIPanel uipRight;

    public NumberWheel()
    {
        this.isDispose = true;
    }

    protected override void OnStart()
    {
        gameObject.name = "numberWheel";
        initUI();
        // SetData needs the panels and UIPanel references that initUI creates.
        SetData();
    }

    protected override void OnLaterStart()
    {
        base.OnLaterStart();
        updateReaderQ(3420);
        setPanelLocation(new Vector3(0f, 0f, -150f));
        this.setLocation(-w / 2, h / 2, -400f);
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void initUI()
    {
        setSize(325, 225);
        setBGStyle("cellbg1");
        this.leftPanel = new GameObject();
        leftPanel.transform.parent = content.transform;
        // NGUI's UIScrollView requires a UIPanel, so adding it also adds the UIPanel that
        // resetLocationLeft and the depth line fetch.
        UIScrollView sv1 = leftPanel.AddComponent<UIScrollView>();
        sv1.movement = UIScrollView.Movement.Vertical;
        leftPanel.name = "leftPanel";
        this.resetLocationLeft();
        leftPanel.GetComponent<UIPanel>().depth = getParentDepth() + 1;

        this.middlePanel = new GameObject();
        middlePanel.transform.parent = content.transform;
        UIScrollView sv2 = middlePanel.AddComponent<UIScrollView>();
        sv2.movement = UIScrollView.Movement.Vertical;
        middlePanel.name = "middlePanel";
        this.resetLocationmiddle();
        middlePanel.GetComponent<UIPanel>().depth = getParentDepth() + 1;

        this.rightPanel = new GameObject();
        rightPanel.transform.parent = content.transform;
        UIScrollView sv3 = rightPanel.AddComponent<UIScrollView>();
        sv3.movement = UIScrollView.Movement.Vertical;
        rightPanel.name = "rightPanel";
        this.resetLocationRight();
        rightPanel.GetComponent<UIPanel>().depth = getParentDepth() + 1;

        this.wheelBg = UICreate.createUISprite(content, "defaultBaseboard2", 163, -30);
        this.wheelBg.SetDimensions(300, 135);
        this.wheelBg.depth = 0;
        this.wheelBg.name = "bgSprite";

        // Reuses the wheelBg field, which ends up holding this second sprite; the first stays in
        // the hierarchy without a reference.
        this.wheelBg = UICreate.createUISprite(content, "defaultBaseboard6", 160, -25);
        this.wheelBg.SetDimensions(275, 90);
        this.wheelBg.depth = 0;
        this.wheelBg.name = "wheelBg";

        this.sureBtn = UICreate.createButton(content, "button", 0, 0, 125, 60, 24);
        this.sureBtn.setText(LanUtil.getValue(11));
        this.sureBtn.setLocation(160, -132, -10);
        this.sureBtn.name = "sureBtn";
        this.sureBtn.onClick = this.onClickHandler;
    }

    private void SetData()
    {
        // Splits maxNumber into digits and springs each column so that digit is in view: 357 gives
        // 3, 5 and 7 and panel y values 245, 405 and 565. Values above 999 give a hundreds digit
        // above 9, past the last cell.
        int hundreds = maxNumber / 100;
        int tens = maxNumber % 100 / 10;
        int units = maxNumber % 100 % 10;
        if (leftPanel != null)
            SpringPanel.Begin(uipLeft.gameObject, new Vector3(30, 5 + 80 * hundreds, 0), 15f);
        if (middlePanel != null)
            SpringPanel.Begin(uipMiddle.gameObject, new Vector3(125, 5 + 80 * tens, 0), 15f);
        if (rightPanel != null)
            SpringPanel.Begin(uipRight.gameObject, new Vector3(215, 5 + 80 * units, 0), 15f);
        // Matches the position shown before any drag, so confirming right away returns maxNumber.
        NumberWheel.selectValue = maxNumber;
    }

    private void onClickHandler(UnityEngine.GameObject go)
    {
        // destroy runs after this and fires closeBack too, then clears selectValue, so both
        // callbacks run on confirm.
        if (NumberWheel.callback != null)
        {
            NumberWheel.callback();
        }
        this.destroy();
    }

    /// <summary>
    /// 重置左侧滚动的数值显示
    /// </summary>
    private void resetLocationLeft()
    {
        leftPanel.transform.localPosition = new Vector3(35, 5, 0);
        leftPanel.transform.localScale = Vector3.one;
        uipLeft = leftPanel.GetComponent<UIPanel>();
        // The soft clip region, about one 70x80 cell in size, leaves a single digit visible per
        // column.
        uipLeft.clipping = UIDrawCall.Clipping.SoftClip;
        uipLeft.baseClipRegion = new Vector4(33, -30, 74, 82);
        uipLeft.clipSoftness = new Vector2(1, 1);
        leftGrid = new GameObject();
        UIGrid grid = leftGrid.AddComponent<UIGrid>();
        grid.cellWidth = 70;
        grid.cellHeight = 80;
        grid.arrangement = UIGrid.Arrangement.Vertical;
        leftGrid.name = "leftGrid";
        leftGrid.transform.parent = leftPanel.transform;
        leftGrid.transform.localPosition = new Vector3(0f, -30, -1);
        leftGrid.transform.localScale = Vector3.one;
        // UICenterOnChild snaps the grid so a cell is centred when a drag ends, which lets
        // changePage match positions to within 5 units.
        UICenterOnChild cocLeft = leftGrid.AddComponent<UICenterOnChild>();
        UIScrollView uipScrollLeft = leftPanel.GetComponent<UIScrollView>();
        // Combines rather than replaces, so any handler already on the scroll view keeps running;
        // the same DragFinishedEvent is attached to all three columns.
        uipScrollLeft.onDragFinished = (UIScrollView.OnDragFinished)Delegate.Combine(uipScrollLeft.onDragFinished, new UIScrollView.OnDragFinished(DragFinishedEvent));

        // Children are named 0–9 and the vertical grid spaces them 80 apart; with the panel
        // starting at y = 5 this gives the 5 + 80 * i positions used in SetData and changePage.
        for (int i = 0; i < 10; i++)
        {
            CreateNumberWheel(leftGrid, leftPanel, i.ToString());
        }
    }

    /// <summary>
    /// 重置中间滚动的数值显示
    /// </summary>
    private void resetLocationmiddle()
    {
        // Same setup as the left column except for the x position 125; the right column uses 215.
        middlePanel.transform.localPosition = new Vector3(125, 5, 0);
        middlePanel.transform.localScale = Vector3.one;
        uipMiddle = middlePanel.GetComponent<UIPanel>();
        uipMiddle.clipping = UIDrawCall.Clipping.SoftClip;
        uipMiddle.baseClipRegion = new Vector4(33, -30, 74, 82);
        uipMiddle.clipSoftness = new Vector2(1, 1);
        middleGrid = new GameObject();
        UIGrid grid = middleGrid.AddComponent<UIGrid>();
        grid.cellWidth = 70;
        grid.cellHeight = 80;
        grid.arrangement = UIGrid.Arrangement.Vertical;
        middleGrid.name = "middleGrid";
        middleGrid.transform.parent = middlePanel.transform;
        middleGrid.transform.localPosition = new Vector3(0f, -30, -1);
        middleGrid.transform.localScale = Vector3.one;
        UICenterOnChild cocMiddle = middleGrid.AddComponent<UICenterOnChild>();
        UIScrollView uipScrollmiddle = middlePanel.GetComponent<UIScrollView>();
        uipScrollmiddle.onDragFinished = (UIScrollView.OnDragFinished)Delegate.Combine(uipScrollmiddle.onDragFinished, new UIScrollView.OnDragFinished(DragFinishedEvent));

        for (int i = 0; i < 10; i++)
        {
            CreateNumberWheel(middleGrid, middlePanel, i.ToString());
        }
    }

    /// <summary>
    /// 重置右侧滚动的数值显示
    /// </summary>
    private void resetLocationRight()
    {
        rightPanel.transform.localPosition = new Vector3(215, 5, 0);
        rightPanel.transform.localScale = Vector3.one;
        uipRight = rightPanel.GetComponent<UIPanel>();
        uipRight.clipping = UIDrawCall.Clipping.SoftClip;
        uipRight.baseClipRegion = new Vector4(33, -30, 74, 82);
        uipRight.clipSoftness = new Vector2(1, 1);
        rightGrid = new GameObject();
        UIGrid grid = rightGrid.AddComponent<UIGrid>();
        grid.cellWidth = 70;
        grid.cellHeight = 80;
        grid.arrangement = UIGrid.Arrangement.Vertical;
        rightGrid.name = "rightGrid";
        rightGrid.transform.parent = rightPanel.transform;
        rightGrid.transform.localPosition = new Vector3(0f, -30, -1);
        rightGrid.transform.localScale = Vector3.one;
        UICenterOnChild cocRight = rightGrid.AddComponent<UICenterOnChild>();
        UIScrollView uipScrollRight = rightPanel.GetComponent<UIScrollView>();
        uipScrollRight.onDragFinished = (UIScrollView.OnDragFinished)Delegate.Combine(uipScrollRight.onDragFinished, new UIScrollView.OnDragFinished(DragFinishedEvent));

        for (int i = 0; i < 10; i++)
        {
            CreateNumberWheel(rightGrid, rightPanel, i.ToString());
        }
    }

    /// <summary>
    /// 创建滚动的数值
    /// </summary>
    private void CreateNumberWheel(GameObject parent, GameObject panel, string num)
    {
        GameObject go = UICreate.createGameObject(parent, 0, 0, 0);
        go.name = num;
        go.transform.localPosition = new Vector3(0f, 32, 0);
        // The collider, sized like the cell, receives the touch; UIDragScrollView then forwards
        // the drag to the column's scroll view.
        BoxCollider boxCollider = go.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(70, 80, 0);
        boxCollider.center = new Vector3(31f, 0f, 0f);
        UISlicedSprite wheel = UICreate.createSlicedSprite(go, "wheelBg", MyUISettings.atlas3, 0, 0, -0.01f);
        wheel.name = "bg";
        wheel.pivot = UIWidget.Pivot.Left;
        wheel.SetDimensions(70, 80);
        wheel.transform.localPosition = Vector3.zero;
        UILabel tf = UICreate.createLabel(go, num, 18, 0, 100, 30, 20);
        tf.fontSize = 50;
        UIDragScrollView uidsc = go.AddComponent<UIDragScrollView>();
        uidsc.scrollView = panel.GetComponent<UIScrollView>();
    }

    private void DragFinishedEvent()
    {
        // 735 is past the last cell (digit 9 sits at 5 + 80 * 9 = 725), so an overscrolled column
        // springs back to digit 0.
        if (leftPanel.transform.localPosition.y >= 735f)
            SpringPanel.Begin(uipLeft.gameObject, new Vector3(35, 5, 0), 25f);
        if (middlePanel.transform.localPosition.y >= 735f)
            SpringPanel.Begin(uipMiddle.gameObject, new Vector3(125, 5, 0), 25f);
        if (rightPanel.transform.localPosition.y >= 735f)
            SpringPanel.Begin(uipRight.gameObject, new Vector3(215, 5, 0), 25f);
        // changePage runs half a second later, after the springs begun on drag end have had time
        // to move the panels.
        Invoke("changePage", 0.5f);
    }

    private void changePage()
    {
        Transform tran1 = leftPanel.transform;
        float currentL = DataUtils.absFloat(tran1.localPosition.y);
        Transform tran2 = middlePanel.transform;
        float currentM = DataUtils.absFloat(tran2.localPosition.y);
        Transform tran3 = rightPanel.transform;
        float currentR = DataUtils.absFloat(tran3.localPosition.y);
        // A column whose position is not within 5 units of any cell keeps its digit at 0.
        // Positions 85, 245 and 405 give 1, 3 and 5, so num is 135; with maxNumber 120,
        // selectValue becomes 120.
        int hundreds = 0, tens = 0, units = 0, num = 0;
        for (int i = 0; i < 10; i++)
        {
            if (DataUtils.absFloat(DataUtils.absInt((5 + 80 * i)) - currentL) < 5f)
            {
                hundreds = i;
            }
            if (DataUtils.absFloat(DataUtils.absInt((5 + 80 * i)) - currentM) < 5f)
            {
                tens = i;
            }
            if (DataUtils.absFloat(DataUtils.absInt((5 + 80 * i)) - currentR) < 5f)
            {
                units = i;
            }
        }
        num = hundreds * 100 + tens * 10 + units;
        NumberWheel.selectValue = num;
        if (num > maxNumber)
        {
            NumberWheel.selectValue = maxNumber;
        }
    }

    /// <summary>
    /// Stores the range and callbacks before show(); both callbacks are static, so a second
    /// showWindow replaces the first caller's handlers.
    /// </summary>
    public void showWindow(int max, int min, NumberWheel.ConfirmCallback _callback = null, NumberWheel.ConfirmCallback _closeBack = null)
    {
        maxNumber = max;
        minNumber = min;
        callback = _callback;
        closeBack = _closeBack;
        gameObject.name = "numberWheel";
        show();
    }

    private void onCancelBtnClick(UnityEngine.GameObject gameObject)
    {
        this.destroy();
    }

    private void resetAllNumber()
    {
        // Only leftPanel is tested; initUI creates the three panels together.
        if (leftPanel != null)
        {
            // Returns each column to y = 5, which shows digit 0.
            leftPanel.transform.localPosition = new Vector3(30, 5, 0);
            UIPanel leftup = leftPanel.GetComponent<UIPanel>();
            leftup.baseClipRegion = new Vector4(33, -30, 74, 82);
            middlePanel.transform.localPosition = new Vector3(125, 5, 0);
            UIPanel middleup = middlePanel.GetComponent<UIPanel>();
            middleup.baseClipRegion = new Vector4(33, -30, 74, 82);
            rightPanel.transform.localPosition = new Vector3(215, 5, 0);
            UIPanel rightup = rightPanel.GetComponent<UIPanel>();
            rightup.baseClipRegion = new Vector4(33, -30, 74, 82);
        }
    }

    public override void destroy()
    {
        // closeBack fires on every destroy, whether it comes from confirm or elsewhere, before the
        // statics are cleared.
        if (NumberWheel.closeBack != null)
        {
            NumberWheel.closeBack();
        }
        resetAllNumber();
        NumberWheel.callback = null;
        NumberWheel.closeBack = null;
        NumberWheel.selectValue = 0;
        base.destroy();
    }

    public static NumberWheel getInstance()
    {
        // Lazily creates a GameObject carrying the window and returns the stored component on
        // later calls.
        if (NumberWheel.instance == null)
        {
            GameObject go = new GameObject();
            NumberWheel.instance = go.AddComponent<NumberWheel>();
            go.name = "NumberWheel";
        }
        return NumberWheel.instance;
    }
}
