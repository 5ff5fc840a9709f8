/*
 * A UI button whose sliced atlas background, label and box collider are all built in Start from
 * values stored beforehand. Size, depth, Url and text should therefore be set before the first
 * frame. A click runs the onClick delegate that was assigned at build time and then plays the
 * click sound. The gray state swaps the background sprite or tints it, turns off the collider and
 * grays the label. OnPress switches the background between the selected and normal urls.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class AtlasButton : NewBieButton
{
    private UIAtlasSimpleBg btnBg;
    private UILabel label;

    private string normalUrl;
    public UIEventListener.VoidDelegate onClick;

    private bool isChange;

    private string text;

    private BoxCollider bc;

    private String selectedUrl;

    /// <summary>
    /// Size defaults to 1x1 until setSize or width/height are set; CreateChildren reads these
    /// values only once.
    /// </summary>
    private int _width = 1;
    private int _height = 1;

    private int depth = 2;

    private UILabel.Effect effect = UILabel.Effect.Outline;
    public bool needStyle = true;
    public bool _isGray = false;

    void Start()
    {
        CreateChildren();

    }

    /// <summary>
    /// 初始化子组件
    /// </summary>
    private void CreateChildren()
    {
        btnBg = UICreate.createUIAtlasSimpleBg(this.gameObject, normalUrl, 0, 0, _width, _height, 0);
        btnBg.SetDimensions(_width, _height);
        btnBg.name = "bg";
        btnBg.depth = depth;
        btnBg.type = UISprite.Type.Sliced;

        label = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
        label.spacingX = 2;
        label.pivot = UIWidget.Pivot.Center;
        label.name = "Label";
        label.depth = depth + 2;
        label.transform.localPosition = Vector3.zero;
        if (needStyle)
        {
            label.color = Color.yellow;
            label.effectStyle = UILabel.Effect.Outline;
            label.effectColor = Color.black;
            // Styled text is wrapped in "[b]" and "[-]" markup, so SetText has to wrap it the same
            // way.
            label.text = "[b]" + text + "[-]";
        }
        else
        {
            label.color = Color.white;
            label.effectStyle = UILabel.Effect.Shadow;
            label.effectColor = Color.black;
            label.text = text;
        }

        // Any effect other than the default Outline replaces the style chosen above, whichever
        // branch was taken.
        if (effect != UILabel.Effect.Outline)
        {
            label.effectStyle = effect;
        }


        bc = gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector2(_width, _height);
        bc.center = Vector3.zero;
        UIEventListener listener = UIEventListener.Get(this.gameObject);
        // Adds the delegate held in onClick at this moment; assigning onClick after Start does not
        // reach the listener.
        listener.onClick += onClick;

        listener.onClick += OnChange;

        // Applies a gray state that was requested before Start, since SetBtnGray returns early
        // until bg and label exist.
        SetBtnGray(_isGray);
    }

    private void OnChange(UnityEngine.GameObject go)
    {
        AudioUtil.playClickBtnSound();
    }

    private void OnPress(Boolean pressed)
    {
        // If the background has already been cleaned, nothing changes.
        if (btnBg) btnBg.Url = pressed ? selectedUrl : normalUrl;
    }

    public void setSize(int w, int h)
    {
        _width = w;
        _height = h;
    }

    public override int width
    {
        get
        {
            return _width;
        }
        set
        {
            _width = value;
        }
    }

    public override int height
    {
        get
        {
            return _height;
        }
        set
        {
            _height = value;
        }
    }

    public string Url
    {
        get
        {
            return this.normalUrl;
        }
        set
        {
            normalUrl = value;
        }
    }

    public string SelectedUrl
    {
        get
        {
            return selectedUrl;
        }
        set
        {
            // An empty value falls back to the current Url, so Url should be set first.
            if (string.IsNullOrEmpty(value)) selectedUrl = Url;
            else selectedUrl = value;
        }
    }
    String enableUrl;
    public String EnableUrl
    {
        set
        {
            // Same fallback as SelectedUrl; SetBtnGray uses enableUrl for the gray look when it is
            // not empty.
            if (string.IsNullOrEmpty(value)) enableUrl = this.Url;
            else enableUrl = value;
        }
    }
    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void SetLocation(float x, float y, float z = 0)
    {
        this.gameObject.transform.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// 设置标签位置
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    public void SetLabelLocation(float x, float y, float z = 0)
    {
        if (label != null)
        {
            label.transform.localPosition = new Vector3(x, y, z);
        }
    }

    public void SetText(string text)
    {
        this.text = text;
        if (label != null)
        {
            if (needStyle)
            {
                label.text = "[b]" + text + "[-]";
            }
            else
            {
                label.text = text;
            }

        }
    }

    public void ResetLabel()
    {
        if (label != null)
        {
            GameObject.Destroy(label);
        }

        // The recreated label gets position, pivot and depth, but not the color and effect styling
        // that CreateChildren applies.
        label = UICreate.createLabel(this.gameObject, text, 0, 0, 100, 30, 20);
        label.spacingX = 2;
        label.pivot = UIWidget.Pivot.Center;
        label.name = "Label";
        label.depth = depth + 2;
        label.transform.localPosition = Vector3.zero;

    }

    public void SetBtnGray(bool isGray)
    {
        _isGray = isGray;
        // Before Start only the flag is stored, and CreateChildren applies it later.
        if (btnBg == null || label == null) { return; }
        if (!isGray)
        {
            btnBg.Url = normalUrl;
            btnBg.color = Color.white;
        }
        else
        {
            // With no enableUrl the gray look comes from a tint instead of a sprite swap.
            if (string.IsNullOrEmpty(enableUrl))
            {
                btnBg.color = new Color(0, 255, 255, 255);
            }
            else btnBg.Url = enableUrl;
        }

        // The collider is turned off while gray, so the button gets no clicks.
        bc.enabled = isGray ? false : true;
        label.color = isGray ? Color.gray : needStyle ? 
            Color.yellow
            :Color.white;
    }

    public void SetDepth(int d)
    {
        // Only affects widgets created afterwards, so it must be called before Start.
        this.depth = d;
    }

    void Update()
    {

    }

    /// <summary>
    /// 清理工作
    /// </summary>
    public void Clean()
    {
        if (btnBg)
        {
            // After cleanup the fields are null, so SetText, SetLabelLocation and SetBtnGray
            // quietly do nothing.
            btnBg.Clean();
            btnBg = null;
        }

        if (label)
        {
            label.text = "";
            label = null;
        }
    }

    /// <summary>
    /// 设置标签效果样式
    /// </summary>
    /// <param name="e"></param>
    public void setLabelTextEffectStyle(UILabel.Effect e)
    {
        // Saved so it also applies to a label that CreateChildren builds later.
        this.effect = e;
        if (this.label != null)
            label.effectStyle = effect;
    }


}
