/*
 * An NGUI checkbox built at Start from a background, a checkmark and an optional label (made only
 * when HeitiFont exists). It adds a collider 1.5 times the background and a UICheckbox that drives
 * the checkmark. Values set before Start, such as selected, grey state and text size, are stored
 * and applied in createChildren. Text and label colour are applied in Update through the isChange
 * flag. groupName registers the box with ButtonGroup, so a click resets the group and reselects
 * this box.
 */
using UnityEngine;
using AssemblyCSharp;

public class CheckBox : MonoBehaviour {
	public UICheckbox.OnStateChange onStateChange;
	public UIEventListener.VoidDelegate onClick;
	public delegate void BoolCheckBoxDelegate(CheckBox go,bool state);
	public BoolCheckBoxDelegate onSelect;

	public string styleName = "CheckBox";
	private string _groupName;
	private bool selected = false;
	public bool isLabelLeft = false;
	public UILabel label;
	public UISprite bg;
	private UISprite fg;
	private Color labelColor = Color.white;
	private int _depth = 3;
	private UILabel.Effect labelEffect = UILabel.Effect.Shadow;
	private bool labelEffectChaneged=false;
	public int fontSize;
	
	protected BoxCollider collider;
	private UICheckbox checkBox;
	public VoidCallback callBack;

	/// <summary>
	/// callBack runs once, after the children exist, and is then cleared.
	/// </summary>
	void Start () {
		createChildren();
		if(callBack != null)
		{
			callBack();
			callBack = null;
		}
	}

	protected void createChildren ()
	{
		GameObject obj = gameObject;
		
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

		bg =NGUITools.AddWidget<UISprite>( obj);
		bg.name = "Background";
		bg.atlas =MyUISettings.atlas;
		bg.depth = _depth;
		bg.spriteName = Style.getValue(styleName,"upSkin");
		bg.type = UISprite.Type.Sliced;
		bg.SetDimensions(30, 30);
		
		fg = NGUITools.AddWidget<UISprite>(obj);
		fg.name = "Checkmark";
		fg.atlas = MyUISettings.atlas;
		fg.depth = _depth + 1;
		fg.spriteName = Style.getValue(styleName,"selectedUpSkin");
		fg.MakePixelPerfect();
		
		if(MyUISettings.HeitiFont != null)
		{
			label = UICreate.createLabel(obj,"label",0, 0);
			label.bitmapFont = MyUISettings.HeitiFont;
			label.text = "";
			label.keepCrispWhenShrunk= UILabel.Crispness.Never;
			if (isLabelLeft) {
				label.pivot= UIWidget.Pivot.Right;
				label.transform.localPosition = new Vector3(-20, -2, 0);
			}else {
				label.pivot= UIWidget.Pivot.Left;
				label.transform.localPosition = new Vector3(16, -2, 0);
			}
			label.color = labelColor;
			label.depth = _depth + 2;
			label.effectStyle = UILabel.Effect.Shadow;
			label.effectColor = Color.black;
			if (fontSize !=0){
				label.fontSize= fontSize;
			}
		}
		
		collider = obj.AddComponent<BoxCollider>();
		// A 30×30 background gives a 45×45 hit area.
		collider.size = new Vector3(bg.width * 1.5f, bg.height * 1.5f, 1f);
		
		checkBox=obj.AddComponent<UICheckbox>();
		checkBox.checkSprite=fg;
		checkBox.isChecked=selected;
		//+= is ok but cause warring
		checkBox.onStateChange=(UICheckbox.OnStateChange)System.Delegate.Combine(checkBox.onStateChange ,onStateChange);
		UIEventListener listener = UIEventListener.Get(gameObject);
		// The onClick value is added as it stands now; assigning the field after Start does not
		// change what the listener calls.
		listener.onClick += onClick;
		listener.onClick += onChange;
		SetGray(isGray);
		SetTextSize(txtW,txtH);
	}

	public void setLabelColor(Color c)
	{
		labelColor = c;
		isChange = true;
	}
	public void setLabelEffect(UILabel.Effect effect)
	{
		if(labelEffect != effect)
		{
			labelEffect = effect;
			labelEffectChaneged = true;
		}
	}
	public void setDepth(int d)
	{
		_depth = d;
		if(bg != null)
		{
			bg.depth = _depth;
		}
		if(fg != null)
		{
			fg.depth = _depth + 1;
		}
		if(label != null)
		{
			label.depth = _depth + 2;
		}
	}
	/// <summary>
	/// In a group, the whole group is reset and this box set selected again, so clicking an already
	/// selected box keeps it selected.
	/// </summary>
	private void onChange(GameObject gameobject)
	{
		AudioUtil.playClickBtnSound();
		if (groupName != null)
		{
			bool state=Selected;
			ButtonGroup.getGroup(groupName).reset();
			if(!state)state=true;
			Selected=state;
		}

		SetLabelColor();
		if (onSelect != null)
		{
			onSelect(this, Selected);
		}
	}
	

	/// <summary>
	/// Changing the name moves the box from the old group to the new one; null leaves any group.
	/// </summary>
	public string groupName
	{
		get { return _groupName; }
		set
		{
			if (_groupName == value) return;
			if (_groupName != null) ButtonGroup.getGroup(_groupName).reomve(this);
			_groupName = value;
			if (_groupName != null) ButtonGroup.getGroup(_groupName).add(this);
			
		}
	}
	private bool isGray = false ;
	
	/// <summary>
	/// Before Start the getter returns false, while the setter stores the value so createChildren
	/// can apply it.
	/// </summary>
	public bool Selected
	{
		get { return checkBox != null && checkBox.isChecked; }
		set { 
			selected=value;
			if (checkBox!= null) checkBox.isChecked =selected;

			SetLabelColor();
		}
	}
	public void setLocation(int x ,int y ,int z = 0)
	{
		gameObject.transform.localPosition = new Vector3(x , y , z);
	}
	bool isChange = false;
	string txt;
	public void setText(string txt)
	{
		this.txt = txt;
		isChange = true;
	}

	private void setData()
	{
		if(label != null)
		{
			label.text = txt;
			label.color = labelColor;
		}
		
		SetLabelColor ();

		isChange = false;
	}
	void Update()
	{
		if(isChange)setData();
		
		if (labelEffectChaneged)
		{
			label.effectStyle   =  labelEffect;
			labelEffectChaneged	=  false;
		}
	}

	void OnDestroy() {
		if (_groupName != null) ButtonGroup.getGroup(_groupName).reomve(this);
	}

	/// <summary>
	/// Only affects boxes whose label sits on the left: selected gives white text with a shadow,
	/// unselected gives labelColor with no effect.
	/// </summary>
	public void SetLabelColor()
	{
		if(label != null && isLabelLeft )
		{
			if(Selected )
			{
				label.color = Color.white;
				label.effectStyle = UILabel.Effect.Shadow;
			}
			else
			{
				label.color = labelColor;
				label.effectStyle = UILabel.Effect.None;
			}
		}
	}

	/// <summary>
	/// The collider is enabled or disabled only once bg exists; before that, createChildren applies
	/// the stored flag.
	/// </summary>
	public void SetGray(bool isGray)
	{
		this.isGray = isGray;
		if (bg != null)
		{
			bg.color	= isGray ? Color.gray : Color.white ;
			collider.enabled=!isGray;
		}

	}

	private int txtW;
	private int txtH;
	/// <summary>
	/// A zero width or height leaves the label layout alone. Otherwise the label is pinned top-left
	/// at the given width and grows in height.
	/// </summary>
	public void SetTextSize(int w , int h )
	{
		txtW = w;
		txtH = h;
		if(label != null && w != 0 && h!= 0 )
		{
			label.overflowMethod = UILabel.Overflow.ResizeHeight;
			label.SetDimensions(w,h);
			label.pivot = UIWidget.Pivot.TopLeft;
			label.transform.localPosition = new Vector3(16,14);
		}
	}
}
