/*
 * Extends ToolImage with a lock flag and a lazily created fill sprite used as a gray mask. While
 * isLock is set, onSingeClickHandle ignores clicks. On Unload the lock is cleared and
 * filterManager sets the mask fill to match it. The mask is kept at 3 + baseDepth through
 * setPackImageDepth and resized on LoadUrl and changeSize; CoolDownImage reuses it for its
 * cooldown fill.
 */
using UnityEngine;
/**
 * 能锁定不做更新处理的image
 * 创建日期：121208
 * */
public class  LockImage : ToolImage
{
    private bool _locked=false;
    protected UIFilledSprite masktexture;//置灰用
    public bool needBoxCollider = true;
    public LockImage(){

    }

    protected override void createChildren()
    {
        base.createChildren();
        // The collider is on only when needBoxCollider and enable are both true; changeSize
        // applies the same rule again.
        boxCollider.enabled = needBoxCollider && enable;
    }

    public bool isLock
    {
        set { _locked = value; }
        get { return _locked; }
    }

    protected override void initTexture()
    {
        base.initTexture();
        setPackImageDepth(baseDepth);
    }
    public void initMasktexture()
    {
        if (this.masktexture == null)
        {
            //初始化masktexture
            this.masktexture = NGUITools.AddWidget<UIFilledSprite>(this.gameObject);
            this.masktexture.name = "masktexture";
            this.masktexture.atlas = MyUISettings.atlas;
            this.masktexture.spriteName = "hangBtnClick";
            this.masktexture.transform.localPosition = new Vector3(0, 1.5f, -2.1f);
            // A fresh mask has zero fill, so it shows nothing until a caller sets fillAmount.
            this.masktexture.fillAmount = 0;
            this.masktexture.transform.localScale = new Vector3(1f, 1f, 1);
            this.masktexture.SetDimensions(PackUtil.packBgWidth, PackUtil.packBgHeight);
            setPackImageDepth(baseDepth);
        }
    }

    /// <summary>
    /// The mask sits at 3 + baseDepth, between the icon at 2 and the count and bind widgets at 4.
    /// </summary>
    public override void setPackImageDepth(int d)
    {
        base.setPackImageDepth(d);
        if (this.masktexture != null)
            this.masktexture.depth = 3 + baseDepth;
    }

    protected override void LoadUrl(string url)
    {
        base.LoadUrl(url);
        if (this.masktexture != null)
        {
            this.masktexture.transform.localScale = new Vector3(1f, 1f, 1);
            this.masktexture.SetDimensions(PackUtil.packBgWidth, PackUtil.packBgHeight);
        }

    }

    protected override void changeSize()
    {
        base.changeSize();
        if (this.masktexture != null)
        {
            this.masktexture.transform.localScale = new Vector3(1, 1, 1);
            // Unlike LoadUrl and initMasktexture, which use the pack background dimensions, this
            // follows the image's current width and height.
            this.masktexture.SetDimensions(width, height);
        }
        boxCollider.enabled = needBoxCollider && enable;
    }

    protected override void Unload()
    {
        base.Unload();
        // The lock is cleared before filterManager runs, so after Unload the mask fill is 0.
        isLock = false;
        filterManager();
    }

    protected override void onSingeClickHandle()
    {
        if (isLock) return;
        base.onSingeClickHandle();
    }
     
    public void lockImg(bool lockType)
    {
    }

    /// <summary>
    /// Locked gives full fill in the gray mask color, unlocked gives zero fill, and with no mask
    /// nothing happens.
    /// </summary>
    protected void filterManager()
    {
        if (masktexture == null)
            return;

        if (!isLock)
        {
            masktexture.fillAmount = 0;
        }
        else
        {
            masktexture.fillAmount = 1;
            masktexture.color = CoolDownEffect.grayMask;
        }
    }
}
