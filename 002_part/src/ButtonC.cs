/*
 * Draws NGUI buttons and groups them so that at most one button in a group is selected.
 * ButtonGroupC keeps a static, name-keyed registry of button lists. ButtonC builds its background
 * sprite, label, collider and hover/press sprite swapper in Start. Most setters only store a value
 * and raise the isChange flag, and Update then applies everything at once in changeSize. Assigning
 * groupName moves the button between registry lists. Clicking an unselected grouped button clears
 * its whole group and then selects it. onClick fires on press down, not on release.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ButtonGroupC
{
    /// <summary>
    /// Members are cast to ButtonC in reset, so only ButtonC instances belong here.
    /// </summary>
    private List<Component> list = new List<Component>();
	
	/// <summary>
	/// Groups are created on first lookup and never removed, so they last for the whole app run.
	/// </summary>
	private static Dictionary<string,ButtonGroupC> groupDic = new Dictionary<string,ButtonGroupC>();
	/// <summary>
	/// Unknown names create and store an empty group, so this never returns null. Callers check for
	/// a null name first because Dictionary rejects null keys.
	/// </summary>
	public static ButtonGroupC getGroup(string groupName){
		if(!groupDic.ContainsKey(groupName))
			groupDic[groupName] = new ButtonGroupC();
		return groupDic[groupName];
	}
	
	
	/// <summary>
	/// Duplicates are ignored, so a button is listed at most once per group.
	/// </summary>
	public void add(Component ponent){
		if(list.IndexOf(ponent)<0)
        	list.Add(ponent);
    }
    public void reomve(Component ponent)
    {
        if (list.IndexOf(ponent) >= 0)
            list.Remove(ponent);
    }
	
	/// <summary>
	/// Each member's Selected setter swaps its sprites only if that button has already built its
	/// background.
	/// </summary>
	public void reset(){
        foreach(Component obj in list){
            (obj as ButtonC).Selected = false;
        }
	}
}
public class ButtonC : MonoBehaviour {
	
	public string styleName = "Button";
	
	protected UISprite bg;
	public UILabel label;
	
	private string _groupName;
    public UIEventListener.VoidDelegate onClick;

	private bool _selected;
    private bool _enable = true;

	/// <summary>
	/// Copied from MyUISettings when the component is created; later changes to MyUISettings.atlas
	/// do not reach existing buttons.
	/// </summary>
	public UIAtlas atlas = MyUISettings.atlas;

	public bool isClickSound = true;

    protected BoxCollider collider;

    private int _depth;
	private Color labelColor = Color.white;
    private float labelZ;
	
	private UILabel.Effect labelEffect = UILabel.Effect.Shadow;
	
	private Color effectColor = Color.black;
	
	private int labelFontSize = 24;
	
	/// <summary>
	/// Dirty flag set by the deferred setters and cleared inside changeSize.
	/// </summary>
	private bool isChange;
	
	private string text;
	private int w = 1;
	private int h = 1;
	/// <summary>
	/// Zero means no custom collider size; changeSize then keeps the collider at w by h.
	/// </summary>
	private int cSizeW;
	private int cSizeH;
	
	private Vector3 fontSize = Vector3.zero;
	
	private float colliderZ;
	
	private bool useButtonColor = false;
	public  static  Vector3 normal_size = new Vector3(18, 18, 1);
	
	// Use this for initialization
	void Start () {
        createChildren();
    }
	
	/// <summary>
	/// Order matters here: ImageButtonTestC must exist before setSelect fetches it with
	/// GetComponent, and both widgets must exist before setDepth and updateLabelZ so that values
	/// stored earlier reach them.
	/// </summary>
	protected void createChildren(){
		Style.init();
        GameObject cur_obj = this.gameObject;
		this.gameObject.transform.localScale = new Vector3(1, 1, 1);
        this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y,this.gameObject.transform.localPosition.z);

		collider = NGUITools.AddWidgetCollider(this.gameObject);
		
        UIEventListener listener = UIEventListener.Get(gameObject);
        listener.onPress += onPress;
        listener.onClick += onChange;
		
		bg = NGUITools.AddWidget<UISlicedSprite>(cur_obj);
		
		bg.depth = _depth;
        bg.name = "Background";
		bg.atlas = atlas;
		bg.spriteName  = Style.getValue(styleName, "upSkin");
		
		bg.transform.localPosition = new Vector3(0, 0, 0);
		
		bg.transform.localScale = new Vector3(w, h, 1);
		
		// The placeholder text stays until changeSize runs and writes the stored text.
		label = NGUITools.AddWidget<UILabel>(cur_obj);
        label.name = "label";
		label.text = "button";
		label.effectStyle = labelEffect;
		label.effectColor = effectColor;
        label.transform.localScale = normal_size;
		label.color = labelColor;
        label.transform.localPosition = new Vector3(1, 1, labelZ);
        if (MyUISettings.font != null) 
        {
		    label.font =  MyUISettings.font;	
        }
		
        ImageButtonTestC imageButtonTest = gameObject.AddComponent<ImageButtonTestC>();
        imageButtonTest.target = bg;
		// Applies a Selected value assigned before Start, since the setter skips setSelect while
		// bg is null.
		setSelect();
        setDepth(_depth);
        updateLabelZ(labelZ);
 
	}

    /// <summary>
    /// Uses the label's world x. For example, x = 120 gives local offset (0, 0, z), while x = 30
    /// gives (1, 1, z).
    /// </summary>
    public void updateLabelZ(float z)
    {
        labelZ = z;
        if (label != null)
        {
            if (absFloat(label.transform.position.x) > 50)
            {
                label.transform.localPosition = new Vector3(0, 0, labelZ);
            }
            else 
            {
                label.transform.localPosition = new Vector3(1, 1, labelZ);
            }
        }
    }

    public float absFloat(float value)
    {
        if (value > 0)
        {
            return value;
        }
        else 
        {
            return -value;
        }
    }

    /// <summary>
    /// Only the press-down edge calls onClick; the release is ignored.
    /// </summary>
    void onPress(GameObject g, bool press)
    {
        if (press)
        {
            if (onClick != null)
                onClick(g);
        }
    }

    /// <summary>
    /// Puts the label two depth steps above the background so it draws on top; the stored value is
    /// reapplied in createChildren.
    /// </summary>
    public void setDepth(int d)
    {
        _depth = d;
        if (bg != null)
        {
            bg.depth = _depth;
        }
        if (label != null)
        {
            label.depth = _depth + 2;
        }
    }

    /// <summary>
    /// Ungrouped or already selected buttons do nothing, so b is true whenever the group is reset.
    /// </summary>
    void onChange(GameObject gameobject)
    {
        if (groupName != null && !_selected)
        {
            bool b = !_selected;
            ButtonGroupC.getGroup(groupName).reset();
            Selected = b;
            return;
        }
    }
	
	/// <summary>
	/// When selected, all three states use selectedUpSkin, so hover and press show no visual
	/// change.
	/// </summary>
	private void setSelect(){
		ImageButtonTestC imageButtonTest = gameObject.GetComponent<ImageButtonTestC>();
		if(Selected)
		{
			bg.spriteName = Style.getValue(styleName, "selectedUpSkin");
			imageButtonTest.normalSprite = Style.getValue(styleName, "selectedUpSkin");
			imageButtonTest.hoverSprite = Style.getValue(styleName, "selectedUpSkin");
			imageButtonTest.pressedSprite = Style.getValue(styleName, "selectedUpSkin");
		}else{
			bg.spriteName = Style.getValue(styleName, "upSkin");
			imageButtonTest.normalSprite = Style.getValue(styleName, "upSkin");
			imageButtonTest.hoverSprite = Style.getValue(styleName, "overSkin");
			imageButtonTest.pressedSprite = Style.getValue(styleName, "downSkin");
		}
	}
	public int width{
		get{
			return w;
		}
		set{
			this.w = value;
            
		}
	}
	
	public int height{
		get{
			return h;
		}
		set{
			this.h = value;
		}
	}
	
	/// <summary>
	/// Setting the same value returns early, so no sprite work is done.
	/// </summary>
	public bool Selected{
		get{
			return _selected;
		}set{
			if(_selected==value) return;
			_selected = value;
			if(bg!=null)
				setSelect();
		}
	}
	
	/// <summary>
	/// Leaves the old group before joining the new one; null means no group.
	/// </summary>
	public string groupName{
	get{
			return _groupName;
		}set{
			if(_groupName == value) return;
			if(_groupName!=null)
				ButtonGroupC.getGroup(_groupName).reomve(this);
			_groupName = value;
			if(_groupName!=null)
				ButtonGroupC.getGroup(_groupName).add(this);
		}
	}

    /// <summary>
    /// Stores the flag only; changeSize applies the disabled skin and enables or disables the
    /// collider.
    /// </summary>
    public bool enable{
	get{
			return _enable;
		}set{
			if(_enable == value) return;
			_enable = value;
            ImageButtonTestC imageButtonTest = gameObject.GetComponent<ImageButtonTestC>();
			isChange = true;
		}
	}
	
	public void setFontSize(Vector3 fSize){
		fontSize = fSize;
		isChange = true;
	}
	
	/**
	 * w,h 按钮大小
	 * */
	public void setSize(int w, int h){
		// Applied on the next Update through changeSize.
		this.w = w;
		this.h = h;
		isChange = true;;
	}
	
	public void setLocation(int x, int y, int z = -10){
		this.gameObject.transform.localPosition = new Vector3(x, y, z);
	}
	
	public void setText(string txt){
		this.text = txt;
		isChange = true;
	}
	
	public string getText(){
		return text;	
	}

    /// <summary>
    /// The background scale is reset and made pixel-perfect before SetDimensions so that its final
    /// size is exactly w by h. isChange is cleared before the custom collider size is applied.
    /// </summary>
    private void changeSize(){
	    if(label ==null) return ;
        label.text = text;
        label.fontSize = this.labelFontSize;
		if(!_enable)
        {
            bg.spriteName  = Style.getValue(styleName, "disabledSkin");
            ImageButtonTestC imageButtonTest = gameObject.GetComponent<ImageButtonTestC>();
            imageButtonTest.normalSprite = Style.getValue(styleName, "disabledSkin");
            imageButtonTest.hoverSprite = Style.getValue(styleName, "disabledSkin");
            imageButtonTest.pressedSprite = Style.getValue(styleName, "disabledSkin");
        }
        else
        {
           setSelect();
        }

        bg.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		bg.MakePixelPerfect();
		bg.SetDimensions(w, h);

        int depthCount = NGUITools.CalculateNextDepth(this.gameObject);
		
		collider.enabled = _enable;
		collider.center = new Vector3(0, 0, colliderZ);
        collider.size = new Vector3(w, h, 0);
        SetButtonColor(useButtonColor);

		isChange = false;
		
		// Both values must be nonzero; for example, setColliderSize(200, 0) is replaced by w by h
		// here.
		if(cSizeW != 0 && cSizeH != 0){
			setColliderSize(cSizeW, cSizeH);
		}
	}
	
	/// <summary>
	/// Applied at once if the collider exists, and stored so that changeSize reapplies it.
	/// </summary>
	public void setColliderSize(int cw, int ch){
		this.cSizeW = cw;
		this.cSizeH = ch;
		if(collider !=null)
        {
              collider.size = new Vector3(cw, ch, 0);  
        }
	}
	
	/// <summary>
	/// Changes only the background sprite; the ImageButtonTestC sprites keep their current values.
	/// </summary>
	public void setNormalState(){
		if(bg!=null){
			bg.spriteName  = Style.getValue(styleName, "upSkin");
		}
	}
	
	public void setColloderZ(float z){
		this.colliderZ = z;
		isChange = true;
	}
	
	// Update is called once per frame
	void Update () {
        // Runs changeSize at most once per frame, however many setters were called.
        if (isChange)
        {
            changeSize();
        }
	}
	
	/// <summary>
	/// Removes the button so that a later group reset does not touch a destroyed component.
	/// </summary>
	void OnDestroy(){
		if(_groupName!=null)
        {
            ButtonGroupC.getGroup(_groupName).reomve(this);
        }
	}
	
	/// <summary>
	/// Stored so that createChildren applies it if the label does not exist yet.
	/// </summary>
	public void changeLabelColor(Color color){
		this.labelColor = color;
		if(label!=null)
			label.color = color;
	}
	
	public void effectStyle(UILabel.Effect effect, Color color){
		this.labelEffect = effect;
		this.effectColor = color;
		if(label!=null){
			label.effectStyle = this.labelEffect;
			label.effectColor = this.effectColor;
		}
	}
	
	public int FontSize{
	    set{
			this.labelFontSize = value;
			isChange = true;
		}
	}

    /// <summary>
    /// With no background yet, the button marks itself dirty so that changeSize calls this again
    /// after Start.
    /// </summary>
    public void SetButtonColor(bool isUseButtonColor = true) 
    {
        useButtonColor = isUseButtonColor;
        if (bg == null)
        {
            isChange = true;
            return;
        }
        if (useButtonColor)
        {
            UIButtonColor buttonColor = gameObject.AddComponent<UIButtonColor>();
            buttonColor.tweenTarget = bg.gameObject;
            // Hover tint built from RGB 153, 255, 51.
            buttonColor.hover = new Color(153 / 255f, 255 / 255f, 51 / 255f);
        }

    }
}
