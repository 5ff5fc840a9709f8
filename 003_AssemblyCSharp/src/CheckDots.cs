/*
 * A radio-style dot with a checkmark and an outlined label, built at Start along with a collider
 * and a UICheckbox. groupName membership in ButtonGroup makes clicks select this dot after
 * resetting the group. setText and setLabelColor only set a flag; Update then applies them and
 * resizes the collider to cover the dot and the label.
 */
using UnityEngine;
using AssemblyCSharp;

public class CheckDots : MonoBehaviour {
	public UICheckbox.OnStateChange onStateChange;
	public UIEventListener.VoidDelegate onClick;
	
	public string styleName = "CheckDots";
	private string _groupName;
	private bool selected = false;
	public bool isLabelLeft = false;
	public UILabel label;
	
	protected BoxCollider collider;
	private UICheckbox checkBox;
	
	private Color c = Color.white;

	private UISprite bg;

	void Start () {
		createChildren();
	}
	
	protected void createChildren ()
	{
		GameObject obj = gameObject;
		
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		
		bg =NGUITools.AddWidget<UISprite>( obj);
		bg.name = "Background";
		bg.atlas =MyUISettings.atlas;
		bg.depth = 3;
		bg.spriteName = Style.getValue(styleName,"normal");
		bg.MakePixelPerfect();

		UISprite fg = NGUITools.AddWidget<UISprite>(obj);
		fg.name = "Checkmark";
		fg.atlas = MyUISettings.atlas;
		fg.depth = 4;
		fg.spriteName = Style.getValue(styleName,"selected");
		fg.MakePixelPerfect();





		// Uses whatever text was stored before Start, so early setText values appear at once.
		label = UICreate.createLabel(obj,txt,16,0,0, 30, 20);
		label.effectStyle = UILabel.Effect.Outline;
		label.effectColor = new Color32(136, 52, 38, 255);
		label.SetDimensions(50,18);
		label.depth = 5;
		label.name = "Label";
		
		collider = obj.AddComponent<BoxCollider>();
		collider.size = new Vector3(bg.width * 1.5f, bg.height * 1.5f, 1f);
		
		checkBox=obj.AddComponent<UICheckbox>();
		checkBox.checkSprite=fg;
		checkBox.isChecked=selected;
		//+= is ok but cause warring
		checkBox.onStateChange=(UICheckbox.OnStateChange)System.Delegate.Combine(checkBox.onStateChange ,onStateChange);
		UIEventListener listener = UIEventListener.Get(gameObject);
		listener.onClick += onClick;
		listener.onClick += onChange;
	}
	public void setLabelColor(Color c)
	{
		this.c = c;
		isChange = true;
	}
	/// <summary>
	/// Resetting the group and then selecting keeps this dot selected even when it was already on.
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
	}
	
	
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
	
	public bool Selected
	{
		get { return checkBox != null && checkBox.isChecked; }
		set { 
			selected=value;
			if (checkBox!= null) checkBox.isChecked =selected;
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
	/// <summary>
	/// With a label 50 wide and a dot 20 wide, the collider is 85 wide and the label height plus 5
	/// tall. Its centre x is 85/2 - 10 - 3 = 29, with integer division, which shifts it toward the
	/// label.
	/// </summary>
	void setData()
	{
		if(label)
		{
			label.text = txt;
			label.autoResizeBoxCollider = true;
		}
		
		int labelLeft;
		bool clampText = false;
		label.color = c;
		if(collider)
		{
			collider.size = new Vector3(label.width+bg.width+15 ,label.height+5 );
			labelLeft = (label.width+bg.width+15)/2-bg.width/2-3;;
			collider.center = new Vector3(labelLeft, 0);
		}
		isChange = false;
	}
	void Update()
	{
		if(isChange)setData();
	}
	void OnDestroy() {
		if (_groupName != null) ButtonGroup.getGroup(_groupName).reomve(this);
	}
}
