/*
 * Builds a customer-service reply tab: a list of feedback items on the left, and on the right the
 * selected record's text, its reply, and a five-dot rating. ReadData fills the right side from a
 * ProtoCustomerSVCRecord. The layout depends on record_status, and the rating dots are rebuilt
 * each time. Ratings submitted in this session are kept in Vo, so a record that is shown again
 * appears as already rated. Server traffic goes through AppFacade notifications, for opening,
 * reading, assessing and deleting. Responses come back through setData, ReSort, rDelReply and
 * rAssess.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class ReplyPanel:BasePanel,ITabbed{

    DragList draglist;
    UISprite leftBg;
    UISprite contentBg;
    UILabel contentLabel;
    public static ReplyPanel instance;
    UILabel contentType;
    UILabel replyLabel;
    bool isFinish =false;
    UISprite replyBg;
    public FeedBackItem currentSelect;
    UILabel contentTitle;
    UILabel replyTitle;
    /// <summary>
    /// Holds the record currently shown; setData and rDelReply overwrite this same object in place
    /// before passing it to ReadData.
    /// </summary>
    ProtoCustomerSVCRecord data =new ProtoCustomerSVCRecord();
    BoxCollider contentBc;
    BoxCollider replyBc;
    UIPanel contentUiP;
    UIPanel replyUiP;
    UILabel assessLabel;
	/// <summary>
	/// Ratings submitted in this session, by record id; ReadData copies a matching score into
	/// last_evaluate.
	/// </summary>
	List<ReplyVO> Vo =new List<ReplyVO>();
	CheckDots checkDot;
	List<CheckDots> dotList;
	Button commitBtn;
	/// <summary>
	/// Score sent on commit: 1 to 5 while a dot is chosen, -1 after DisposeAssess.
	/// </summary>
	int selectedDot =-1;
	UISprite titlebg;
	UISprite titlebg2;
	UISprite bg;
	ReplyVO readVo;
		/// <summary>
		/// Stores the last constructed panel in the static instance, so other code can reach the
		/// panel without a reference.
		/// </summary>
		public ReplyPanel(){
			instance =this;

		}
		protected override void OnStart(){
		name ="ReplyPanel";
		dotList=new List<CheckDots>();
		transform.localScale=Vector3.one;
		}


		/// <summary>
		/// Every widget is created only when its field is null, so calling this again adds nothing
		/// and keeps the existing widgets.
		/// </summary>
		void InitUI(){
			if(leftBg==null){
				leftBg =UICreate.createUISprite(gameObject ,"defaultBaseboard6" ,128,  -213,null,null,0);
				leftBg.SetDimensions(264,395);
				leftBg.name="leftBg";
				leftBg.depth =1;

			}

			if(contentTitle == null){
				contentTitle =UICreate.createNormalLabel(gameObject ,LanUtil.getValue(106675) ,490,  -24,100,30,20 ,1);
				contentTitle.name ="contentTitle"; 
				contentTitle.depth =2; 
			}

			if(contentType == null){
				contentType =UICreate.createNormalLabel(gameObject ,LanUtil.getValue(106653) ,678,  -24,100,30,20 ,1);
				contentType.name ="contentType";

			}

			if(contentBg ==null){
				contentBg =UICreate.createUISprite(gameObject ,"defaultBaseboard9" ,525,  -106,null,null,0);
				contentBg.SetDimensions(480,110);
				contentBg.name="contentBg";
				contentBg.depth =1;
			}

			if(contentLabel ==null){
				contentLabel =UICreate.createBlackLabel(gameObject  ,"",290,  -57,580,110,20);
				contentLabel.pivot=UIWidget.Pivot.TopLeft;
				contentLabel.overflowMethod=UILabel.Overflow.ResizeHeight;
				contentLabel.depth =2;
				contentLabel.name ="contentLabel";
				contentLabel.SetDimensions(480,110);
				// Each label gets its own soft-clipped panel with a drag component that scrolls
				// vertically only, so long text scrolls inside its background box.
				contentUiP =contentLabel.gameObject.AddComponent<UIPanel>();
				contentUiP.depth=300;
				contentUiP.clipping=UIDrawCall.Clipping.SoftClip;
				contentUiP.baseClipRegion=new Vector4(234,-49,480,110);
				UIDraggablePanel Dp =contentLabel.gameObject.AddComponent<UIDraggablePanel>();
				UIDragPanelContents dpc=contentLabel.gameObject.AddComponent<UIDragPanelContents>();
				dpc.draggablePanel =Dp;
				Dp.disableDragIfFits=true;
				Dp.scale=new Vector3(0,1,0);
				contentBc =contentLabel.gameObject.AddComponent<BoxCollider>();
				contentBc.size=new Vector2(600,200); 
				contentBc.center=new Vector2(291,-88);

			}

			if(replyTitle == null){
				replyTitle =UICreate.createNormalLabel(gameObject ,LanUtil.getValue(106676) ,490,  -172,100,30,20 ,1);
				replyTitle.name ="replyTitle";
				replyTitle.depth =2; 
			}

			if(titlebg ==null){
				titlebg =UICreate.createUISprite(contentTitle.gameObject ,"titleBg2" ,30,  -10,null,null,0);
				titlebg.SetDimensions(210,33);
				titlebg.depth =1;
			}

			if(titlebg2 ==null){
				titlebg2=UICreate.createUISprite(replyTitle.gameObject ,"titleBg2" ,30,  -10,null,null,0);
				titlebg2.SetDimensions(210,33);
				titlebg2.depth =1;
			}

			if(replyBg ==null){
				replyBg =UICreate.createUISprite(gameObject ,"defaultBaseboard9" ,525,  -253,null,null,0);
				replyBg.SetDimensions(480,110);
				replyBg.name="replyBg";
				replyBg.depth =1;
			}

			if(bg==null){
				bg =UICreate.createUISprite(gameObject ,"defaultBaseboard3" ,382,  -214,null,null,0);
				bg.SetDimensions(790,420);
				bg.depth =0;
			}

			if(replyLabel ==null){
				replyLabel =UICreate.createBlackLabel(gameObject  ,"",286,  -210,580,100,20);
				replyLabel.pivot=UIWidget.Pivot.TopLeft;
				replyLabel.overflowMethod=UILabel.Overflow.ResizeHeight;
				replyLabel.depth =2;
				replyLabel.name ="replyLabel";
				replyLabel.SetDimensions(480,200);
				replyUiP =replyLabel.gameObject.AddComponent<UIPanel>();
				replyUiP.depth=300;
				replyUiP.clipping=UIDrawCall.Clipping.SoftClip;

				replyUiP.baseClipRegion=new Vector4(237,-47,480,110);
				UIDraggablePanel rpDp =replyLabel.gameObject.AddComponent<UIDraggablePanel>();
				UIDragPanelContents rpDpc=replyLabel.gameObject.AddComponent<UIDragPanelContents>();
				rpDpc.draggablePanel =rpDp;
				rpDp.scale=new Vector3(0,1,0);
				rpDp.disableDragIfFits=true;
				replyBc =replyLabel.gameObject.AddComponent<BoxCollider>();
				replyBc.size=new Vector2(600,110); 
				replyBc.center=new Vector2(292,-49);
			}

			if(commitBtn ==null){
				commitBtn =UICreate.createButton(gameObject ,LanUtil.getValue(106677),842,  -375,125,60,24);
				commitBtn.name="commitBtn";
				commitBtn.gameObject.SetActive(false);
				commitBtn.onClick=OnCommitClick;
			}

			if(draglist==null){
				// The left column: FeedBackItem cells of 142 by 255, with the scroll bar hidden.
				draglist =new DragList(gameObject ,new Vector4(0,-121,255,382),DragList.Horizontal ,"dragList");
				draglist.setCell<FeedBackItem> (142,255,1,1,0.0f ,0);
				draglist.setLocation(126,-90,0);
				draglist.setBarVisible(false);
				draglist.depth =300;
			}
		}

		/// <summary>
		/// Sends the chosen score and the shown record's id; the button is disabled only when
		/// rAssess comes back.
		/// </summary>
		private void OnCommitClick(GameObject go){
			Hashtable his =new Hashtable();
			his["score"] =selectedDot;
			his["id"] =data.record_id;
			AppFacade.getInstance().SendNotification("sAssess",his);
		}

		private void OnDotClick(GameObject go){
			CheckDots dc = go.GetComponent<CheckDots>();
			SetDotSelected(dotList.IndexOf(dc));
			// Dots are stored in score order, so list index 3 (the dot named "4") gives a score of
			// 4.
			selectedDot =dotList.IndexOf(dc) +1;
		}

		void SetDotSelected(int index){
			for(int i =0;i <dotList.Count;i++){
				if(i ==index)
					dotList[i].Selected =true;
				else dotList[i].Selected =false;
			}
		}

		/// <summary>
		/// A null or empty list resets the shown record to a blank one with status -1, so neither
		/// status branch in ReadData runs and only the text and collider layout are reset.
		/// </summary>
		public override void setData(object body){
			List<object> list=body as List<object>; 
			if(list== null ||list.Count ==0){
				data.record_id =0;
				data.record_type =0;
				data.record_status =-1;
				data.replay_content="";
				data.content ="";
				ReadData(data);
			}
			draglist.setListData(list);
		}

		public void ReadData(ProtoCustomerSVCRecord data){
			this.data =data; 
			readVo =new ReplyVO();
			// Types 1 to 4 each pick a localized label; any other value leaves the type label
			// blank.
			switch(data.record_type){
			case 1:
				contentType.text =LanUtil.getValue(106653);
				break;
			case 2:
				contentType.text =LanUtil.getValue(106654);
				break;
			case 3:
				contentType.text =LanUtil.getValue(106655);
				break;
			case 4:
				contentType.text =LanUtil.getValue(106656);
				break;
			default:
				contentType.text ="";
				break;
			}

			contentLabel.text =data.content;
		 
			// Removes the previous record's dots first, so the status 1 branch always rebuilds all
			// five and a status 0 record shows none.
			DisposeAssess();
			if(data.record_status ==0) {
				replyLabel.text =LanUtil.getValue(106678);
				commitBtn.gameObject.SetActive(false);
			}else if(data.record_status ==1){
				replyLabel.text =data.replay_content;
				commitBtn.gameObject.SetActive(true);
				if(assessLabel ==null){
					assessLabel =UICreate.createLabel(gameObject ,LanUtil.getValue(106679) ,314,  -326,100,30,20);
					assessLabel.depth =1;
					assessLabel.name="assessLabel"; 
				}else assessLabel.text =LanUtil.getValue(106679);

				// checkDot is null here after DisposeAssess, so the five dots are created in score
				// order 1 to 5 and the last one starts selected with selectedDot set to 5.
				if(checkDot ==null){ 
					checkDot =UICreate.createCheckDots(gameObject ,LanUtil.getValue(106680) ,462 ,-390 );
					checkDot.name ="1"; 
					checkDot.onClick =OnDotClick; 
					dotList.Add(checkDot); 
					checkDot =UICreate.createCheckDots(gameObject ,LanUtil.getValue(106681) ,336 ,-390 );
					checkDot.name ="2"; 
					checkDot.onClick =OnDotClick; 
					dotList.Add(checkDot); 
					checkDot =UICreate.createCheckDots(gameObject ,LanUtil.getValue(106682) ,574 ,-355 );
					checkDot.name ="3"; 
					checkDot.onClick =OnDotClick; 
					dotList.Add(checkDot); 
					checkDot =UICreate.createCheckDots(gameObject ,LanUtil.getValue(106683) ,462 ,-355 );
					checkDot.name ="4"; 
					checkDot.onClick =OnDotClick; 
					dotList.Add(checkDot);
					checkDot =UICreate.createCheckDots(gameObject ,LanUtil.getValue(106684) ,336 ,-355 );
					checkDot.name ="5"; 
					checkDot.Selected =true;
					selectedDot =5;
					checkDot.onClick =OnDotClick; 
					dotList.Add(checkDot);
				}


				// A rating submitted this session overrides the record's last_evaluate, which
				// keeps the button disabled even if the record data has not changed.
				for(int i =0 ;i <Vo.Count;i++) {
					if(Vo[i].id ==data.record_id){
						data.last_evaluate =Vo[i].score;
					} 
				}
				// A last_evaluate of 0 means not yet rated; for example, a value of 3 disables the
				// button and selects list index 2, the dot named "3".
				if(data.last_evaluate ==0){ 
					commitBtn.enable =true;
					commitBtn.setText(LanUtil.getValue(106677));
				}else {
					commitBtn.enable =false;
					commitBtn.setText(LanUtil.getValue(106685));
					SetDotSelected(data.last_evaluate -1);
				}

			}
			// Both labels use a TopLeft pivot and resize their height to fit, so the collider is
			// centred at half the width and minus half the height; a 480 by 110 label gives a
			// centre of (240, -55).
			contentBc.size=new Vector3(contentLabel.width , contentLabel.height);
			contentBc.center =new Vector3(contentLabel.width /2,-contentLabel.height/2);

			replyBc.size=new Vector3(replyLabel.width , replyLabel.height);
			replyBc.center =new Vector3(replyLabel.width /2,-replyLabel.height/2);
			// Resets the position, offset and clip region of both scroll panels, so a new record
			// starts scrolled to the top.
			contentUiP.transform.localPosition =new Vector3(290 ,-57,0);
			contentUiP.clipOffset=Vector2.zero;
				contentUiP.baseClipRegion=new Vector4(234,-49,480,110);
			replyUiP.transform.localPosition =new Vector3(286 ,-210,0);
			replyUiP.clipOffset=Vector2.zero;
			replyUiP.baseClipRegion=new Vector4(237,-47,480,110);
			// The blank record (id 0) never sends a read notification.
			if(data.record_id !=0)
				AppFacade.getInstance().SendNotification("sReadReply" ,data.record_id);
		}

		/// <summary>
		/// Destroys every dot GameObject and clears the list. checkDot is nulled so that the next
		/// replied record builds a new set.
		/// </summary>
		void DisposeAssess(){ 
			if(assessLabel !=null) {
				assessLabel.text ="";
			}

		if(dotList.Count >0 ||dotList!=null) {
			int len =dotList.Count;
			for(int i =0;i <len;i++){
				CheckDots dot = dotList[i];
				UnityEngine.Object.Destroy(dot.gameObject);  
				dot =null;
			}
			dotList.Clear();
			checkDot =null;
		}
			selectedDot =-1;

		}
		
		void OnDeleteClick(GameObject go){ 
		}

		void DeleteReply(){
			AppFacade.getInstance().SendNotification("sDelReply",data.record_id);
		}


		/// <summary>
		/// isFinish is never set in this class, so InitUI runs each time, and its null checks keep
		/// it from duplicating widgets.
		/// </summary>
		public void init() {
			if(!isFinish)
				InitUI();
			AppFacade.getInstance().SendNotification("sOpenReply");
		}
		
		/// <summary>
		/// Drops references to the list and backgrounds, cleans the selected item, and destroys the
		/// rating dots.
		/// </summary>
		public void dispose() {
			if (this.draglist != null) {
				this.draglist.dispose();
				this.draglist = null;
			}
			if(leftBg){
				leftBg=null;
			}

			if(titlebg !=null){
				titlebg=null;
			}
			if(contentBg) contentBg =null;
			if(replyBg)replyBg=null;
			if(currentSelect !=null){
				currentSelect.clean();
				currentSelect =null;
			}
			DisposeAssess();
		}
		
		public bool isCreated() {
			return true;
		}
		
		public string getTitle() {
			return LanUtil.getValue(106674);			
		}
		
		public string getEnglishTitle() {			
			return "Reply";		 
		}


		/// <summary>
		/// An empty or missing list leaves the current list on screen unchanged.
		/// </summary>
		internal void ReSort ( Hashtable data){ 
			List<object> list =new List<object>();
			list=data["list"] as List<object>;
			if(list !=null && list.Count >0)
				draglist.setListData( list);
		}

		/// <summary>
		/// Shows a blank record with status 1, so ReadData takes the replied branch: empty text, a
		/// visible commit button, and new dots, with no read notification because the id is 0.
		/// </summary>
		internal void rDelReply ( ){
			data.record_id =0;
			data.record_type =0;
			data.record_status =1;
			data.replay_content="";
			data.content ="";
			ReadData(data);
			
		}

		/// <summary>
		/// Caches the returned score under the record id so that ReadData later shows this record
		/// as rated, then locks the commit button at once.
		/// </summary>
		internal void rAssess(object body){
			Hashtable his =body as Hashtable;
			ReplyVO vo =new ReplyVO();
			vo.id =Convert.ToInt64(his["id"]);
			vo.score =Convert.ToInt32(his["score"]);
			Vo.Add(vo);
			if(commitBtn !=null){
				commitBtn.enable =false;
				commitBtn.setText(LanUtil.getValue(106685));
			}
		}
	}
