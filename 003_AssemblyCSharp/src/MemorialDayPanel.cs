/*
 * A tab page listing wedding memory records and the reward count. init builds the widgets, then
 * sends sMemoryInfo. setData reads the list, time and total_time keys that MarryProxy.rMemoryInfo
 * puts in its notification. createUI must run before setData, because setData writes
 * lbl_RewardTimes directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class MemorialDayPanel : MonoBehaviour,ITabbed
{
	private DragList DList_Couple;
	private UILabel lbl_Tips;
	private UILabel lbl_Rule;
	private UILabel lbl_RewardTimes;
	
	private UISprite sp_bg;
	private bool IsCreated ;
	public int TotalTimes;
	public int CurrentTime;

	private List<object> data;
	private void start(){
		gameObject.name="MemorialDayPanel";
		transform.localPosition=Vector3.one;
		AppFacade.getInstance().RegisterMediator(new MarriageKeepsakeMediator(this));
	}
	
	private void createUI(){
		if(DList_Couple==null){
			// The list takes its depth from MarriageKeepsakeWindow.instance, so that window must
			// exist before createUI runs.
			DList_Couple=new DragList (gameObject,new Vector4(394,-148,900,340),DragList.Horizontal,"dragList");
			DList_Couple.setCell<MemoryItem>(105,450,2,2,183, -30);
			DList_Couple.setLocation(68, -44, -2);
			DList_Couple.setBarVisible(false);
			DList_Couple.depth=MarriageKeepsakeWindow.instance.depth;
		}

		if(sp_bg==null){
			sp_bg=UICreate.createUISprite(this.gameObject,"defaultBaseboard3",461,-221);
			sp_bg.SetDimensions(902,406);
			sp_bg.depth=1;
		}

		
		if(lbl_Tips==null){
			lbl_Tips=UICreate.createLabel(this.gameObject,LanUtil.getValue("107919"),30,-395,100,30,20);
			// The background uses depth 1, so the labels at depth 2 draw above it.
			lbl_Tips.depth=sp_bg.depth+1;
			lbl_Tips.name="Tips";
			BoxCollider b=lbl_Tips.gameObject.AddComponent<BoxCollider>();
			b.size=new Vector3(lbl_Tips.width,lbl_Tips.height);
			// The collider is offset by half the width so it covers the label from its origin
			// rightward; lbl_Rule below uses a centre pivot and a zero offset instead.
			b.center=new Vector3(lbl_Tips.width/2f,0);
			lbl_Tips.gameObject.AddComponent<HreflLabel>();
		}
		if(lbl_Rule==null){
			lbl_Rule=UICreate.createLabel(this.gameObject,"label",0,0,100,30,20);
			lbl_Rule.pivot=UIWidget.Pivot.Center;
			lbl_Rule.transform.localPosition=new Vector3(680,-395,0);
			lbl_Rule.depth=sp_bg.depth+1;
			lbl_Rule.name="lbl_Rule";
			lbl_Rule.text="[u]"+LanUtil.getValue(110554)+"[/u]";
			BoxCollider b=lbl_Rule.gameObject.AddComponent<BoxCollider>();
			lbl_Rule.gameObject.AddComponent<UIEventListener>().onClick=OnExplain;
			b.size=new Vector3(lbl_Rule.width,lbl_Rule.height);
			b.center=new Vector3(0,0);
		}
		if(lbl_RewardTimes==null){
			lbl_RewardTimes=UICreate.createLabel(this.gameObject,"label",0,0,100,30,20);
			lbl_RewardTimes.pivot=UIWidget.Pivot.Center;
			lbl_RewardTimes.transform.localPosition=new Vector3(805,-395,0);
			lbl_RewardTimes.depth=sp_bg.depth+1;
			lbl_RewardTimes.name="lbl_RewardTimes";
			lbl_RewardTimes.text="";
		}
	}

	private void OnExplain (GameObject obj){
		IntroduceWindow.getInstance(LanUtil.getValue(110588)).show();
	}

	public void init (){
		// createUI checks each widget for null itself, so repeated init calls do not duplicate
		// widgets; every init re-requests the data.
		if(!IsCreated)createUI();
		AppFacade.getInstance().SendNotification("sMemoryInfo");
	}

	/// <summary>
	/// The DragList is disposed before its reference is dropped; lbl_Tips and sp_bg are only
	/// nulled, so the next createUI builds them again.
	/// </summary>
	public void dispose(){
		if(lbl_Tips!=null){
			lbl_Tips=null;
		}
		if(this.DList_Couple!=null){
			this.DList_Couple.dispose();
			this.DList_Couple=null;
		}

		if(this.sp_bg!=null){
			this.sp_bg=null;
		}
	}
	
	public bool isCreated(){
		return true;
	}
	
	public string getTitle(){
		//以下内容与页签名相同
		return LanUtil.getValue(107920);
	}

	public string getEnglishTitle(){
		//以下内容与页签名相同
		return "MemorialDayPanel";
	}
	
	public void setData(Hashtable data){
		CurrentTime=Convert.ToInt32(data["time"]);
		TotalTimes=Convert.ToInt32(data["total_time"]);
		// CurrentTime and TotalTimes are the two format arguments, for example 1 and 3.
		lbl_RewardTimes.text="[fafc2b]"+string.Format(LanUtil.getValue(110589),CurrentTime,TotalTimes);
		if(DList_Couple != null){
			DList_Couple.setListData(data["list"] as List<object>);
		}
	}
}
