/*
 * Draws a bar made of a background sprite, a foreground sprite whose width follows value/max,
 * optional end caps and an optional text label. Settings are kept in the obj dictionary. Setters
 * set isChange, and Update then reapplies everything through setData. Start supplies defaults for
 * max, label and value but not for w and h, so setSize must be called before Start, because
 * createChildren and setData parse obj["w"] and obj["h"].
 */
using UnityEngine;
using System.Collections.Generic;



public class ProgressBar : MonoBehaviour {	
	/// <summary>
	/// Values are read back through ToString and Parse, so ints, longs and floats can all be
	/// stored.
	/// </summary>
	Dictionary<string,object> obj=new Dictionary<string, object>();
	public UISlicedSprite bg;	
	protected UISlicedSprite fg;
	private UISprite left;
	private UISprite right;
	public UISlider uiSlider;
	protected UILabel label;
	public string styleName="ProgressBar";
	protected BoxCollider collider;
	private int _depth;
	private bool scaleChange=false;
	private bool isMove=false;
	
	private bool textVisible=true;
	private Vector3 labelPosition;
	public float value=0f;
	/// <summary>
	/// A value of 0 creates the left and right caps; any other value skips them.
	/// </summary>
	public int showLeftRight=0;
	private bool isChange;
	void Start () {
		
		if(!obj.ContainsKey("max"))obj["max"]=1;
		if(!obj.ContainsKey("label"))obj["label"]="1/1";
		if(!obj.ContainsKey("value"))obj["value"]=1;
		createChildren();
	}
	public void setTextVisible(bool visible=true){		
		textVisible=visible;
		isChange=true;
	}
	protected void createChildren(){
		var go=this.gameObject;
		// Scale is reset to one unless setScale ran first.
		if(!scaleChange)this.gameObject.transform.localScale=new Vector3(1f,1f,1f);	
		bg=NGUITools.AddWidget<UISlicedSprite>(go);		
		bg.name="Background";
		bg.pivot=UIWidget.Pivot.BottomLeft;
		bg.atlas=MyUISettings.atlas;
		bg.spriteName=Style.getValue(styleName,"trackSkin");
		
		bg.transform.localPosition=Vector3.zero;
		bg.transform.localScale=Vector3.one;	
		bg.SetDimensions(43,26);
		fg=NGUITools.AddWidget<UISlicedSprite>(go);
		fg.name="Foreground";
		fg.pivot=UIWidget.Pivot.BottomLeft;
		fg.atlas=MyUISettings.atlas;
		fg.spriteName=Style.getValue(styleName,"barSkin");
		
		fg.transform.localPosition=new Vector3(3f,0.1f,0f);
		fg.transform.localScale=Vector3.one;
		fg.SetDimensions(17,20);
		if(showLeftRight==0){
			left=UICreate.createUISprite(go,"bar_left",-5,1);
			left.name="leftSp";
			left.SetDimensions(23,27);
			right=UICreate.createUISprite(go,"bar_right",0,0);
			right.name="rightSp";
			right.SetDimensions(23,27);
		}
		// The label exists only when a font is set.
		if(MyUISettings.font!=null){
			
			label = NGUITools.AddWidget<UILabel>(go);
			label.bitmapFont = MyUISettings.font;
			label.fontSize = 20;
			label.pivot=UIWidget.Pivot.Center;
			label.text = "50%";
			label.transform.localScale=Vector3.one;			
			label.keepCrispWhenShrunk=UILabel.Crispness.Never;
			label.transform.localPosition = new Vector3(int.Parse(obj["w"].ToString())/2, 0f, -1f);
			label.width=200;
			label.SetDimensions(int.Parse(obj["w"].ToString()),int.Parse(obj["h"].ToString()));
			
		}
		// Reapplies a depth set before the widgets existed: bg at d, fg at d+1, label and caps at
		// d+2.
		setDepth(_depth);
		setData();
	}
	public void setText(string txt){
		obj["label"]=txt;
		isChange=true;
	}
	public void hideLeftRight(){
		showLeftRight=-1;
		if(left!=null){
			left.gameObject.SetActive(false);
		}
		if(right!=null){
			right.gameObject.SetActive(false);
		}
	}
	public void setScale(Vector3 scale){
		this.gameObject.transform.localScale=scale;
		scaleChange=true;
	}
	public void setLocation(float x,float y){
		this.gameObject.transform.localPosition=new Vector3(x,y,0);
	}
	public void setDepth(int d){
		_depth=d;
		if(bg!=null){
			bg.depth=_depth;
		}
		if(fg!=null){
			fg.depth=_depth+1;
		}
		if(label!=null){
			label.depth=_depth+2;	
		}
		if(left!=null)left.depth=_depth+2;
		if(right!=null)right.depth=_depth+2;
	}
	public void setSize(int w,int h){
		obj["w"]=w;
		obj["h"]=h;	
		isChange=true;
	}
	public void setMax(long max){	
		// A zero max becomes 0.01 to avoid dividing by zero. isChange is not set, so the new max
		// appears on the next setData.
		obj["max"]=max==0?0.01f:max;		
	}
	public void setValue(long value){
		obj["value"]=value;
		isChange=true;	
	}
	private void setData(){
		float currentValue=float.Parse(obj["value"].ToString());
		float max=float.Parse(obj["max"].ToString());
		// Fill ratio capped at 1. Example: value 30 and max 120 give 0.25.
		value=Mathf.Min(currentValue/max,1);		
		bg.SetDimensions(int.Parse(obj["w"].ToString()),int.Parse(obj["h"].ToString()));
		// The foreground is inset 7 wide and 5 high, and its width is reset on every call, so the
		// multiplication below never compounds.
		fg.SetDimensions(int.Parse(obj["w"].ToString())-7,int.Parse(obj["h"].ToString())-5);
		if(left!=null)left.SetDimensions(23,int.Parse(obj["h"].ToString())+3);
		if(right!=null){
			right.SetDimensions(23,int.Parse(obj["h"].ToString())+3);
			right.transform.localPosition=new Vector3(int.Parse(obj["w"].ToString())+7,1);
		}
		if(label!=null){
			label.text=obj["label"].ToString();
			label.gameObject.SetActive(textVisible);
			if(isMove)label.transform.localPosition=labelPosition;
		}
		fg.gameObject.SetActive(value>0);
		isChange=false;
		
		// Up to 0.1 the foreground is scaled by value. Above that its width is cut instead.
		// Example: w=207 and value 0.5 give (207-7)*0.5 = 100.
		if(value<=0.1f){
			fg.transform.localScale=new Vector3(value,1f);
		}else{
			fg.transform.localScale=Vector3.one;
			fg.width=(int)(fg.width*value);
		}
		
	}
	
	void Update () {
		if(isChange)setData();
	}
	public void setLabelPosition(Vector3 v){
		labelPosition=v;
		isChange=true;	
		isMove=true;
	}
}
