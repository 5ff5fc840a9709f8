/*
 * Shows an atlas sprite as a filled sprite, for example a bar or a radial fill, loaded from a URL
 * or given directly as an atlas and sprite name. Start creates the UIFilledSprite child, then
 * beginLoad starts the URL load and replays any atlas set earlier through setUIAtlas. Every setter
 * stores its value in a field and applies it only if the sprite exists, and CompleteCallBack
 * pushes pivot, fill amount, direction, invert and location onto the new sprite. setSize only sets
 * isChange, and Update applies the size on the next frame.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class UIAtlasUIFilledSprite : MonoBehaviour
{
    protected UIFilledSprite sprite;
    public int w = 1;
    public int h = 1;
    protected string _url = "";
    private bool isChange = false;
    private int depth = 0;
    /// <summary>
    /// Holds the atlas and sprite name given to setUIAtlas, so a call made before Start is applied
    /// in beginLoad.
    /// </summary>
    private LoadParam secondLoadParam;
    public float originalWidth = 0;
    public float originalHeight = 0;
    private UIWidget.Pivot _pivot = UIWidget.Pivot.Center;//组件的对齐方式
    /// <summary>
    /// Fill settings are cached so they survive a sprite that is created or reloaded after they are
    /// set.
    /// </summary>
    private float _fillAmount = 1;
    private bool _isInvert;
    private UISprite.FillDirection _fillDirection = UISprite.FillDirection.Vertical;

    public bool isSpriteZero = false;

    private float px = 0f;
    private float py = 0f;
    private float pz = 0f;

    public object data;
    // Use this for initialization
    void Start()
    {
        createChildren();
    }
    protected virtual void createChildren()
    {
        // The fill sprite is added as a child widget, and this object only keeps the references
        // and settings.
        sprite = NGUITools.AddWidget<UIFilledSprite>(this.gameObject);
        sprite.name = "pic";
        sprite.transform.localPosition = new Vector3(0, 0, 0);
        this.gameObject.transform.localScale = Vector3.one;
        // The sprite must exist before beginLoad, because LoadUrl and CompleteCallBack do nothing
        // while it is null.
        beginLoad();
    }

    protected virtual void beginLoad()
    {
        LoadUrl(_url);
        if (secondLoadParam != null)
        {
            // When both a URL and an atlas are present, the atlas is shown at once and the URL
            // result replaces it when its load finishes.
            CompleteCallBack(secondLoadParam);
        }
    }

    /// <summary>
    /// 当前路径
    /// </summary>
    public string Url
    {
        get { return _url; }
        set
        {
            if (value != null)
            {
                if (_url == value) return;
                _url = value;

                LoadUrl(value);
            }
        }
    }

    public void setUIAtlas(UIAtlas atlas, string spriteName)
    {
        if (atlas == null) atlas = MyUISettings.atlas;

        // A new LoadParam is built each time, so the latest call wins when beginLoad replays it.
        secondLoadParam = new LoadParam();
        secondLoadParam.uiatlas = atlas;
        secondLoadParam.customParam = spriteName;

        if (sprite != null)
        {
            CompleteCallBack(secondLoadParam);
        }
    }

    public void setPivot(UIWidget.Pivot p)
    {
        _pivot = p;
        if (sprite != null)
        {
            sprite.pivot = p;
            if (isSpriteZero)
            {
                sprite.transform.localPosition = Vector3.zero;
            }
        }
    }

    public void setSize(int w, int h)
    {
        this.w = w;
        this.h = h;
        // Deferred: Update calls changeSize on the next frame.
        isChange = true;
    }

    public void setDepth(int d)
    {
        this.depth = d;
        if (sprite != null)
        {
            sprite.depth = depth;
        }
    }

    public void setLocation(float x, float y, float z = 0)
    {
        this.px = x;
        this.py = y;
        this.pz = z;
        this.gameObject.transform.localPosition = new Vector3(x, y, z);
    }

    protected virtual void changeSize()
    {
        sprite.SetDimensions(w, h);
        isChange = false;
    }

    private void Update()
    {
        if (isChange)
        {
            changeSize();
        }
    }

    /// <summary>
    /// 设置灰
    /// </summary>
    /// <param name="show"></param>
    public void setGray(bool show)
    {
        if (sprite == null) return;
        if (show)
            sprite.color = Color.gray;
        else
            sprite.color = Color.white;
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="url"></param>
    protected virtual void LoadUrl(string url)
    {
        // An empty URL, the default value, or a call before Start does nothing; the URL must
        // contain "?", split as in "ui/hp?bar" into path "ui/hp" and sprite "bar".
        if (sprite == null || string.IsNullOrEmpty(url)) return;
        sprite.gameObject.SetActive(true);
        int indexOF = url.LastIndexOf("?");
        string sub = url.Substring(0, indexOF);
        string frame = url.Substring(indexOF + 1);

        LoadManager.getInstance().LoadModuleResource(sub, CompleteCallBack, frame, null, null, LoadPriority.UI);
    }

    private void CompleteCallBack(LoadParam param)
    {
        if (sprite == null) return;
        sprite.atlas = param.uiatlas;
        sprite.depth = depth;
        sprite.name = param.customParam.ToString();
        sprite.spriteName = param.customParam.ToString();
        // Pixel-perfect sizing runs first, and SetDimensions then overrides it, so the sprite
        // always ends at w x h, default 1 x 1.
        sprite.MakePixelPerfect();
        sprite.SetDimensions(w, h);
        sprite.material.shader = Shader.Find("Unlit/Transparent Colored");

        originalWidth = sprite.width;
        originalHeight = sprite.height;
        // Reapplies every setting that may have been made before the sprite existed or before this
        // load finished.
        setPivot(this._pivot);
        setFillAmount(_fillAmount);
        setFillDirection(_fillDirection);
        setInvertFill(_isInvert);
        // The position is restored from the px, py, pz fields stored by setLocation.
        setLocation(px, py, pz);
    }

    /// <summary>
    /// 是否反向填充
    /// </summary>
    /// <param name="isInvert"></param>
    public void setInvertFill(bool isInvert)
    {
        _isInvert = isInvert;
        if (sprite != null)
        {
            sprite.invert = isInvert;
        }
    }

    /// <summary>
    /// 填充比例
    /// </summary>
    /// <param name="v"></param>
    public void setFillAmount(float v)
    {
        _fillAmount = v;
        if (sprite != null)
        {
            sprite.fillAmount = _fillAmount;
        }
    }

    /// <summary>
    /// 填充方式
    /// </summary>
    /// <param name="v"></param>
    public void setFillDirection(UISprite.FillDirection v)
    {
        _fillDirection = v;
        if (sprite != null)
        {
            sprite.fillDirection = v;
        }
    }

    /// <summary>
    /// 卸载
    /// </summary>
    public virtual void Unload()
    {
        if (sprite != null) sprite.gameObject.SetActive(false);
        // Clearing _url lets a later Url set with the same value load again.
        _url = "";
    }

    /// <summary>
    /// 设置颜色
    /// </summary>
    public Color color
    {
        set
        {
            // The colour is not stored, so a colour set before the sprite exists is lost.
            if (sprite != null)
            {
                sprite.color = value;
            }
        }
    }

    public virtual void Clean()
    {
        this.Unload();
        // Dropping the reference makes any late load callback return early before the object is
        // destroyed.
        sprite = null;
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
