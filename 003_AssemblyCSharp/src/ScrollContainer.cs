/*
 * Builds a soft-clipped vertical scroll area of w by h. createChildren adds a scrollbar child and
 * a "panel" child carrying the clipping UIPanel, UIDraggablePanel, drag collider,
 * UIDragPanelContents and SpringPanel. setSize, showBar and dragable are read once there, so they
 * must be set before Start. Content goes under content's gameObject, and Update keeps the drag
 * collider matching the draggable bounds, so empty space between items can still be dragged.
 * onUpdateBar is registered with the default FrameTimerManager to refresh the scrollbar.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class ScrollContainer : MonoBehaviour {

	public int w=200;
	public int h=300;
	public int depth=1;
	public bool dragable=false;
	public UIEventListener.VoidDelegate onComplete;
	private UIScrollBar bar;
	private bool _isShowBar=false;
	public SpringPanel spritepanel;
	public UIDraggablePanel dragPanel;
	public UIDragPanelContents dragContent;	
	public UIPanel content;
	private BoxCollider dragcollider;	
	/// <summary>
	/// Starts as a unit box so the first real bounds compare as different.
	/// </summary>
	private Bounds b= new Bounds(new Vector3(1,1,1),new Vector3(1,1,1));

	void Start () {
		gameObject.transform.localScale=Vector3.one;	
		Style.init();
		createChildren();
	}
	private void createChildren(){			
		
		GameObject go=new GameObject("scrollbar");
		go.layer=this.gameObject.layer;
		go.transform.parent=this.gameObject.transform;
		go.transform.localScale=Vector3.one;
		// The scrollbar sits at the right edge, x = w.
		go.transform.localPosition=new Vector3(w,-180,0);
		bar=go.AddComponent<UIScrollBar>();
		bar.backgroundWidget=NGUITools.AddWidget<UISlicedSprite>(bar.gameObject);
		(bar.backgroundWidget as UISprite).atlas=MyUISettings.atlas;
		(bar.backgroundWidget as UISprite).spriteName="ScrollBar_verticalBGImage";
		bar.backgroundWidget.SetDimensions(6,h,1);
		BoxCollider c1=bar.backgroundWidget.gameObject.AddComponent<BoxCollider>();
		c1.center=new Vector3(0,-0.5f,1);
	
		bar.foregroundWidget=NGUITools.AddWidget<UISlicedSprite>(bar.gameObject);
		(bar.foregroundWidget as UISprite).atlas=MyUISettings.atlas;
		(bar.foregroundWidget as UISprite).spriteName="ScrollBar_thumbVertical_defaultImage";		
		bar.foregroundWidget.SetDimensions(4,h,1);
		bar.fillDirection=UIProgressBar.FillDirection.TopToBottom;
		bar.alpha=1;
		bar.gameObject.SetActive(_isShowBar);
		BoxCollider c=bar.foregroundWidget.gameObject.AddComponent<BoxCollider>();
		c.center=new Vector3(0,-0.5f,0);
		go=new GameObject("panel");
		go.layer=this.gameObject.layer;
		go.transform.parent=this.gameObject.transform;
		go.transform.localPosition=new Vector3(0,0,0);		
		go.transform.localScale=Vector3.one;
		//幕后工作！要加裁剪
		content=go.AddComponent<UIPanel>();
		content.clipping=UIDrawCall.Clipping.SoftClip;
			
		// A centre of (w/2, -h/2) puts the panel origin at the top-left corner. For example, 200
		// by 300 gives a centre of (100, -150).
		content.baseClipRegion=new Vector4(w/2,-h/2,w,h);
		content.clipSoftness=new Vector2(1f,1f);
		content.depth=depth;
		
		//整个内容都是drag.所以边缘有空的地方，定义边缘。
		dragPanel=go.AddComponent<UIDraggablePanel>();		
		dragPanel.verticalScrollBar=bar;
		dragPanel.disableDragIfFits=false;
		// A zero x scale limits dragging to the vertical axis.
		dragPanel.scale=new Vector3(0,1,0);		
		dragPanel.onDragFinished=onDragFinished;
		dragcollider=go.AddComponent<BoxCollider>();
		// The collider stays disabled unless dragable was true before Start.
		dragcollider.enabled=dragable;		
		//只要有这个控件到这个容器中就会随着拖动而拖动。
		dragContent=go.AddComponent<UIDragPanelContents>();			
		dragContent.draggablePanel=dragPanel;
		spritepanel=go.AddComponent<SpringPanel>();
		spritepanel.strength=13f;
		
		
		// onComplete fires once every child exists, before setDepth.
		if(onComplete!=null)onComplete(gameObject);
		AssemblyCSharp.FrameTimerManager.getInstance("default").add(30,1,onUpdateBar);	
		setDepth(depth);
	}
	private void onUpdateBar(){
		dragPanel.UpdateScrollbars(true);
	}
	private void onDragFinished(){
	}
	
	private void check(){
		if(spritepanel.enabled)return ;
		AssemblyCSharp.FrameTimerManager.getInstance("default").remove(check);
		
		Vector2 offset= content.clipOffset;
		//实现一个滚动条向下滚动的时候，内容的位置保持不变			
		if(content.baseClipRegion.y>-h/2){		
			content.clipOffset=new Vector2(offset.x,offset.y+content.baseClipRegion.y+h/2);
			this.content.transform.localPosition=Vector3.zero;			
			content.baseClipRegion=new Vector4(w/2,-h/2,w,h);			
			dragPanel.UpdateScrollbars(false);			
		}
		if(-content.baseClipRegion.y>h){			
			content.clipOffset=new Vector2(offset.x,0);	
			this.content.transform.localPosition=new Vector3(0f,192f,0f);
			content.baseClipRegion=new Vector4(w/2,-h,w,h);			
			dragPanel.UpdateScrollbars(false);
		}
		
	}
	public void Update(){
		
		// Ignores empty bounds and bounds 50 or less wide, so the collider keeps its last usable
		// size.
		if(!dragPanel.bounds.Equals(b)&&dragPanel.bounds.size!=new Vector3(0,0,0)&&dragPanel.bounds.size.x>50){
			b=dragPanel.bounds;
			dragcollider.center=new Vector3(b.center.x,b.center.y,0);
			dragcollider.size=b.size;
		}
		
	}
	public void setSize(int w,int h){
		this.w=w;
		this.h=h;
	}	
	public void setLocation(float x,float y,float z=0){
		this.gameObject.transform.localPosition=new Vector3(x,y,z);
	}
	public void setBarLocation(Vector3 point){
		this.bar.gameObject.transform.localPosition=point;
	}
	
	public void showBar(bool s){
		_isShowBar=s;
		// Before Start the bar is null, and the stored flag is applied when it is created.
		if(bar!=null)this.bar.gameObject.SetActive(s);
	}
	
	public void setDepth(int depth){
		this.depth=depth;
		if(content!=null){
			content.GetComponent<UIPanel>().depth=depth;
		}
	}
}
