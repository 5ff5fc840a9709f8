/*
 * An NGUI button that builds a sliced background, a label and a collider in Start, looking up
 * sprite names in Style by styleName. Setters for text, size, font size, enable and collider z
 * only raise isChange, and Update then calls changeSize to apply them on the next frame. Depth,
 * alpha, label color and effect are applied at once if the widgets exist. When a groupName is set,
 * clicking an unselected button clears every member of the group and then selects this one. An
 * optional streamer effect is loaded asynchronously and attached as a child.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// button是组件的核心
/// </summary>
public class Button : NewBieButton
{

    public string styleName = "Button";

    protected UISprite bg;
    public UILabel label;
    private string _groupName;
    public UIAtlas atlas = null;
    public bool isClickSound = true;

    public UIEventListener.VoidDelegate onClick;

    public Color labelColor = Color.white;
    private UILabel.Effect labelEffect = UILabel.Effect.Shadow;
    private Color effectColor = Color.black;

    private float labelZ = 0;
    private float alpha = 1f;

    private int spaceY = 0;

    private Vector3 NewEffectSize;
    private bool isShowStreamerEffect = false;

    protected BoxCollider collider;
    private bool isClockwise = false;
    public bool isHasTips = false;

    /// <summary>
    /// Pixel width and height, applied through SetDimensions and the collider size in changeSize.
    /// </summary>
    private int w=1,h=1;

    private Vector3 fontSize = Vector3.zero;
    private int center_x = 0;
    private int center_y = 0;
    private int cSizeW = 0;
    private int cSizeH = 0;

    private int _depth;
    private float colliderZ = 0;

    private int labelFontSize = 24;
    private bool useButtonColor = false;

    private bool _isGray;

    public GameObject content;

    void Start()
    {
        createChildren();
    }



    /// <summary>
    /// 初始化子组件
    /// </summary>
    protected void createChildren()
    {
        GameObject go = base.gameObject;

        base.gameObject.transform.localScale = new Vector3(1, 1, 1);
        base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);

        content = base.gameObject;
        collider = NGUITools.AddWidgetCollider(base.gameObject);



        UIEventListener listener = UIEventListener.Get(base.gameObject);
        listener.onPress += onPress;
        listener.onClick += onChange;

        //生成背景
        bg = NGUITools.AddWidget<UISlicedSprite>(go);
        bg.depth = _depth;
        bg.name = "Background";
        // If no atlas is set, or the set atlas lacks the upSkin sprite, the first of
        // MyUISettings.atlas, atlas2 and atlas3 that has it is used; if none has it, atlas stays
        // unchanged.
        if (atlas == null || atlas != null && atlas.GetSprite(Style.getValue(styleName, "upSkin")) == null)
        {
            if (MyUISettings.atlas.GetSprite(Style.getValue(styleName, "upSkin")) != null) atlas = MyUISettings.atlas;
            else if (MyUISettings.atlas2.GetSprite(Style.getValue(styleName, "upSkin")) != null)
                atlas = MyUISettings.atlas2;
            else if (MyUISettings.atlas3.GetSprite(Style.getValue(styleName, "upSkin")) != null)
                atlas = MyUISettings.atlas3;
        }
        bg.atlas = atlas;
        bg.spriteName = Style.getValue(styleName, "upSkin");
        bg.transform.localPosition = new Vector3(0, 0, 0);
        bg.transform.localScale = new Vector3(w, h, 1);

        label = NGUITools.AddWidget<UILabel>(go);
        label.name = "label";
        // Placeholder text until changeSize writes the stored text.
        label.text = "button";
        label.effectStyle = labelEffect;
        label.effectColor = effectColor;
        label.transform.localScale = FontConfig.normal_size;
        label.color = labelColor;
        label.spacingY = spaceY;
        label.transform.localPosition = new Vector3(0, 0, labelZ);

        label.keepCrispWhenShrunk = UILabel.Crispness.Never;

        if (MyUISettings.HeitiFont != null)
        {
            label.bitmapFont = MyUISettings.HeitiFont;
        }

        // ImageButtonTest holds the normal, hover and pressed sprite names that setSelect and
        // changeSize fill in.
        ImageButtonTest ibt = go.AddComponent<ImageButtonTest>();
        ibt.target = bg;

        // Must run after bg and ImageButtonTest exist, because setSelect writes to both.
        setSelect();
        setDepth(_depth);
        SetBtnGray(_isGray);

        updateLabelZ(labelZ);
        bg.alpha = alpha;

    }


    public void setEffect(bool isShow,bool isClockwise = false)
    {
        // Computed before the field is overwritten, so a rotation change can still be applied when
        // visibility stays the same.
        bool rotationChanged = isClockwise != this.isClockwise;
        this.isClockwise = isClockwise;
        if (isShow == isShowStreamerEffect)
        {
            if (rotationChanged && streamerEffect != null)
                streamerEffect.transform.localEulerAngles = (isClockwise ? Vector3.up : Vector3.zero) * 180f;
            return;
        }
        isShowStreamerEffect = isShow;
        if (isShow)
        {

            if (streamerEffect != null)
            {
                streamerEffect.gameObject.SetActive(true);
            }
            else
            {
                // The first show starts an asynchronous load; until it finishes streamerEffect
                // stays null, so hiding in the meantime only flips the flag.
                LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_tianDiBaoKu", "effects"), OnLoadEffectCompleted, null, null, null, 2);
            }
        }
        else
        {
            if (streamerEffect != null)
            {
                streamerEffect.gameObject.SetActive(false);
            }
        }

    }

    private GameObject streamerEffect;
    public void OnLoadEffectCompleted(LoadParam param)
    {
        // A second completed load is ignored once an effect exists.
        if (gameObject == null || streamerEffect != null) return;
        streamerEffect = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_tianDiBaoKu")) as GameObject;
        streamerEffect.transform.parent = gameObject.transform;
        streamerEffect.transform.localPosition = new Vector3(-1, 1, 0);
        // Integer arithmetic: width 100 and height 50 give a scale of (100, 120, 1), since 50*12/5
        // = 120.
        streamerEffect.transform.localScale = new Vector3(width,height*12/5,1);
        // Clockwise turns the effect 180 degrees around Y; otherwise its rotation is zero.
        streamerEffect.transform.localEulerAngles = (isClockwise ? Vector3.up : Vector3.zero) * 180f;

        Transform child = streamerEffect.transform.GetChild(0);
        if (child != null)
        {
            child.renderer.material.renderQueue = 3400;
            child.localPosition = Vector3.zero;
            child.localEulerAngles = Vector3.zero;
            child.localScale = Vector3.one;
        }
        // A custom EffectSize replaces the scale set above.
        if(Ischangeeffectsize)
        {
            ChangeEffectSize();
        }
    }

    /// <summary>
    /// This flag and EffectSize only store values; they take effect when a load completes or when
    /// ChangeEffectSize is called.
    /// </summary>
    private bool _IsChangeEffectSize = false;
    public bool Ischangeeffectsize
    {
        get { return _IsChangeEffectSize; }
        set
        {
            if (_IsChangeEffectSize == value) return;
            _IsChangeEffectSize = value;
        }
    }

    public Vector3 EffectSize
    {
        get { return NewEffectSize; }
        set
        {
            if (NewEffectSize == value) return;
            NewEffectSize = value;
        }
    }
    public void ChangeEffectSize()
    {
        if (streamerEffect) streamerEffect.transform.localScale = NewEffectSize;
        else { return; }
    }
    
    public void updateLabelZ(float z)
    {
        labelZ = z;
        if (label != null)
        {
            label.transform.localPosition = new Vector3(0, 0, labelZ);
        }
    }

    private void onPress(GameObject g, bool press)
    {
        // onClick fires on press down, not on release; the listener's click goes to onChange for
        // grouping and sound.
        if (press && onClick != null) onClick(g);
    }

    public void setDepth(int d)
    {
        _depth = d;
        if (bg != null)
        {
            bg.depth = _depth;
        }
        if (label != null)
        {
            // The label stays two depth levels above the background.
            label.depth = _depth + 2;
        }
    }
    public void showClickSound()
    {

        AudioUtil.playClickBtnSound();
    }

    /// <summary>
    /// 监听鼠标按下事件
    /// </summary>
    /// <param name="gameobject"></param>
    private void onChange(GameObject gameobject)
    {
        // Example: clicking an unselected grouped button gives old = true; reset clears every
        // member, this one included, then Selected = true selects it. No click sound plays on this
        // path.
        if (groupName != null && _selected == false)
        {
            bool old = !_selected;
            ButtonGroup.getGroup(groupName).reset();
            Selected = old;
        }
        else
        { 
            // Reached when there is no group or the button is already selected; a selected button
            // clicked again stays silent.
            if( _selected == false && isClickSound){
                showClickSound();
            }       
        }
    }

    private void setSelect()
    {
        ImageButtonTest button = base.gameObject.GetComponent<ImageButtonTest>();
        // Selected uses selectedUpSkin for normal, hover and pressed, so hovering and pressing do
        // not change its look.
        if (Selected)
        {
            bg.spriteName = Style.getValue(styleName, "selectedUpSkin");
            button.normalSprite = Style.getValue(styleName, "selectedUpSkin");

            button.hoverSprite = Style.getValue(styleName, "selectedUpSkin");

            button.pressedSprite = Style.getValue(styleName, "selectedUpSkin");
        }
        else
        {
            bg.spriteName = Style.getValue(styleName, "upSkin");

            button.normalSprite = Style.getValue(styleName, "upSkin");

            button.hoverSprite = Style.getValue(styleName, "overSkin");

            button.pressedSprite = Style.getValue(styleName, "downSkin");
        }
    }

    //自定义宽高
    public override int width
    {
        get
        {
            return w;
        }
        set
        {
            w = value;
        }
    }

    public override int height
    {
        get
        {
            return h;
        }
        set
        {
            h = value;
        }
    }

    private bool _enable = true;

    private bool _selected = false;
    public bool Selected
    {
        get
        {
            return _selected;
        }
        set
        {
            // Before Start only the flag changes, and createChildren applies it through setSelect.
            if (_selected == value) return;
            _selected = value;
            if (bg != null)
                setSelect();
        }
    }


    /// <summary>
    /// 选中组的名字
    /// </summary>
    public string groupName
    {
        get
        {
            return _groupName;
        }
        set
        {
            // Moves the button between groups so it is never a member of two; a null name leaves
            // it in none.
            if (_groupName == value) return;
            if (_groupName != null) ButtonGroup.getGroup(_groupName).reomve(this);
            this._groupName = value;
            if (_groupName != null) ButtonGroup.getGroup(_groupName).add(this);
        }
    }

    public bool enable
    {
        get
        {
            return _enable;
        }
        set
        {
            if (_enable == value) return;
            _enable = value;
            ImageButtonTest button = base.gameObject.GetComponent<ImageButtonTest>();
            // The new enabled state is applied on the next Update by changeSize, which sets the
            // disabled skin and the collider.
            isChange = true;

        }

    }
    public void setFontSize(Vector3 fSize)
    {
        this.fontSize = fSize;
        isChange = true;
    }


    public void setSize(int w, int h)
    {
        this.w = w;
        this.h = h;
        isChange = true;
    }
    public void setLocation(int x, int y,int z=-10)
    {
        base.gameObject.transform.localPosition = new Vector3(x, y,z);
    }


    public void SetAlpha(float alpha)
    {
        this.alpha = alpha;
        if (bg != null) bg.alpha = alpha;


    }
    //添加文字
    private string text;
    public void setText(string txt)
    {
        this.text = txt;
        isChange = true;
    }

    public string getText()
    {
        return text;
    }

    /// <summary>
    /// 设置提示显示与否
    /// </summary>
    /// <param name="show"></param>
    public void ShowTips(bool show)
    {
        if (show)
        {
            if (tipsSprite == null)
            {
                isHasTips = true;
                // The icon sits near the top-right corner: a 100x40 button puts it at (45, 10).
                tipsSprite = UICreate.createUISprite(base.gameObject, "tipsIcon", width / 2 - 5, height / 2 - 10, null, null, 0);
                tipsSprite.name = "tipsSprite";
                tipsSprite.depth = _depth + 3;
                tipsSprite.SetDimensions(15, 15);
            }
        }
        else
        {
            isHasTips = false;
            if (tipsSprite != null)
            {
                GameObject.Destroy(tipsSprite.gameObject);
                tipsSprite = null;
            }
        }
    }

    private void changeSize()
    {
        // Before Start the label is null and isChange stays set, so this retries each frame until
        // the widgets exist.
        if (this.label == null) return;
        label.text = text;
        label.fontSize = labelFontSize;

        if (_enable == false)
        {
            bg.spriteName = Style.getValue(styleName, "disabledSkin");

            ImageButtonTest button = base.gameObject.GetComponent<ImageButtonTest>();
            button.normalSprite = Style.getValue(styleName, "disabledSkin");
            button.hoverSprite = Style.getValue(styleName, "disabledSkin");
            button.pressedSprite = Style.getValue(styleName, "disabledSkin");
        }
        else
        {
            setSelect();
        }

        // Resets the scale from createChildren to 1 so SetDimensions sizes the background in
        // pixels.
        bg.transform.localScale = new Vector3(1, 1, 1);
        bg.MakePixelPerfect();
        bg.SetDimensions(w, h);
        int depth = NGUITools.CalculateNextDepth(base.gameObject);

        collider.enabled = _enable;
        collider.center = new Vector3(0, 0, colliderZ);
        collider.size = new Vector3(w, h);

        SetButtonColor(useButtonColor);

        // Cleared before the custom collider overrides below, which apply only when their stored
        // values are non-zero.
        isChange = false;
        // Both custom dimensions must be non-zero, or the default w by h collider is kept.
        if(cSizeW != 0 && cSizeH != 0)
        {
            setColliderSize(cSizeW, cSizeH);
        }
        if(center_x!=0 || center_y != 0)
        {
            setColliderCenter(center_x, center_y);
        }
    }

    public void setColliderCenter(int _x = 0,int _y = 0)
    {
        center_x = _x;
        center_y = _y;
        // Keeps the collider z set by setColloderZ.
        if (collider != null) collider.center = new Vector3(_x, _y, colliderZ);
    }

    public void setColliderSize(int cw,int ch)
    {
        cSizeW = cw;
        cSizeH = ch;
        if (collider != null) collider.size = new Vector3(cw, ch);
    }

    /// <summary>
    /// 设置进没入点击状态
    /// </summary>
    public void setNormalState()
    {
        if (bg != null)
            bg.spriteName = Style.getValue(styleName, "upSkin");

    }
    private void OnDestroy()
    {
        // Leaves the group so that a later reset does not touch a destroyed button.
        if (_groupName != null)
            ButtonGroup.getGroup(_groupName).reomve(this);
    }

    private bool isChange = false;
    public void setColloderZ(float z)
    {
        this.colliderZ = z;
        isChange = true; ;

    }
    void Update()
    {
        if (isChange)
        {
            changeSize();
        }
    }
    /// <summary>
    /// 置灰按钮
    /// </summary>
    /// <param name="isGray"></param>
    public void SetBtnGray(bool isGray)
    {
        _isGray = isGray;
        if (bg == null) { return; }
        // Not grayed restores opaque white.
        bg.color = isGray ? new Color(0f, 255 / 255f, 255 / 255f, 1f) : new Color(1f, 1f, 1f, 1f); ;
    }


    /// <summary>
    /// 改变文字的颜色
    /// </summary>
    /// <param name="color"></param>
    public void changeLabelColor(Color color)
    {
        this.labelColor = color;
        if (label != null) label.color = color;
    }


    /// <summary>
    /// 标签效果
    /// </summary>
    /// <param name="effect"></param>
    /// <param name="color"></param>
    public void effectStyle(UILabel.Effect effect, Color color)
    {
        this.labelEffect = effect;
        this.effectColor = color;
        if (label != null)
        {
            label.effectStyle = labelEffect;
            label.effectColor = effectColor;
        }
    }

    public int FontSize
    {
        set
        {
            labelFontSize = value;
            isChange = true;
        }
    }

    /// <summary>
    /// 添加按钮颜色变化组件
    /// </summary>
    public void SetButtonColor(bool isUseButtonColor = true)
    {
        useButtonColor = isUseButtonColor;
        if (bg == null)
        {
            // With no background yet, isChange makes changeSize call this again once the widgets
            // exist.
            isChange = true;
            ;
            return;
        }
        if (useButtonColor)
        {
            UIButtonColor bc = base.gameObject.AddComponent<UIButtonColor>();
            bc.tweenTarget = bg.gameObject;
            bc.hover = new Color(0.6f, 1.0f, 0.2f);
        }
    }

    private UISprite tipsSprite;

    /// <summary>
    /// 清理
    /// </summary>
    public void Clean()
    {
        if (streamerEffect != null)
        {
            UnityEngine.Object.Destroy(streamerEffect);
            streamerEffect = null;
            isShowStreamerEffect = false;
            // Resets the shown flag and unloads the effect resource, so a later setEffect(true)
            // loads it again.
            LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_tianDiBaoKu", "effects"));
        }
    }

    public UISprite GetBackground()
    {
        return bg;
    }
}
