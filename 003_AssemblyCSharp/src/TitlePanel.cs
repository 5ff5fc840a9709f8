/*
 * Title tab panel. It builds headings, backgrounds, a scrolling list of TitleListItem cells and
 * three static labels. The labels and the instance are static so TitleListItem can reach them
 * without a reference. setTitleInfo fills the description and output for a title. For a title with
 * time left, it also registers setTimeLabel with the "default" frame timer, which counts down
 * through the shared time and desc fields. init requests the title data, and clearCheckStatus
 * resets every cell before a title is marked current.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class TitlePanel : MonoBehaviour,ITabbed {
	private UISprite titleDescBg1;
	private UISprite titleDescBg2;
	private UILabel titleDesc1;
	private UILabel titleDesc2;
	private UISprite titleBg;
	private DragList dragList;
	
	public static UILabel titleDesc;
	public static UILabel titleOutput;
	public static UILabel titleTips;
	public static TitlePanel instance;
	/// <summary>
	/// time holds the remaining count, decremented on each timer tick. desc is the plain
	/// description that is restored when the countdown ends.
	/// </summary>
	public static int time;
	public static string desc;

	public void Start(){
		instance = this;
		createChildren ();
	}

	/// <summary>
	/// Returns the panel recorded by Start; the fallback runs only if no panel has started.
	/// </summary>
	public static TitlePanel getInstance(){
		if(instance == null) {
			instance = new TitlePanel();
		}
		return instance;
	}

	/// <summary>
	/// Does nothing until the labels exist. Each call with time left replaces the setTimeLabel
	/// entry, as FrameTimerManager.add replaces an earlier entry of the same callback.
	/// </summary>
	public static void setTitleInfo(TitleVo vo){
		if (titleDesc != null) {
			titleDesc.text = vo.desc;
			desc = vo.desc;
			time = vo.serverLeftTime;
			// With 3 left, the label shows 3 and time becomes 2. The first tick shows 2 and stores
			// 1. The second tick writes 1, stores 0, and in the same call removes the timer and
			// restores plain desc. If a countdown is still registered when a title with no time is
			// shown, time is now 0, so its next tick removes it and writes the new desc.
			if (vo.serverLeftTime > 0) {
				titleDesc.text = desc+"\n"+string.Format(LanUtil.getValue(101001), 
				                        TimeTransform.getInstance ().transSeconds1 (time,true)); 
				time--;
				FrameTimerManager.getInstance("default").add(FrameTimer.DEFAULT_FRAME_RATE, 0, setTimeLabel);
			}
			titleOutput.text = vo.output;
		}
	}
	
	public static void setTimeLabel(){
		if (time > 0) {
			titleDesc.text = desc+"\n"+string.Format(LanUtil.getValue(101001), 
				                        TimeTransform.getInstance ().transSeconds1 (time,true)); 
			time--;
		}
		// Checked after the decrement so that the tick which reaches 0 also stops the timer.
		if (time == 0) {
			FrameTimerManager.getInstance("default").remove(setTimeLabel);
			titleDesc.text = desc;
		}
	}

	public virtual void createChildren(){
		gameObject.transform.localScale = Vector3.one;
		// titleBg is reused for both heading sprites, so after this method it refers only to the
		// second one.
		titleBg = UICreate.createUISprite (gameObject, "titleBg2", 405, -31);
		titleBg.SetDimensions (240, 35);
		titleBg.name = "titleBg1";
		titleBg.depth = 1;
		titleDesc1 = UICreate.createLabel(gameObject, LanUtil.getValue(100920), 365, -31, 100, 30, 20);
		titleDesc1.name = "titleDesc1";
		titleDesc1.depth = 2;

		titleBg = UICreate.createUISprite (gameObject, "titleBg2", 405, -278);
		titleBg.SetDimensions (240, 35);
		titleBg.name = "titleBg2";
		titleBg.depth = 1;
		titleDesc2 = UICreate.createLabel(gameObject, LanUtil.getValue(100921), 365, -278, 100, 30, 20);
		titleDesc2.name = "titleDesc2";
		titleDesc2.depth = 2;
		
		titleDescBg1 = UICreate.createUISprite(gameObject, "defaultBaseboard6", 405, -130);
		titleDescBg1.SetDimensions(245, 240);
		titleDescBg1.name = "titleDescBg1";
		titleDescBg1.depth = 0;
		
		titleDescBg2 = UICreate.createUISprite(gameObject, "defaultBaseboard6", 405, -328);
		titleDescBg2.SetDimensions(245, 144);
		titleDescBg2.name = "titleDescBg2";
		titleDescBg2.depth = 0;
		
		// One column of 80 by 265 cells with the scrollbar hidden; horizontal paging is turned
		// off.
		if (dragList == null) {
			dragList = new DragList (gameObject,new Vector4(120,-193,280,386), DragList.Horizontal);
			dragList.setCell<TitleListItem>(80, 265, 1, 1,121,-38);
			dragList.setLocation(15, -15, 0);
			dragList.setBarVisible(false);
			dragList.isHorizontalPage = false;
			dragList.depth =FashionUtil.depth;
		}

		// The static labels are created only while null, so later panels reuse the existing
		// references.
		if (titleDesc == null) {
			titleDesc = UICreate.createLabel(gameObject, "",0,0,100,30,20);
			titleDesc.pivot = UIWidget.Pivot.TopLeft;
			titleDesc.SetDimensions(230,200);
			titleDesc.name = "titleDesc";
			titleDesc.spacingY = 4;
			titleDesc.effectStyle = UILabel.Effect.None;
			titleDesc.transform.localPosition= new Vector3(290, -50);
			titleDesc.overflowMethod = UILabel.Overflow.ClampContent;
		}
		
		if (titleOutput == null) {
			titleOutput = UICreate.createLabel(gameObject, "",0,0,100,30,20);
			titleOutput.pivot = UIWidget.Pivot.TopLeft;
			titleOutput.SetDimensions(230,90);
			titleOutput.name = "titleOutput";
			titleOutput.spacingY = 4;
			titleOutput.effectStyle = UILabel.Effect.None;
			titleOutput.transform.localPosition= new Vector3(290,-300);
			titleOutput.overflowMethod = UILabel.Overflow.ClampContent;
		}

		if (titleTips == null) {
			titleTips = UICreate.createLabel(gameObject, LanUtil.getValue(101031),0,0,100,30,20);
			titleTips.pivot = UIWidget.Pivot.TopLeft;
			titleTips.SetDimensions(230,30);
			titleTips.name = "TitleTips";
			titleTips.effectStyle = UILabel.Effect.None;
			titleTips.transform.localPosition= new Vector3(290,-225);
			titleTips.overflowMethod = UILabel.Overflow.ClampContent;
		}


	}
	
	public void setListData(List<object> arr){
		dragList.setListData(arr);
	}
	
	public void init(){
		AppFacade.getInstance ().SendNotification ("sGetTitleInfo");
	}

	
	/// <summary>
	/// Disposes the list and releases the title atlas resource; the static labels and the instance
	/// are left as they are.
	/// </summary>
	public void dispose () {
		if (dragList != null){
			dragList.dispose();
			dragList = null;
		}
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("title","uiatlas"));
	}
	
	public bool isCreated () {
		return true;
	}
	
	public string getTitle () {
		return LanUtil.getValue(101004);
	}
	
	public string getEnglishTitle () {
		return "Title";
	}

	/**清空选择的状态*/public void clearCheckStatus(){
		int len = dragList.list.cellList.Count;
		TitleListItem item=null;
		List<object> arrayList = new List<object>();

		for(int i=0;i<len;i++){
			item = dragList.list.cellList[i] as TitleListItem;
			if(item.titleVo != null)
				item.titleVo.is_current = 0;
			item.checkBox.Selected = false;
			if(item.titleVo != null)
				arrayList.Add(item.titleVo);
		}
		setListData(arrayList);

	}
}
