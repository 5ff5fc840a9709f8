/// <summary>
/// Simple horizontal progress bar.
/// </summary>
public class LoadProgressBarC : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Uniform scale of the whole bar, from calWinScale for a 1136x640 layout, raised to 1 when
    /// smaller.
    /// </summary>
    private float scale;
    /// <summary>
    /// Background sprite used as the progress bar.
    /// </summary>
    public UISlicedSprite bg;

    /// <summary>
    /// Foreground sprite that will be resized based on the current value.
    /// </summary>
    protected UISlicedSprite fg;

    protected UISprite tipBg;
    private UISprite leftIcon;
    private UISprite rightIcon;

    protected UILabel label;
    private UIPanel maskpl;
    private int _depth = 0;
    /// <summary>
    /// _value is the foreground width in pixels, not a percentage; _max is that width at 100
    /// percent and also sizes and places the label.
    /// </summary>
    int _value = 0;
    int _max = 500;
    /// <summary>
    /// Holds text given to setText before the label exists; createChildren reads the "label" entry,
    /// which Start makes sure is present.
    /// </summary>
    System.Collections.Generic.Dictionary<string, object> obj = new System.Collections.Generic.Dictionary<string, object>();

    void Start()
    {
        StartCoroutine(loadAtlas("autoUpdate"));
        if (!obj.ContainsKey("label"))
        {
            obj["label"] = string.Empty;
        }
        if (MyUISettings.atlasAutoUpdate == null)
        {
            // The atlas loads asynchronously, so createChildren is polled every 10 ms. It returns
            // early until MyUISettings.atlasAutoUpdate is set, then cancels the polling itself.
            InvokeRepeating("createChildren", 0.01f, 0.01f);
        }
        else createChildren();
    }

    System.Collections.IEnumerator loadAtlas(string name)
    {
        string url = UrlManagerC.ResourcesRootPath(string.Empty) + "/" + "uiatlas" + "/" + UrlManagerC.getTypeByPlatForm(name);
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsWebPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
        {
            url = UrlManagerC.GetServerFilePath("/" + "uiatlas" + "/" + UrlManagerC.getTypeByPlatForm(name));
        }
        else if (!System.IO.File.Exists(url))
        {
            url = UrlManagerC.GetInlayFilePath("blcsResources" + "/" + "uiatlas" + "/" + UrlManagerC.getTypeByPlatForm(name));
        }
        else if (System.IO.File.Exists(url))
        {
            url = "file://" + url;
        }
        UnityEngine.WWW download = new UnityEngine.WWW(url);
        download.threadPriority = UnityEngine.ThreadPriority.High;
        yield return download;
        if (download.error == null)
        {
            MyUISettings.atlasAutoUpdate = download.assetBundle.Load(name, typeof(UIAtlas)) as UIAtlas;
            // Unload(false) frees the bundle but keeps the loaded atlas in the shared MyUISettings
            // slot.
            download.assetBundle.Unload(false);
        }
        else
        {
            // After a download error the load starts over with the same name, and createChildren
            // keeps polling until one attempt fills the slot.
            StartCoroutine(loadAtlas("autoUpdate"));
        }
    }

    protected void createChildren()
    {
        if (MyUISettings.atlasAutoUpdate == null) { return; }
        // Stops the 10 ms polling from Start, so the children are built once.
        CancelInvoke();
        // Example: on a 1920x1080 screen the result is 1080/640 = 1.6875; on 960x640 it is about
        // 0.845, which the next line raises to 1.
        scale = MainWinUtil.calWinScale(1136, 640, true, UnityEngine.Screen.width, UnityEngine.Screen.height);
        if (scale < 1) scale = 1;
        transform.localScale = UnityEngine.Vector3.one * scale;

        // Create the background
        UnityEngine.GameObject barGo = gameObject;
        bg = NGUITools.AddWidget<UISlicedSprite>(barGo);
        bg.name = "Background";
        bg.pivot = UIWidget.Pivot.Left;
        bg.atlas = MyUISettings.atlasAutoUpdate;
        bg.spriteName = "progressBar_bg4";
        bg.transform.localPosition = UnityEngine.Vector3.zero;
        bg.transform.localScale = UnityEngine.Vector3.one;
        bg.SetDimensions(605, 39);
        // Create the foreground
        fg = NGUITools.AddWidget<UISlicedSprite>(barGo);
        fg.name = "Foreground";
        fg.pivot = UIWidget.Pivot.Left;
        fg.atlas = MyUISettings.atlasAutoUpdate;
        fg.spriteName = "progressBar_fg4";
        // fg starts 53 px right of the background's left edge and grows rightward with _value, so
        // a value set before this point is already shown.
        fg.transform.localPosition = new UnityEngine.Vector3(53f, 0f, 0f);
        fg.transform.localScale = UnityEngine.Vector3.one;
        fg.SetDimensions(_value, 15);

        UnityEngine.GameObject maskGo = UICreateC.createGameObject(barGo, 0, 0, 0);
        maskpl = maskGo.AddComponent<UIPanel>();
        maskpl.clipping = UIDrawCall.Clipping.SoftClip;
        // Soft clip centred at x 507, 900 wide and 50 high, with 2 px soft edges; tipBg sits under
        // this panel, so only that band of it is drawn.
        maskpl.clipRange = new UnityEngine.Vector4(507, 0, 900, 50);
        maskpl.clipSoftness = new UnityEngine.Vector2(2, 2);
        maskpl.clipOffset = UnityEngine.Vector2.zero;
        // Tip background
        tipBg = UICreateC.createUISprite(maskGo, "progressBar_tip4", 0, 0, null, MyUISettings.atlasAutoUpdate);
        tipBg.name = "tipBg";
        tipBg.pivot = UIWidget.Pivot.Right;
        tipBg.spriteName = "progressBar_tip4";
        // The tip follows the right end of the foreground.
        tipBg.transform.localPosition = new UnityEngine.Vector3(_value + 60, 3, 0f);
        tipBg.transform.localScale = UnityEngine.Vector3.one;
        tipBg.SetDimensions(132, 104);
        tipBg.depth = 2;
        label = NGUITools.AddWidget<UILabel>(barGo);
        label.fontSize = 25;
        label.bitmapFont = MyUISettings.font;
        label.pivot = UIWidget.Pivot.Center;
        label.text = obj["label"].ToString();
        label.transform.localScale = UnityEngine.Vector3.one;
        // Centre x is 500/2 + 50 = 300, and SetDimensions below makes the label 500 wide,
        // replacing the width of 400.
        label.transform.localPosition = new UnityEngine.Vector3(_max / 2 + 50f, -30, -1);
        label.width = 400;
        label.SetDimensions(_max, 40);
        // This later assignment is the font the label keeps.
        label.bitmapFont = MyUISettings.assetFont;
        label.color = new UnityEngine.Color32(255, 255, 255, 255);
        // Applies any depth set before the children existed; it also replaces tipBg's depth of 2.
        setDepth(_depth);
    }

    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="value"></param>
    public void setText(string value)
    {
        if (label != null)
        {
            label.text = value;
        }
        else
        {
            // Kept until createChildren builds the label and reads it.
            obj["label"] = value;
        }
    }

    /// <summary>
    /// 设置坐标
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void setLocation(float x, float y)
    {
        gameObject.transform.localPosition = new UnityEngine.Vector3(x, y, 0);
    }

    /// <summary>
    /// 设置深度
    /// </summary>
    /// <param name="d"></param>
    public void setDepth(int d)
    {
        // Stacking from back to front: background d, foreground d+1, tip d+2, label d+3, clip
        // panel d+4; widgets not yet made get it later from createChildren.
        _depth = d;
        if (bg != null)
        {
            bg.depth = _depth;
        }
        if (fg != null)
        {
            fg.depth = _depth + 1;
        }
        if (tipBg != null)
        {
            tipBg.depth = _depth + 2;
        }
        if (label != null)
        {
            label.depth = _depth + 3;
        }
        if (maskpl != null)
        {
            maskpl.depth = _depth + 4;
        }
    }

    /// <summary>
    /// 设置值
    /// </summary>
    /// <param name="value"></param>
    public void setValue(int value)
    {
        // Percent to pixels with integer division, e.g. 40 gives 500*40/100 = 200, so the
        // foreground is 200 wide and the tip at x 272.
        _value = int.Parse((_max * value / 100).ToString());
        // Before createChildren only _value is stored, and the foreground is built with that
        // width.
        if (fg)
        {
            fg.SetDimensions(_value, 13);
            tipBg.transform.localPosition = new UnityEngine.Vector3(_value + 72, 3f, 0f);
        }
    }

    public void dispose()
    {
        StopCoroutine("loadAtlas");
        // Clearing the shared atlas makes the next bar load it again from Start.
        MyUISettings.atlasAutoUpdate = null;
    }
}
