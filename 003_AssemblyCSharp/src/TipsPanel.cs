/*
 * A singleton tooltip window, created on demand on a new GameObject. ShowWindow calls show() and
 * then stores the title, content, size, font size, position and color flag. OnStart and
 * OnLaterStart read these values to build the labels and place the window. The body label sits in
 * a soft-clipped, draggable panel sized from the window. Clicking the parent object destroys the
 * window, and destroy clears the text.
 */
using System;
using UnityEngine;
using ProtoBuf;
using AssemblyCSharp;

public class TipsPanel:Window
{
    private UILabel titleLabel;
    private UILabel infoLabel;

    private string titleStr ;
    private String contentStr;


    private UIEventListener listener;
    private static TipsPanel instance;

    private int width ;
    private int height ;
    private int fontSize;
    private Vector3 location;
    private bool isNeedColor;
    public UILabel.Effect effectStyle = UILabel.Effect.Shadow;

    public static TipsPanel getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject();
            instance = go.AddComponent<TipsPanel>();
            go.name = "TipsPanel";
        }
        return instance;
    }
    protected override void OnLaterStart()
    {
        base.OnLaterStart();

        updateReaderQ(3420);

        // The stored position is used only when both x and y are non-zero; for example (0, 120)
        // leaves the window where it is.
        if (location.x != 0 && location.y != 0)
        {
            setLocation(location.x, location.y,-10);
        }
    }
    protected override void OnStart()
    {
        base.OnStart();
        // The close button is hidden; a click on the parent closes the window instead.
        btnClose.gameObject.SetActive(false);

        setBGStyle("cellbg1");
        setSize(width, height);
        InitUI();
        if (gameObject.transform.parent != null)
        {
            listener = UIEventListener.Get(gameObject.transform.parent.gameObject);
            // Assigns the handler rather than adding it, which replaces any other click handler on
            // the parent.
            listener.onClick = onClick;
        }
        // Sets the parent's local position to (0, 0, -800) three times within the first 0.1
        // seconds.
        Invoke("changeZ", 0.05f);
        Invoke("changeZ", 0.08f);
        Invoke("changeZ", 0.1f);
    }

    void changeZ()
    {
        getParent().transform.localPosition = new Vector3(0, 0, -800);
    }

    void onClick(GameObject go)
    {
        // Unhooked before destroy, so further clicks on the parent no longer reach this window.
        listener.onClick = null;
        if (isShow) { destroy(); }
    }

    private void InitUI()
    {
        titleLabel = UICreate.createBlackLabel(this.content, titleStr, 135, 25, 100, 30, 20);
        titleLabel.pivot = UIWidget.Pivot.Center;
        titleLabel.fontSize = 22;
        titleLabel.name = "title";
        titleLabel.transform.localPosition = new Vector3(+width / 2, 25f, 0);

        infoLabel = UICreate.createLabel(content, contentStr, 25, 0, width - 30, 30, 20);
        infoLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        infoLabel.pivot = UIWidget.Pivot.TopLeft;
        infoLabel.effectStyle = effectStyle;
        // Resets to Shadow after use, so a custom effectStyle applies to one window build only.
        effectStyle = UILabel.Effect.Shadow;
        infoLabel.alignment = NGUIText.Alignment.Left;
        // isNeedColor, which defaults to true in ShowWindow, gives black text with no effect and
        // overrides effectStyle.
        if (isNeedColor)
        {
            infoLabel.color = Color.black;

            infoLabel.effectStyle = UILabel.Effect.None;
        }

        infoLabel.spacingY = 8;
        infoLabel.fontSize = fontSize;
        infoLabel.name = "InfoLabel";
        infoLabel.width = width - 35;
        // Without a title the body moves up to y 25.
        infoLabel.transform.localPosition = new Vector3(25f, titleStr == "" ? 25 : 0, 0f);
        infoLabel.gameObject.AddComponent<HreflLabel>();

        panel = infoLabel.gameObject.AddComponent<UIPanel>();
        panel.depth = getParentDepth() + 5;
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        // Example with height 230 and a title: area_y = -115 + 35 + 2 = -78 and area_h = 160;
        // without a title: -115 + 20 + 2 = -93 and 190.
        float area_y = -height / 2 + (titleStr == "" ? 40 : 70) / 2 + 2;
        float area_h = height - (titleStr == "" ? 40 : 70);
        panel.baseClipRegion = new Vector4(infoLabel.width / 2, area_y, infoLabel.width, area_h);
        panel.clipOffset = Vector2.zero;

        dragPanel = infoLabel.gameObject.AddComponent<UIDraggablePanel>();
        dragPanel.scale = Vector3.up;
        // Dragging is off when the text fits inside the clip area.
        dragPanel.disableDragIfFits = true;
        infoLabel.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = dragPanel;
    }
    private UIPanel panel;
    private UIDraggablePanel dragPanel;
    public void ShowWindow(String content, string title = "", int w = 350, int h = 230, int fontSize = 20,int x=0,int y=0,bool isNeedColor = true)
    {

        show();

        this.titleStr = title;
        this.contentStr = content;
        this.width = w;
        this.height = h;

        this.fontSize = fontSize;

        this.location = new Vector3(x, y);
        this.isNeedColor = isNeedColor;
    }
    public override void destroy()
    {
        base.destroy();

        if (titleLabel != null)
        {
            titleLabel.text = "";
            titleLabel = null;
        }

        if (infoLabel != null)
        {
            infoLabel.text = "";
            infoLabel = null;
        }

        titleStr = "";
        w = 350;
        h = 230;
        contentStr = "";
    }
}
