/*
 * Adds a cooldown display on top of a draggable pack-item image. showCool fills the mask sprite
 * inherited from LockImage by remaining over total time and writes the seconds left, or for a cell
 * with no Value a localized text with cycling dots, into a lazily created label. reset clears
 * both; it runs at 100 percent, on Unload and after every SetValue. One effect object is shared
 * through the PackUtil singleton: showEffect moves or loads it onto this image, destoryUnuseEffect
 * destroys it, and hideUnuseEffect only hides it.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Runtime;

/**
 * 带冷却遮罩的物品图
 * 创建日期：20131211
 * */
public class CoolDownImage : DragAbleImage
{
    /// <summary>
    /// Created only by intiLabel, so it stays null until a cooldown with time left or showEffect
    /// needs it; reset and ShowCanOpen check for null.
    /// </summary>
    private UILabel coolTimeLabel; //冷却剩余的时间显示,只有当发生遮住效果的时候才显示出来
    private bool cooling = false; // 这个图标是否在正在冷却
    /// <summary>
    /// Set only by showUnuseEffect; showEffect removes the shared effect unless it is true.
    /// </summary>
    private bool canShowEquip;
    public CoolDownImage()
    {

    }

    public bool isCooling
    {
        get { return cooling; }
    }

    protected override void createChildren()
    {
        base.createChildren();
    }

    /**
     * 遮罩时间文本初始化
     * **/
    private void intiLabel()
    {//冷却显示文字
        if (coolTimeLabel == null)
        {
            coolTimeLabel = UICreate.createLabel(this.gameObject, "label", 0, 0, 100, 30, 20);
            coolTimeLabel.text = "";
            coolTimeLabel.name = "coolTimeLabel";
            coolTimeLabel.pivot = UIWidget.Pivot.Center;
            coolTimeLabel.transform.localPosition = new Vector3(0, 0, -4.9f);
            // Re-layer so the new label gets 4 + baseDepth, one above the mask at 3 + baseDepth.
            setPackImageDepth(baseDepth);
        }
    }

    public override void setPackImageDepth(int d)
    {
        base.setPackImageDepth(d);
        if (coolTimeLabel != null)
            coolTimeLabel.depth = 4 + baseDepth;
    }

    /// <summary>
    /// Static, so all instances share one counter; each showCool call advances it, and count % 4
    /// picks 0 to 3 dots.
    /// </summary>
    private static int count = 0;
    
    /**
     * 显示冷却时间
     * **/
    public void showCool(int percent, int remainTime, int totalTime)
    {
        count++;
        // Example: remainTime 3 and totalTime 10 give a fill of 0.3; for an empty cell a count of
        // 6 appends a line break and two dots, so the text pulses over successive calls.
        if (percent == 100)
        {
            reset();
        }
        else
        {
            initMasktexture();
            if (masktexture != null)
            {
                masktexture.color = CoolDownEffect.grayMask;
                masktexture.fillAmount = ((float)remainTime) / totalTime;
                cooling = true;
                destoryUnuseEffect();//正在冷却，就吧万能跳跃特效干掉

                if (remainTime > 0)
                    intiLabel();
                if (Value == null)//如果是英雄的空位
                {
                    string addStr = "\n";
                    for (int i = 0;i < (count % 4);i++ )
                        addStr += ".";
                    coolTimeLabel.spacingY = -8;
                    coolTimeLabel.text = LanUtil.getValue(110213) + addStr;
                }
                else
                    coolTimeLabel.text = remainTime + "";
            }
        }
    }
    //显示是否能使用万能跳跃的效果
    public void showUnuseEffect(bool isShowUnuseEffect = false)
    {
        canShowEquip = isShowUnuseEffect;
        if (isShowUnuseEffect)
        {
            PackUtil.getInstance().equipCoolDownImage = this; //保存最后的一个，有可能会有多个
        }
        else
        {
            // Turning the flag off hides the shared effect but keeps the object for reuse by
            // showEffect.
            if (PackUtil.getInstance().equipEffect != null)
            {
                PackUtil.getInstance().equipEffect.gameObject.SetActive(false);
            }
        }
    }

    public void showEffect()
    {
        // Past this gate the effect is removed unless the cell is not cooling, is flagged, has
        // cellType 0 or 22, and has an index equal to PackListUtil's packCounts.
        if (!GlobalVar.coolManager.canUse(PackConfig.PACKCELLWAITCD)) return;

        if (cooling || !canShowEquip || (cellType != 0 && cellType != 22))
        {//如果是装备位置就播放高亮效果
            destoryUnuseEffect();
            return;
        }

        if (index != PackListUtil.getInstance().packCounts)
        {
            destoryUnuseEffect();
            return;
        }

        if (PackUtil.getInstance().equipEffect != null)
        {
            PackUtil.getInstance().equipEffect.gameObject.SetActive(true);
            // Reparenting moves the one shared effect away from whichever image held it before.
            PackUtil.getInstance().equipEffect.transform.parent = this.transform;
            PackUtil.getInstance().equipEffect.transform.localScale = new Vector3(GlobalVar.winScale, GlobalVar.winScale, GlobalVar.winScale);
            PackUtil.getInstance().equipEffect.transform.localPosition = Vector3.zero;
        }
        else
        {
            // Loading is asynchronous; loadEffectComplete finishes the placement when the bundle
            // arrives.
            LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"), loadEffectComplete, null, null, null, 2);
        }
        
        intiLabel();
        Invoke("ShowCanOpen", 0.1f);

    }

    private void loadEffectComplete(LoadParam param)
    {
        // Any previous effect is destroyed first so only one instance exists; the new one starts
        // hidden when isEquipeffectShow is false.
        destoryUnuseEffect();
        PackUtil.getInstance().equipEffect = GameObject.Instantiate(param.assetbundle.Load("GUI_qianghua_gold")) as GameObject;
        PackUtil.getInstance().equipEffect.name = "effect";
        if (!PackUtil.getInstance().isEquipeffectShow)
        {
            PackUtil.getInstance().equipEffect.gameObject.SetActive(false);
        }
        PackUtil.getInstance().equipEffect.transform.parent = this.transform;
        PackUtil.getInstance().equipEffect.transform.localScale = new Vector3(GlobalVar.winScale, GlobalVar.winScale, GlobalVar.winScale);
        PackUtil.getInstance().equipEffect.transform.localPosition = Vector3.zero;
        EffectUitl.resetShader(PackUtil.getInstance().equipEffect.transform);
        LoadManager.getInstance().removeResource(param.url);
    }

    /// <summary>
    /// The text is set only while no mask sprite exists, as for an image that has never cooled or
    /// whose mask Clean dropped.
    /// </summary>
    private void ShowCanOpen()
    {
        //只有装备的cooldownimage会调用
        if (coolTimeLabel != null && masktexture == null)
            coolTimeLabel.text = LanUtil.getValue(110214);
    }

    public void destoryUnuseEffect()
    {
        if (PackUtil.getInstance().equipEffect != null)
        {
            GameObject.Destroy(PackUtil.getInstance().equipEffect);
            PackUtil.getInstance().equipEffect = null;
            PackUtil.getInstance().equipCoolDownImage = null;
        }
    }


    public void hideUnuseEffect()
    {
        if (PackUtil.getInstance().equipEffect != null)
        {
            PackUtil.getInstance().equipEffect.gameObject.SetActive(false);
        }
    }

    private void CoolPreEffect() { }
    private void CoolOverEffect() { }

    public void reset()
    {
        // The fill is zeroed only when a cooldown was running; the label is emptied either way.
        if (cooling)
        {
            if (masktexture != null)
            {
                masktexture.fillAmount = 0;
            }
        }
        cooling = false;
        if (coolTimeLabel != null)
        {
            coolTimeLabel.text = "";
        }
    }

    protected override void Unload()
    {//重置参数
        // reset runs before the base Unload, which then clears the lock and lets filterManager
        // zero the mask.
        reset();
        base.Unload();
    }

    public override void Clean()
    {
        base.Clean();
        // Dropping the mask reference makes the next initMasktexture build a new sprite;
        // cancelling the pending ShowCanOpen keeps it from writing to a cleaned image.
        masktexture = null;
        CancelInvoke("ShowCanOpen");
    }
    protected override void SetValue(IToolVO data)
    {
        base.SetValue(data);
        // Resetting after the base call means a new item never inherits the previous cooldown
        // display.
        reset();
    }
}
