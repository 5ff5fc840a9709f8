/*
 * Shows one sprite from a UI atlas that is loaded on demand, sized, clickable and optionally
 * greyed. Start builds a sliced NGUI sprite, a box collider and an event listener, then loads
 * whatever Url was set before. Setting Url asks LoadManager for the atlas, and CompleteCallBack
 * then picks the sprite, or a "loaded_icon" fallback, and reapplies the stored depth, pivot and
 * grey state. Size and collider changes only set the isChange flag, and the next Update applies
 * them in changeSize. Pivot, depth, colour and grey are cached in fields, so they can be set
 * before the sprite exists.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
public class UIAtlasImage : NewBieButton
{
    /// <summary>
    /// onClick and onPress are copied into the listener in createChildren and again by
    /// addRemoveListener, so a handler assigned later has no effect until addRemoveListener is set
    /// again.
    /// </summary>
    public UIEventListener.VoidDelegate onClick;
    public UIEventListener.BoolDelegate onPress;
    /// <summary>
    /// Raised after every completed load, including the case where the requested sprite name is
    /// missing and the fallback icon is shown.
    /// </summary>
    public UIEventListener.VoidDelegate onLoadComplete;

    /// <summary>
    /// Target size in pixels; changeSize applies it to the sprite and, while boxSize is still
    /// Vector3.one, to the collider.
    /// </summary>
    public int w = 1;
    public int h = 1;
    protected UISprite sprite;

    private string _url = "";
    protected BoxCollider boxCollider;
    /// <summary>
    /// Dirty flag that Update polls; setSize, enable and a successful load set it, so resizing
    /// happens at most once per frame.
    /// </summary>
    private bool isChange = false;
    private bool _enable = true;
    private bool isGray = false;
    private bool hasEventListener = false;

    protected UIEventListener listener = null;//组件事件中心
    private int depth = 0;

    /// <summary>
    /// When true, setPivot also moves the sprite back to local zero after changing its pivot.
    /// </summary>
    public bool isSpriteZero = false;
    public float scale = 1;//控制大小

    /// <summary>
    /// Native size of the atlas sprite, filled in only when the requested sprite name exists in the
    /// loaded atlas.
    /// </summary>
    public float originalWidth = 0;
    public float originalHeight = 0;

    private UIWidget.Pivot _pivot = UIWidget.Pivot.Center;//组件的对齐方式

    private float px = 0f;
    private float py = 0f;
    private float pz = 0f;

    private Vector3 boxCenter = Vector3.zero;
    /// <summary>
    /// Vector3.one is kept as a marker meaning "size the collider from w and h"; any other value
    /// set through setBoxColliderPro is used as the collider size.
    /// </summary>
    private Vector3 boxSize = Vector3.one;

    private Color _color = Color.white;

    public object data;

    // Use this for initialization
    void Start()
    {
        createChildren();
    }
    protected virtual void createChildren()
    {
        initTexture();
        // scale is read only here, once at Start, so changing it afterwards does not resize the
        // object.
        this.gameObject.transform.localScale = Vector3.one * scale;

        boxCollider = NGUITools.AddWidgetCollider(this.gameObject);

        // The listener is created here, so addRemoveListener can only be used after Start has run.
        listener = UIEventListener.Get(this.gameObject);
        listener.onClick = onClick;
        listener.onPress = onPress;
    }

    /// <summary>
    /// 是否添加事件
    /// </summary>
    public bool addRemoveListener
    {
        set
        {
            // Turning it off clears both listener handlers; turning it on reinstalls the current
            // onClick and onPress delegates.
            hasEventListener = value;
            //清事件
            if (!hasEventListener)
            {
                listener.onClick = null;
                listener.onPress = null;
            }
            else
            {
                listener.onClick = onClick;
                listener.onPress = onPress;
            }
        }
        get { return hasEventListener; }
    }

    /// <summary>
    /// 对齐方式
    /// </summary>
    /// <param name="p"></param>
    public void setPivot(UIWidget.Pivot p)
    {
        _pivot = p;
        if (sprite != null)
        {
            // The pivot is applied to the live sprite; when it does not exist yet, _pivot is
            // reapplied by CompleteCallBack after loading.
            sprite.pivot = p;
            if (isSpriteZero)
            {
                sprite.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// 创建texure部件
    /// </summary>
    protected virtual void initTexture()
    {
        GameObject go = this.gameObject;
        // The sprite is a separate widget under this object, so it carries the visuals while this
        // object holds the collider and the listener.
        sprite = NGUITools.AddWidget<UISprite>(go);
        sprite.name = "UIAtlasImage";
        sprite.type = UISprite.Type.Sliced;
        sprite.transform.localPosition = new Vector3(0, 0, 0);
        sprite.pivot = this._pivot;
        //加载
        LoadUrl(_url);
    }

    public override int width
    {
        // Only stores the value; it takes effect the next time changeSize runs, for example after
        // setSize, enable or a load.
        set { w = value; }
        get { return this.w; }
    }

    public override int height
    {
        set { h = value; }
        get { return this.h; }
    }

    public bool enable
    {
        set
        {
            if (_enable == value) return;
            _enable = value;
            // The collider's enabled state follows _enable at the next changeSize.
            isChange = true;
        }
        get { return _enable; }
    }

    public string Url
    {
        get { return _url; }
        set
        {
            if (value == null)
            {
                DebugManager.LogWarning(name + "Image URL is Null");
                return;
            }
            // Equal values are ignored, and Unload resets _url to empty, so the same URL can be
            // set again after unloading to reload it.
            if (_url == value) return;
            _url = value;

            LoadUrl(value);
        }
    }

    /// <summary>
    /// 取主贴图
    /// </summary>
    public Texture MainTexture
    {
        get
        {
            if (sprite == null) return null;
            return sprite.mainTexture;
        }
    }

    public void setSize(int w, int h)
    {
        this.w = w;
        this.h = h;
        isChange = true;
    }

    public void setLocation(float x, float y, float z = 0)
    {
        this.px = x;
        this.py = y;
        this.pz = z;
        this.gameObject.transform.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// 设置灰
    /// </summary>
    /// <param name="show"></param>
    public void setGray(bool show)
    {
        // The flag is stored even when there is no sprite yet, so CompleteCallBack can reapply it
        // after loading.
        isGray = show;
        if (sprite == null) return;
        if (show)
            sprite.color = new Color(0, 255, 255, 255);
        else
            sprite.color = _color;
    }
    protected virtual void changeSize()
    {
        if (sprite != null)
            sprite.SetDimensions(w, h);
        Bounds tempSpriteBounds = NGUIMath.CalculateRelativeWidgetBounds(this.gameObject.transform);

        //刷新容器大小
        boxCollider.enabled = _enable;
        //模型才使用boxSize为1  其余的按照图片大小计算
        Vector3 size = boxSize;
        if (boxSize == Vector3.one)
        {
            // Example: with boxSize left at one and w=120, h=40, the collider becomes 120 x 40 x 0
            // and is centred on boxCenter.
            size = new Vector3(w, h, 0);
        }

        boxCollider.center = boxCenter;
        boxCollider.size = size;

        isChange = false;
    }

    public void setBoxColliderPro(Vector3 center, Vector3 size)
    {

        // Stored for later changeSize calls, and applied at once when the collider already exists.
        boxCenter = center;
        boxSize = size;
        //刷新边框大小
        if (boxCollider != null)
        {
            boxCollider.center = boxCenter;
            boxCollider.size = boxSize;
        }
    }

    private void Update()
    {
        if (isChange)
        {
            changeSize();
        }
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="url"></param>
    protected virtual void LoadUrl(string url)
    {
        // A blank or whitespace-only URL, or a call before the sprite exists, does nothing.
        if (sprite == null || url.Trim().Length == 0) return;
        sprite.gameObject.SetActive(true);

        // The URL must contain "?"; for "ui/icons?sword" the resource path is "ui/icons" and the
        // sprite name is "sword".
        int indexOF = url.LastIndexOf("?");
        string sub = url.Substring(0, indexOF);
        string frame = url.Substring(indexOF + 1);


        // Loading is asynchronous; CompleteCallBack receives the loaded atlas and the sprite name
        // in param.
        LoadManager.getInstance().LoadModuleResource(sub, CompleteCallBack, frame, null, null, LoadPriority.UI);
    }

    /// <summary>
    /// 卸载
    /// </summary>
    protected virtual void Unload()
    {
        if (sprite != null) sprite.gameObject.SetActive(false);
        // Clearing _url lets a later Url set with the same value load again.
        _url = "";
    }

    private void CompleteCallBack(LoadParam param)
    {
        UIAtlas atlasIcon = param.uiatlas;
        // After Clean the sprite is null, so a load that finishes late is ignored.
        if (sprite == null) return;
        if (atlasIcon.GetSprite(param.customParam.ToString()) != null)
        {
            sprite.atlas = atlasIcon;
            sprite.depth = depth;
            sprite.name = param.customParam.ToString();
            sprite.spriteName = param.customParam.ToString();
            // Only this branch records the native size and schedules a resize through isChange;
            // the fallback branch below sizes the sprite to w, h at once.
            originalWidth = sprite.GetAtlasSprite().width;
            originalHeight = sprite.GetAtlasSprite().height;

            if (onLoadComplete != null) onLoadComplete(this.gameObject);
            isChange = true;
            sprite.material.shader = Shader.Find("Unlit/Transparent Colored");
            // Grey is reapplied here because a new sprite may have replaced the earlier colour
            // state.
            setGray(isGray);
        }
        else
        {
            // The requested name is missing from the atlas, so the atlas's "loaded_icon" sprite is
            // shown instead.
            sprite.atlas = atlasIcon;
            sprite.depth = depth;
            sprite.name = "loaded_icon";
            sprite.spriteName = "loaded_icon";
            sprite.SetDimensions(w, h);
            sprite.material.shader = Shader.Find("Unlit/Transparent Colored");

            if (onLoadComplete != null) onLoadComplete(this.gameObject);
        }

        // Depth and pivot may have been set before the load finished, so both are pushed onto the
        // sprite again.
        setDepth(depth);

        setPivot(this._pivot);
    }

    /// <summary>
    /// 设置深度
    /// </summary>
    /// <param name="d"></param>
    public void setDepth(int d)
    {
        // Cached so CompleteCallBack can reapply it to a sprite loaded later.
        depth = d;
        if (sprite != null)
        {
            sprite.depth = depth;
        }
    }

    /// <summary>
    /// 设置颜色
    /// </summary>
    public Color color
    {
        set
        {
            // Stored so setGray(false) can restore this colour.
            _color = value;
            if (sprite != null)
            {
                sprite.color = value;
            }
        }
    }


    private void LoadImageError(string error)
    {
        if (sprite == null) return;
        // Shows the "loaded_icon" sprite from the shared MyUISettings atlas at the current w, h.
        sprite.atlas = MyUISettings.atlas;
        sprite.depth = depth;
        sprite.name = "loaded_icon";
        sprite.spriteName = "loaded_icon";
        sprite.SetDimensions(w, h);
        sprite.material.shader = Shader.Find("Unlit/Transparent Colored");

        if (onLoadComplete != null) onLoadComplete(this.gameObject);
    }


    protected virtual void SetValue(IToolVO data)
    {
    }

    /// <summary>
    /// 清理
    /// </summary>		
    public virtual void Clean()
    {
        this.Unload();

        // With sprite null, later LoadUrl and CompleteCallBack calls return early.
        if (sprite != null) sprite = null;
    }
}
