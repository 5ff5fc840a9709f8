/// <summary>
/// 文本编辑控件
/// </summary>
using UnityEngine;

public class TextInput : MonoBehaviour
{    
    public string styleName = "TextInput";

    public UIEventListener.VoidDelegate onChange;

    protected UISlicedSprite bg;
    public UILabel label;
    /// <summary>
    /// Horizontal inset of the label; the first line width is 400 - 2 * 6 = 388 until changeSize
    /// recomputes it from w.
    /// </summary>
    protected float padding = 6;
    protected BoxCollider collider;
    public int maxChars = 1000;
    /// <summary>
    /// maxBytes and maxChars are copied to UIInput only in createChildren, so they must be set
    /// before Start.
    /// </summary>
    public int maxBytes = 0;
    private string text = "";
    private UIWidget.Pivot pivotlabel = UIWidget.Pivot.TopLeft;
    private UILabel.Overflow over = UILabel.Overflow.ShrinkContent;
    private int depth = 0;
    public int fontSize = 18;

    /// <summary>
    /// Raised by setSize, setText, SetoverflowMethod and chatLabelPivot; Update then calls
    /// changeSize, which applies all pending values together.
    /// </summary>
    private bool isChange = false;
    private int w = 0;
    private int h = 0;
    public UIInput uiInput;
    /// <summary>
    /// Hooked into uiInput.onChange only during createChildren, so it must be assigned before
    /// Start.
    /// </summary>
    public EventDelegate.Callback onTextChange;
    public int maxLines = 0;

    // Use this for initialization
    void Start()
    {
        createChildren();
    }

    protected virtual void createChildren()
    {
        GameObject gameObject = this.gameObject;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        bg = NGUITools.AddWidget<UISlicedSprite>(gameObject);
        bg.name = "Background";
        bg.atlas = MyUISettings.atlas;
        bg.spriteName = Style.getValue(styleName, "upSkin");
        bg.pivot = UIWidget.Pivot.TopLeft;
        bg.transform.localPosition = new Vector3(0, -2, 0);

        //UI文本label的属性设置
        label = NGUITools.AddWidget<UILabel>(gameObject);
        label.font = MyUISettings.font;
        label.pivot = UIWidget.Pivot.TopLeft;
        label.overflowMethod = over;
        label.transform.localPosition = new Vector3(padding, -7.6f, -0.1f);
        label.supportEncoding = false;

        label.lineWidth = Mathf.RoundToInt(400.0f - padding * 2);
        label.text = text;
        label.transform.localScale = FontConfig.normal_size;
        // The cast truncates -7.6 to -7: after setSize(200, 40) before Start, the label gets 200 -
        // 6 = 194 by 40 - 7 = 33.
        label.SetDimensions(w - (int)label.transform.localPosition.x, h + (int)label.transform.localPosition.y);
        label.maxLineCount = maxLines;
        label.effectStyle = UILabel.Effect.None;
        label.effectColor = new Color(0, 0, 0, 255);
        label.fontSize = fontSize;      
        uiInput = base.gameObject.AddComponent<UIInput>();
        uiInput.label = label;
        uiInput.maxBytes = maxBytes;
        uiInput.characterLimit = maxChars;

        if (onTextChange != null)
        {
            EventDelegate changeDelegate = new EventDelegate(onTextChange);
            uiInput.onChange.Add(changeDelegate);
        }
        collider = NGUITools.AddWidgetCollider(gameObject);
        // The collider uses w and h as known at Start, with integer halves for the centre;
        // changeSize does not resize it.
        collider.center = new Vector3(this.w / 2, -this.h / 2, 1);
        collider.size = new Vector3(this.w, this.h, 1);        
        setDepth(this.depth);
    }

    /// <summary>
    /// Keeps the label one depth above the background. It can be called before Start because the
    /// value is stored and reapplied in createChildren.
    /// </summary>
    public void setDepth(int d)
    {
        this.depth = d;
        if (bg != null)
        {
            bg.depth = d;
        }
        if (label != null)
        {
            label.depth = d + 1;
        }
    }

    public void setSize(int w, int h)
    {
        this.w = w;
        this.h = h;
        this.isChange = true;
    }
    public void setLocation(int x, int y,int z = 0)
    {
        this.gameObject.transform.localPosition = new Vector3(x, y,z);
    }

    public void setText(string txt)
    {
        this.text = txt;
        this.isChange = true;
    }

    /// <summary>
    /// Writes straight to label and uiInput, so createChildren must have run first.
    /// </summary>
    public string Value {
        set
        {
            text = value;
            label.text = value;
            uiInput.value = value; 
        }
		
    }
    
    public void SetoverflowMethod(UILabel.Overflow over)
    {
        this.over = over;
        this.isChange = true;
    }

    public string getText()
    {
        // Returns the empty string before Start.
        if(label == null) return "";
        return label.text;
    }

    public UILabel GetLabel()
    {
        if (label != null)
            return label;
        return null;
    }
    /// <summary>
    /// 刷新文本输入控件
    /// </summary>
    private void changeSize()
    {
        if (label == null) return;
        label.lineWidth = Mathf.RoundToInt(w - padding * 2);
        label.pivot = pivotlabel;
        label.overflowMethod = over;
        // Only the Top pivot moves the label, to x = w / 2 and y -9; other pivots keep the current
        // position.
        if (pivotlabel == UIWidget.Pivot.Top)//是设置为居中
        {//会话label
            label.transform.localPosition = new Vector3(w / 2f, -9.0f, -0.1f);
        }

        // Uses the label's current x, so with the Top pivot the width is w - w / 2.
        label.SetDimensions(this.w - (int)label.transform.localPosition.x, this.h + (int)label.transform.localPosition.y);
        bg.SetDimensions(w, h);

        int depth = NGUITools.CalculateNextDepth(gameObject) ;
        label.text = text;
        label.MakePixelPerfect();
        this.isChange = false;
    }
    
    private char CheckInput(string NowText, char nextChar)
    {
        return ChatUtil.CheckInput(maxChars, NowText, nextChar);
    }

    public void chatLabelPivot(UIWidget.Pivot pivot)
    {
        pivotlabel = pivot;       
        this.isChange = true;
    }

    private void OnInputChanged()
    {
        // Passes this control's GameObject to the listener.
        if (onChange != null) onChange(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        if (isChange) {
            changeSize();
        }
    }

  
}
