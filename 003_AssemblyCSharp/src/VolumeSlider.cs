/*
 * Volume row with a speaker icon, a title label, a background bar and a horizontally filled
 * foreground whose fill shows value. The volume moves in five steps of 0.2. SetValue with click
 * set advances one step and wraps from full to off, which greys the icon and label. SetText and
 * depth must be set before Start, because CreateChildren reads them once; destroy cleans the atlas
 * pieces.
 */
using UnityEngine;
using AssemblyCSharp;

public class VolumeSlider : MonoBehaviour
{
    protected UISprite sprite;
    /// <summary>
    /// 当前值
    /// </summary>
    public float value;
    /// <summary>
    /// 前景
    /// </summary>
    protected UIAtlasUIFilledSprite volumeFg;
    /// <summary>
    /// 图标
    /// </summary>
    private UIAtlasSimpleBg voiceIcon;
    /// <summary>
    /// 当前选中的核索引
    /// </summary>
    private int index;

    /// <summary>
    /// Depth of the icon, label and background; the foreground is drawn one level above.
    /// </summary>
    public int depth;
    /// <summary>
    /// 背景
    /// </summary>
    private UIAtlasSimpleBg volumeBg;

    //title文本
    private string text;
    private UILabel label;

    /// <summary>
    /// destroy
    /// </summary>
    public void destroy()
    {
        if (sprite != null)
            sprite = null;
        if (volumeFg != null)
        {
            volumeFg.Clean();
            volumeFg = null;
        }
        if (voiceIcon != null)
        {
            voiceIcon.Clean();
            voiceIcon = null;
        }
        if (volumeBg != null)
        {
            volumeBg.Clean();
            volumeBg = null;
        }
    }

    // Use this for initialization
    void Start()
    {
        CreateChildren();
    }

    void CreateChildren()
    {

        // The icon and label must exist before SetValue runs at the end, since SetIconEnable
        // changes both.
        voiceIcon = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("setting", "speaker", "uiatlas"), -94, 5, 47, 35);
        voiceIcon.setLocation(-94, 5.3f, 0);
        voiceIcon.setDepth(depth);
        voiceIcon.name = "Icon";

        label = UICreate.createLabel(this.gameObject, text, -50, -3, 100, 30, 20);
        label.pivot = UIWidget.Pivot.Right;
        label.depth = depth;
        label.transform.localPosition = new Vector3(-130, 5f, 0);
        label.effectStyle = UILabel.Effect.None;
        label.name = "label";
        label.color = Color.black;

        //背景
        volumeBg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("setting", "volumeBG", "uiatlas"), 20, 4, 162, 27);
        volumeBg.setLocation(20,4.3f,0);
        volumeBg.name = "VolumeBg";
        volumeBg.setDepth(depth);

        //前景
        volumeFg = UICreate.createUIAtlasUIFilledSprite(this.gameObject, UrlManager.ModuleAtlasPath("setting", "volumeFG", "uiatlas"), 20, 4, 158, 23);
        volumeFg.setLocation(20, 4.3f, 0);
        volumeFg.name = "VolumeFg";
        volumeFg.setFillDirection(UISprite.FillDirection.Horizontal);
        // The fill first uses the raw value; SetValue then snaps it to a step.
        volumeFg.setFillAmount(this.value);
        volumeFg.setDepth(depth + 1);

        SetValue();
    }

    public void SetValue(bool click = false)
    {

        // Truncation maps value to a step from 0 to 5, a click adds one, and step 6 or 0 both
        // become 0, the disabled state. For example, 0.8 gives step 4; a click makes it 5 and
        // value 1.0; another click gives 6, so value drops to 0 and the icon greys.
        this.index = (int)(this.value * 5);
        if (click) this.index++;
        if (this.index >= 6 || this.index == 0)//音量0的时候是禁用状态
        {
            this.index = 0;
            SetIconEnable(false);
        }
        else
            SetIconEnable(true);
        // value is rewritten to the snapped step, so any value between steps is lost here.
        this.value = this.index * 0.2f;
        volumeFg.setFillAmount(this.value);
    }

    /// <summary>
    /// 设置标题文本
    /// </summary>
    /// <param name="text"></param>
    public void SetText(string text)
    {
        // Only stored; a label that already exists keeps its old text.
        this.text = text;
    }

    /// <summary>
    /// 设置是否开启声音功能（是否是灰色）
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetIconEnable(bool isEnable)
    {
        // Does nothing before CreateChildren has created the icon.
        if (voiceIcon != null)
        {
            if (isEnable)
            {
                label.color = Color.white;
                label.effectStyle = UILabel.Effect.Shadow;
                voiceIcon.Url = UrlManager.ModuleAtlasPath("setting", "speaker", "uiatlas");
            }
            else
            {
                label.color = Color.black;
                label.effectStyle = UILabel.Effect.None;
                voiceIcon.Url = UrlManager.ModuleAtlasPath("setting", "disSpeaker", "uiatlas");
            }
        }
    }
}
