/*
 * Builds a drop-down selector over itemsList. SetSize, SetLocation and SetDepth only store values,
 * so they must run before Start, which builds the closed control from them: a background sprite, a
 * current-value label, an arrow, a UIPanel and a BoxCollider. A click toggles OnOpenSelects, which
 * builds one clickable label per item under a new selectPanel and tweens them up or down according
 * to dir. OnItemClick stores the chosen index, shows its text, closes the list and fires
 * OnItemSelect. Close destroys every list label, the background and selectPanel, so each opening
 * rebuilds the list from itemsList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
		
			
public class PopupList : MonoBehaviour{
	public UIEventListener.VoidDelegate OnItemSelect;
	public List<object> itemsList=new List<object>();
	private List<UILabel> labelList=new List<UILabel>();
	/// <summary>
	/// x and y are used only when the label is created, and z is the depth coordinate of the opened
	/// list.
	/// </summary>
	private int x,y,z;
	private UISprite backSprite;
	private UILabel label;
	private UISprite arrow;
	private int w,h;
	private GameObject selectPanel;
	private UISprite mBackground;
	/// <summary>
	/// Widest printed item width seen while building the list, never less than w. Close resets it
	/// to 0.
	/// </summary>
	private float labelW;	
	private int index;
	private UIPanel panel;
	private BoxCollider bc;
	private TweenScale backTs;
	private int depth=0;
	
	private bool isOpen=false;
	public Direction dir=Direction.Up;
	
	public int Index{
		get{return index;}
		set{index=value;}
	}
	public object Value{
		get{return itemsList[index];}
		// A value missing from itemsList sets Index to -1. The label exists only after Start.
		set{Index=itemsList.IndexOf(value);
		label.text=value.ToString();
		}
	}
	void Start () {		
		if (backSprite == null){
			
			backSprite=UICreate.createUISprite(gameObject,"ComboBox_defaultImage",0,0);
			backSprite.SetDimensions(w,h);
			backSprite.name="backSprite";
			backSprite.depth=depth;
		}
		bc= gameObject.AddComponent<BoxCollider>();
		// Closed-state hit area, 20 wider and 5 taller than the control and shifted 10 toward the
		// arrow side. Close restores the same values.
		bc.center=new Vector3(10,0,0);
		bc.size=new Vector3(w+20,h+5,0);	
		
		UIEventListener listener=UIEventListener.Get(gameObject);
		listener.onClick=OnOpenSelects;
		if(null==label){
			// itemsList must already hold an entry at index, which is 0 by default.
			label=UICreate.createLabel(this.gameObject,itemsList[index].ToString(),x,y,100,30,20);	
			label.name="currentValue";
			label.overflowMethod=UILabel.Overflow.ClampContent;
			label.fontSize=20;				
			label.SetDimensions(w-10,22);	
			label.pivot=UIWidget.Pivot.Center;
			// The position passed to createLabel is replaced here, so the label is centred on the
			// control.
			label.transform.localPosition=Vector3.zero;
			label.depth=depth+1;
			
		}
		if (arrow == null){			
			arrow=UICreate.createUISprite(this.gameObject,"up1",w/2+5,0,null,null,0);
			arrow.SetDimensions(35,35);	
			arrow.name="arrow";	
			arrow.depth=depth+2;
			if(dir==Direction.Up){
				arrow.transform.localScale=new Vector3(1,1,1);
			}else{
				arrow.transform.localScale=new Vector3(1,-1,1);
			}
		}
		if(null==panel){
			panel=gameObject.AddComponent<UIPanel>();	
			panel.depth=depth;
		}
				
	}
	private void OnOpenSelects(GameObject go){
		if(isOpen){
			Close();	
		}else{
		
		// While open, the collider spans 1136 by 640, so a click outside the item labels reaches
		// OnOpenSelects and closes the list.
		bc.size=new Vector3(1136,640,0);
		bc.center=new Vector3(188,217,0);
		if (selectPanel == null){
			selectPanel = UICreate.createGameObject(gameObject,0,0,0);
			selectPanel.name = "Drop-down List";
		}
		if (mBackground == null)
		{
			mBackground = UICreate.createUISprite(selectPanel, "defaultBaseboard2", 0, 0);
			mBackground.name = "mBackground";					
			mBackground.depth=depth+2;
			
		}
		// backTs is assigned only when a TweenScale is added. Close destroys mBackground, so every
		// opening gets a new one.
		if(null==mBackground.gameObject.GetComponent<TweenScale>())backTs=mBackground.gameObject.AddComponent<TweenScale>();
		if (labelList == null || labelList.Count <= 0)
		{
			for (int i=0;i<itemsList.Count; i++){
				string currentName=itemsList[i].ToString();
				UILabel tempLabel = UICreate.createLabel(selectPanel, currentName, 0,0,100,30,20);
				tempLabel.name = "Label_" + i;
				UIEventListener labelListener=UIEventListener.Get(tempLabel.gameObject);
				tempLabel.depth=depth+3;
				tempLabel.fontSize=20;			
				labelListener.onClick = OnItemClick;
				labelListener.parameter=currentName;
				// Background height is 38 per item. Example: 3 items, widest label 80, w=100 gives
				// labelW 100 and a 115 by 114 background.
				if(tempLabel.printedSize.x>labelW){
					labelW=tempLabel.printedSize.x;
					if(labelW<w)labelW=w;
					mBackground.SetDimensions((int)labelW+15,38*itemsList.Count);
				}	
				TweenPosition tp=tempLabel.gameObject.AddComponent<TweenPosition>();
				tp.duration=0.15f;
				if(dir==Direction.Up){
					tp.from=new Vector3(-tempLabel.printedSize.x/2,35,z);
					// Item i slides to 38+i*37. For example, the third item (i=2) ends at 112.
					tp.to=new Vector3(-tempLabel.printedSize.x/2,38+i*37,z);
				}else if(dir==Direction.Down){
					tp.from=new Vector3(-tempLabel.printedSize.x/2,-35,z);
					tp.to=new Vector3(-tempLabel.printedSize.x/2,-38-i*37,z);
				}
				BoxCollider labelCollider=tempLabel.gameObject.AddComponent<BoxCollider>();
				
				labelCollider.center=new Vector3(tempLabel.printedSize.x/2,0,0);	
				labelCollider.size=new Vector2(w,tempLabel.printedSize.y+10);
				labelList.Add(tempLabel);	
				if(i>0){
					UISprite fenge=UICreate.createUISprite(tempLabel.gameObject,"cutoffRule",tempLabel.printedSize.x/2,-20,null,null,0);
					fenge.SetDimensions(w,2);
					fenge.depth=depth+4;							
				}				
			}
			backTs.from=new Vector3(1,0.2f,1);
			backTs.to=Vector3.one;					
			backTs.duration=0.15f;
			
			if(dir==Direction.Up){
				// A bottom pivot makes the background grow upward from y=15. The Down case uses a
				// top pivot.
				mBackground.pivot=UIWidget.Pivot.BottomLeft;						
				mBackground.transform.localPosition=new Vector3(0,15,z);
			}else if(dir==Direction.Down){
				mBackground.pivot=UIWidget.Pivot.TopLeft;						
				mBackground.transform.localPosition=new Vector3(0,-15,z);
				
			}	
		}
		isOpen=true;
		}
	}
	public void SetDepth(int d){
		depth=d;
	}
	private void OnItemClick(GameObject go){
		UILabel currentLabel=go.GetComponent<UILabel>();		
		if(currentLabel!=null){
			// labelList is filled in itemsList order, so this position is also the item index.
			int i=labelList.IndexOf(currentLabel);
			label.text=labelList[i].text;		
			index=i;
			
		}
		Close();	
		// Listeners receive the PopupList's own gameObject, not the clicked label.
		if(OnItemSelect!=null)OnItemSelect(this.gameObject);
	}
	private void Close(){
		if(labelList!=null&&labelList.Count>0){
			for( int i=labelList.Count,j=0;j<i;j++){
				UnityEngine.Object.Destroy(labelList[j].gameObject);
			}
			// Clearing the list makes the next OnOpenSelects rebuild it.
			labelList.Clear();
		}
		labelW=0;
		if(mBackground!=null){
			UnityEngine.Object.Destroy(mBackground.gameObject);
			mBackground=null;
		}
		if(null!=selectPanel){			
			UnityEngine.Object.Destroy(selectPanel.gameObject);
			selectPanel=null;
		}
		isOpen=false;
		bc.center=new Vector3(10,0,0);
		bc.size=new Vector3(w+20,h+5,0);	
	}	
	public void SetLocation(int x,int y,int z){
		this.x=x;
		this.y=y;
		this.z=z;
	}
	public void SetSize(int w,int h){
		this.w=w;
		this.h=h;
	}
	public enum Direction{
		Up,Down
	}	
}
