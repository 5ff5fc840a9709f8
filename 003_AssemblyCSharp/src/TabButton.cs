/*
 * Implements a tab-style button on top of NewBieButton. Start builds a sliced-sprite background,
 * an optional label, a collider, event hooks and an ImageButtonTest. The skin is swapped between
 * the Style entries for tabUpSkin and tabDownSkin as the selection changes. Setters for size,
 * text, enabled state and collider depth only mark the button dirty; Update then applies them in
 * changeSize. Gray requests made before the children exist are stored and applied later. Buttons
 * that share a groupName register with ButtonGroup, and a click selects one after resetting the
 * group.
 */
using UnityEngine;
using AssemblyCSharp;

public class TabButton : NewBieButton
{
    
    
    protected UISprite bg;
    
    public UILabel label;

    /// <summary>
    /// Prefix for every Style.getValue lookup. A custom style must define the keys this class
    /// reads.
    /// </summary>
    public string styleName = "TabButton";
	
	private bool _enable = true;
    private bool _selected = false;
    private string _groupName;

    /// <summary>
    /// Picked up from MyUISettings.atlas when the component is created. Change it before Start for
    /// it to affect the background.
    /// </summary>
    public UIAtlas atlas=MyUISettings.atlas;
    public UIEventListener.VoidDelegate onClick;
    public bool isClickSound = true;
    public int labelOffset = -2;

    protected BoxCollider collider;
	
	/// <summary>
	/// Width and height default to 1. Start applies them as the background's scale, and changeSize
	/// turns them into real dimensions.
	/// </summary>
	private int w = 1;
	
	private int h = 1;

    private int _depth;
    /// <summary>
    /// Dirty flag: set by the setters, cleared at the end of changeSize.
    /// </summary>
    private bool isChange;
    private Vector3 fontSize = Vector3.zero;
    private string text;
    private float colliderZ = 0;
    // Use this for initialization
    void Start()
    {
        createChildren();

    }
    protected void createChildren()
    {
        GameObject dragObject = base.gameObject;
        // Builds the button from the current fields, so any setter called before Start only needs
        // to have stored its value.
        base.gameObject.transform.localScale = new Vector3(1,1,1);
        base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x,base.gameObject.transform.localPosition.y,base.gameObject.transform.localPosition.z);

        bg = NGUITools.AddWidget<UISlicedSprite>(dragObject);
        bg.depth = _depth;
        bg.name = "Background";
        bg.atlas = atlas;
        bg.spriteName = Style.getValue(styleName, "tabUpSkin");
        bg.transform.localPosition = new Vector3(0, 0, 0);
        bg.transform.localScale = new Vector3(w, h, 1);

			// A label is created only when HeitiFont is loaded. Otherwise label stays null, and
			// setText and setLabelOutline have no visible effect.
			if (MyUISettings.HeitiFont != null)
			{
	            label = UICreate.createLabel(dragObject, "label", 0, 0, 100, 30, 20);
	            label.name = "label";
	            label.bitmapFont = MyUISettings.HeitiFont;
				label.text = "button";
				label.pivot = UIWidget.Pivot.Center;
	            label.effectStyle = UILabel.Effect.None;
	            label.color = Color.black;
	            label.transform.localPosition = new Vector3(0, labelOffset, -0.1f);
	            label.fontSize = 24;
			}
        // Applies a setGray call made before bg existed.
        if (isSetGray == 1)
        {
            setGray(_isGray);
            isSetGray = 0;
        }


        collider = NGUITools.AddWidgetCollider(dragObject);

        UIEventListener uiHandler = UIEventListener.Get(dragObject);
        uiHandler.onPress += onPress;
        uiHandler.onClick += onChange;
        ImageButtonTest temp = dragObject.AddComponent<ImageButtonTest>();
        temp.target = bg;
        // Runs after ImageButtonTest is added, because setSelect reads that component. Calling
        // setDepth here gives the new label depth + 1.
        setSelect();
        setDepth(_depth);
    }

    public void setLabelOutline(bool enable = false)
    {
        if (label != null)
        {
            if (enable)
            {
                label.effectStyle = UILabel.Effect.Outline;
                label.effectColor = new Color(0.51111114f, 0.25777778f, 0.08444444f);
            }
            else
            {
                label.effectStyle = UILabel.Effect.None;
            }
        }
    }

    /// <summary>
    /// onClick fires on press-down, not on release. Selection is handled separately by onChange on
    /// click.
    /// </summary>
    void onPress(GameObject g,bool press)
    {
        if (press && (onClick!=null))
            onClick(g);
    }

   public void setDepth(int d)
    {
        // The depth is saved even before the children exist, so createChildren can apply it. The
        // label always sits one above the background.
        _depth = d;
        if (bg != null)
        {
            bg.depth = _depth;
        }
        if (label != null)
        {
            label.depth = _depth + 1;
        }
    }

   public void showClickSound()
   {
       AudioUtil.playClickBtnSound();
   }

    void onChange(GameObject gameobject)
    {
        // In a group, clicking an unselected button resets the group first and then selects this
        // one; t is always true here. Grouped clicks play no sound through this method.
        if (groupName != null)
        {
        
            if (!_selected)
            {
                bool t = !_selected;
                ButtonGroup.getGroup(groupName).reset();
                Selected = t;
            }
        }else
        {
            if (!_selected&&isClickSound)
            {
                  showClickSound();
            }
        }
    }
     void setSelect()
    {
       
		// Needs both bg and ImageButtonTest, so it runs only from createChildren, the Selected
		// setter once bg exists, and changeSize. All sprite states get the same image, so hover
		// and press do not change its look.
		ImageButtonTest buttonTest = this.gameObject.GetComponent<ImageButtonTest>();
        if (Selected)
        {
            bg.spriteName = Style.getValue(styleName, "tabDownSkin"); 
            buttonTest.normalSprite = Style.getValue(styleName, "tabDownSkin"); 
            buttonTest.hoverSprite = Style.getValue(styleName, "tabDownSkin"); 
            buttonTest.pressedSprite = Style.getValue(styleName, "tabDownSkin"); 
        }
        else
        {
            bg.spriteName = Style.getValue(styleName, "tabUpSkin"); 
            buttonTest.normalSprite = Style.getValue(styleName, "tabUpSkin"); 
            buttonTest.hoverSprite = Style.getValue(styleName, "tabUpSkin"); 
            buttonTest.pressedSprite = Style.getValue(styleName, "tabUpSkin");
        }
    }

    

    public override int width
    {
        set
        {
		    w = value;
            
        }
        get
        {
            return w;
        }
    }

    public override int height
    {
        set
        {
            h = value;
        }
        get
        {
            return h;
        }
    }


    public bool Selected
    {
        set
        {
            // Setting the same value does nothing. Before Start only the flag is stored, and
            // createChildren then shows it.
            if (_selected == value)
                return;
            _selected = value;

           
            if (bg != null)
            {
                setSelect();
            }
        }
        get
        {
            return _selected;
        }
    }

    public string groupName
    {
        set
        {
            // Changing the name removes the button from the old group before adding it to the new
            // one. Setting null leaves every group.
            if (_groupName == value)
                return;

            if (_groupName != null)
                ButtonGroup.getGroup(_groupName).reomve(this);

            _groupName = value;
            if (_groupName != null)
                ButtonGroup.getGroup(_groupName).add(this);
        }
        get
        {
            return _groupName;
        }
    }
	
	public bool enable
	{
		set
		{
			if(_enable == value)
				return;
			this._enable = value;
			
			ImageButtonTest buttonTest = this.gameObject.GetComponent<ImageButtonTest>();
			
			// Only marks the button dirty. changeSize then picks the disabled skin and turns the
			// collider off.
			isChange = true;
		}
		get
		{
			return _enable;
		}
	}

    public void setFontSize(Vector3 fSize)
    {
        fontSize = fSize;
        isChange = true;
    }

    /// <summary>
    /// Example: setSize(120, 40) makes the next changeSize resize the background to 120x40 and the
    /// collider to (120, 40, 0).
    /// </summary>
    public void setSize(int w,int h)
    {
        this.w = w;
        this.h = h;
        isChange = true;
    }

    public void setLocation(int x, int y, int z = 0, int labelY = -2)
    {
        this.gameObject.transform.localPosition = new Vector3(x, y, z);
        if (label != null)
        {
            // This sets the label's z to 0.01, unlike the -0.1 used in createChildren.
            label.transform.localPosition = new Vector3(0, labelY, 0.01f);
        }
    }

    public void setText(string txt)
    {
        text = txt;
        isChange = true;
    }

    public string getText()
    {
        return text;
    }

    void changeSize()
    {
        // The text reaches the label only here, so a setText call shows up on the next Update.
        if (label != null)
            label.text = text;
        ImageButtonTest buttonTest ;
        if (!_enable)
        {
            bg.spriteName = Style.getValue(styleName, "disabledSkin");
            buttonTest = this.gameObject.GetComponent<ImageButtonTest>();
            buttonTest.normalSprite = Style.getValue(styleName, "disabledSkin");
            buttonTest.hoverSprite = Style.getValue(styleName, "disabledSkin");
            buttonTest.pressedSprite = Style.getValue(styleName, "disabledSkin");
        }
        else
        {
            setSelect();
        }
        // The scale is reset to 1 before SetDimensions, so the size comes from w and h rather than
        // from the scale set in createChildren.
        bg.transform.localScale = new Vector3(1, 1, 1);
        bg.MakePixelPerfect();
        bg.SetDimensions(w, h);

        int d = NGUITools.CalculateNextDepth(this.gameObject);
        collider.enabled = _enable;
        // The collider is centred on the button, at the depth set through setColloderZ.
        collider.center = new Vector3(0, 0, colliderZ);
        collider.size = new Vector3(w, h, 0);
        isChange = false;
    }
    public void setColloderZ(float z)
    {
        colliderZ = z;
        isChange = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Each frame, this applies pending changes and any delayed SetButtonGray request.
        if (isChange)
        {
            changeSize();
        }
        if (isSetBtnGray != 0)
        {
            SetDelayGray();
        }
    }

    void OnDestroy()
    {
        isSetGray = 0;
        // Leaves the group on destroy so the group no longer holds this button.
        if (_groupName != null)
            ButtonGroup.getGroup(_groupName).reomve(this);
    }

    private int isSetGray = 0;
    private bool _isGray = false;

	/**
	* 设置按钮灰度
	*/
    public void setGray(bool isGray)
    {
        _isGray = isGray;
        // Before Start, the call is only recorded. Only true changes the colour; false just clears
        // the stored flag.
        if (bg == null)
        {
            isSetGray = 1;
            return;
        }
        if (_isGray)
		{
			bg.color = Color.gray;
		}
    }

    private void SetDelayGray()
    {
        // Waits until bg exists, then applies the request once and clears it.
        if (isSetBtnGray == 0 || bg == null)
            return;

        SetBtnGray(isSetBtnGray == 1);
        isSetBtnGray = 0;
    }

    /// <summary>
    /// 设置UI组件灰度
    /// </summary>
    public void SetBtnGray(bool isGray)
    {
        if (isGray)
            bg.color = new Color(0, 255, 255, 255);
        else
            bg.color = Color.white;
    }

    private int isSetBtnGray = 0;

    public void SetButtonGray(bool isGray)
    {
        // Encodes the request as 1 for gray and 2 for normal, with 0 meaning none pending. Update
        // carries it out through SetDelayGray.
        isSetBtnGray = isGray ? 1 : 2;
    }
}
