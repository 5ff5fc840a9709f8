/*
 * A UISprite that loads its own atlas from a URL, with helpers for size, depth, position, grey
 * state and cleanup. On start it keeps its local scale at one unless SetLocScale was used, then
 * loads the stored URL. When the asynchronous load completes, CompleteCallBack sets the atlas and
 * sprite name, switches to sliced drawing when the sprite has borders, and redoes pixel-perfect
 * sizing if that mode was requested.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class UIAtlasSimpleBg : UISprite, INewBieButton
{
    protected string _url = "";
    /// <summary>
    /// When set, beginLoad passes it to CompleteCallBack right after starting the URL load.
    /// </summary>
    LoadParam secondLoadParam;
    private bool isMakePixelPerfect = false;
    public int w = 0;
    public int h = 0;
    private bool isScale = false;
    private Vector3 scale;

    public object data;

    protected override void OnStart()
    {
        base.OnStart();
        // SetLocScale sets isScale, which keeps its custom scale from being reset to one here.
        if (!isScale) transform.localScale = Vector3.one;
        beginLoad();
    }

    protected virtual void beginLoad()
    {
        LoadUrl(_url);
        if (secondLoadParam != null)
        {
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

                // _url has already been assigned when this throws, so setting the same value again
                // returns early without a second throw.
                if (_url.IndexOf("iconantlas") != -1 || _url.IndexOf("number") != -1) throw new Exception("内部图集请使用 UICreate.createUISprite");

                LoadUrl(value);
            }
        }
    }

    public void setUIAtlas(UIAtlas atlas, string spriteName)
    {
        if (atlas == null) atlas = MyUISettings.atlas;
        this.atlas = atlas;
        this.spriteName = spriteName;
    }

    public void setPivot(UIWidget.Pivot p)
    {
        this.pivot = p;
    }


    public void setSize(int w, int h)
    {
        this.w = w;
        this.h = h;
        // A size of 1 x 1 means "use the sprite's native size"; any other pair sets fixed
        // dimensions and turns that mode off.
        if (w == 1 && h == 1)
        {
            MakePixelPerfect();
        }
        else
        {
            this.isMakePixelPerfect = false;
            SetDimensions(w, h);
        }
    }

    public void setDepth(int d)
    {
        this.depth = d;
    }

    public void setLocation(float x, float y, float z = 0)
    {
        this.gameObject.transform.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// 设置灰
    /// </summary>
    /// <param name="show"></param>
    public void setGray(bool show)
    {
        if (show)
            this.color = new Color(0, 255, 255, 255);
        else
            this.color = Color.white;
    }


    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="url"></param>
    protected virtual void LoadUrl(string url)
    {
        if (string.IsNullOrEmpty(url)) return;
        this.gameObject.SetActive(true);
        // The URL must contain "?"; for "ui/bg?panel" the resource path is "ui/bg" and the sprite
        // name is "panel".
        int indexOF = url.LastIndexOf("?");
        string sub = url.Substring(0, indexOF);
        string frame = url.Substring(indexOF + 1);

        LoadManager.getInstance().LoadModuleResource(sub, CompleteCallBack, frame, null, null, LoadPriority.UI);
    }

    private void CompleteCallBack(LoadParam param)
    {
        // Unity's overloaded null check is true for a destroyed object, so a load that finishes
        // after Clean is ignored.
        if (this == null || this.gameObject == null) return;
        this.atlas = param.uiatlas;
        this.spriteName = param.customParam.ToString();

        if (this.gameObject.name == "bg")
            this.gameObject.name = param.customParam.ToString();
        UISpriteData Data = this.atlas.GetSprite(this.spriteName);
        // A sprite with any non-zero border is switched to sliced, so its edges stay fixed when it
        // is resized.
        if (Data.borderBottom != 0 || Data.borderTop != 0 || Data.borderLeft != 0 || Data.borderRight != 0)
            this.type = Type.Sliced;
        if (isMakePixelPerfect)
        {
            // Native size can only be known once the atlas is loaded, so pixel-perfect sizing is
            // redone here and the custom scale is restored afterwards.
            MakePixelPerfect();
            if (isScale) transform.localScale = scale;
        }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        // The flag makes CompleteCallBack repeat pixel-perfect sizing for a sprite that finishes
        // loading later.
        isMakePixelPerfect = true;
    }

    public void SetLocScale(float x, float y, float z)
    {
        isScale = true;
        scale = new Vector3(x, y, z);
        transform.localScale = scale;
    }

    /// <summary>
    /// 卸载
    /// </summary>
    public virtual void Unload()
    {
        this.gameObject.SetActive(false);
        _url = "";
    }

    public virtual void Clean()
    {
        // Unload deactivates the object and clears _url before the atlas and sprite data are
        // dropped and the object is destroyed.
        this.Unload();
        this.atlas = null;
        this.spriteName = "";
        if (this.mSprite != null) this.mSprite = null;
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public GameObject owner
    {
        get { return this.gameObject; }
    }
}
