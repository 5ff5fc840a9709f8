/*
 * Builds and runs a liveness reward tab with a score badge, a progress bar out of 100, four
 * award-point buttons, up to five award icons for the selected point, a collect button and a
 * paged, clipped drag area. OnStart creates the widgets and sends "sGetActivityData". displayData
 * then refreshes the tab from the shared WelfareUtil state: livenessConfig, received_award_list
 * and currentLiveness. The selected point lives in the static SelectPoint: setAwardItemData writes
 * it, onCollect sends it with "sGetActivityAward", and playItemFlying marks it received and moves
 * to the next unclaimed point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	public class ActivityPanel:BasePanel
	{
		private UILabel currentScore;

		private Button collectBtn;
		private List<AwardItem> awardList;
		private GameObject activityPanelItem;
		private UIDraggablePanel dragPanel;
		/// <summary>
		/// Award icon slots 80 apart, ordered centre first and then alternating right and left of x
		/// 425, so three items sit at 345, 425 and 505.
		/// </summary>
		private int[,] posArrP = {{425, -207},{505, -207},{345, -207},{585, -207},{265, -207}};
		/// <summary>
		/// Positions of the four award-point buttons; each point label is placed 42 units below its
		/// button.
		/// </summary>
		private int[,] posArrA = {{370, -105},{490, -105},{590, -105},{700, -105}};
		private UIPanel loopPanel;

		private int tempHeight = 0;
		
		private UISprite livessPointBg;
		private UISprite awardItemBg;
		private UISprite panelBg;
		private List<AwardPointItem> awardBtnList;
		private List<UILabel> awardListText;
		private DragList activityDragList;
		private GameObject activityGrid;
		private List<GameObject> pageShowList;
		private GameObject mailPagePrb;
		private UIPanel awardPanel;
		private GameObject awardItemPanel;
		protected ProgressBar	pro;	
		private GameObject tempPanel;
		private List<GameObject> PageContainerList;
		private	float 	FULL_EXP_WIDTH			= 395f;
		private List<GameObject> acitivityItemList;
		/// <summary>
		/// Liveness value of the selected award point, read from the award_point config list.
		/// </summary>
		public static int SelectPoint = 0;

		/// <summary>
		/// The lists are created up front because the award and page methods count and index them
		/// without null checks.
		/// </summary>
		public ActivityPanel()
		{
			if(pageShowList == null)
			{
				pageShowList = new List<GameObject>();
			}
			if(acitivityItemList == null)
			{
				acitivityItemList = new List<GameObject>();
			}
			if(awardList == null)
			{
				awardList = new List<AwardItem>();
			}
			if(awardBtnList == null)
			{
				awardBtnList = new List<AwardPointItem>();
			}
			if(PageContainerList == null)
			{
				PageContainerList = new List<GameObject>();
			}
			if(awardListText == null)
			{
				awardListText = new List<UILabel>();
			}
		}

		/// <summary>
		/// Snaps the drag area to a whole page when a drag ends. Pages are 580 wide and page 0 sits
		/// at local x 775, so at x = -385 the offset is -1160, giving -2 and then page 2.
		/// </summary>
		public void dragAction()
		{
			// The cast truncates toward zero, so a partial drag stays on the page nearer page 0; x
			// = 500 gives -0.47, which becomes 0.
			int index = (int)((loopPanel.transform.localPosition.x - 775f)/580f);
			index = DataUtils.absInt(index);
			// A leftward drag (negative total delta) advances one page, so a left drag from x =
			// 500 lands on page 1.
			if(UICamera.currentTouch.totalDelta.x <0)index++;
			// With at most one page the index is forced to 0, and otherwise it is capped at the
			// last page before the spring moves to 775 - index * 580.
			if(pageShowList.Count <= 1)index = 0;
			if(index >= pageShowList.Count) index = pageShowList.Count- 1;
			SpringPanel.Begin(loopPanel.gameObject,new Vector3(775f - index * 580,-485,0),10f);
			changePage(index);
		}

		/// <summary>
		/// Marks only the entry at index as chosen; every entry in pageShowList must carry a
		/// MailPagePrb.
		/// </summary>
		private void changePage(int index)
		{
			int len = pageShowList.Count;
			MailPagePrb item;
			for (int i= 0; i < len; i++)
			{
				item = pageShowList[i].GetComponent<MailPagePrb>();
				item.setChoose(i == index);
			}
		}
		/// <summary>
		/// Takes an award point index from 0 to 3, highlights that button, sets SelectPoint and the
		/// collect state, then rebuilds the award icons.
		/// </summary>
		public void setAwardItemData(int index = 0)
		{
			for(int i = 0;i < 4; i++)
			{
				awardBtnList[i].setImageStatus(i == index);
			}

			// The point value at index is also the key into the awards table, which keeps a point
			// and its rewards paired.
			List<object> awardPointData = JsonUtil.getMiniObject(WelfareUtil.livenessConfig,"award_point") as List<object>;
			string key = awardPointData[index].ToString();
			SelectPoint = Convert.ToInt32(key);
			// Collect is enabled only for an unreceived point that liveness has reached; point 60
			// with liveness 45 stays disabled.
			if(WelfareUtil.received_award_list.Contains(SelectPoint))
			{
				collectBtn.enable = false;
			}else{
				if(SelectPoint <= WelfareUtil.currentLiveness)
				{
					collectBtn.enable = true;
				}else{
					collectBtn.enable = false;
				}
			}
           
			
			int len = awardList.Count;
			for(int i = 0; i< len; i++)
			{
				AwardItem item = awardList[i];
				GameObject.Destroy(item.gameObject);
				item = null;
			}
			awardList.Clear();
			Dictionary<string,object> award_info = WelfareUtil.livenessConfig["awards"] as Dictionary<string,object>;
			List<object> award_list = JsonUtil.getMiniObject(award_info,key) as List<object>;
			string awardName = "award";
			// Each award entry is read as [item id, count, bind]; only the first five get a slot
			// and any later entries are ignored.
			for (int i = 0; i < 5; i++)
			{
				if(i < award_list.Count)
				{
					List<object> award = award_list[i] as List<object>;
					GameObject itemObj = new GameObject ();
					AwardItem item = itemObj.AddComponent<AwardItem>();
					itemObj.name = LanUtil.StringProfile(awardName,i.ToString());
					itemObj.layer = this.gameObject.layer;
					itemObj.transform.parent = this.gameObject.transform;
					item.setLocation(posArrP[i,0],posArrP[i,1],0);
					ToolVO vo = new ToolVO();
					vo.id = award[0].ToString();
					// PackVo replaces the ToolVO that held only the id, so counts and bind must be
					// set after it.
					vo =  MoreUtil.PackVo(vo.id);
					vo.counts = Convert.ToInt32(award[1]);
					vo.bind = Convert.ToInt32(award[2]);
					item.setVo(vo);
					awardList.Add(item);
				}
			}
		}

		/// <summary>
		/// The first call creates four buttons and their labels. Once awardBtnList holds four,
		/// later calls only refresh each button through setVo.
		/// </summary>
		public void setAwardPointStatus()
		{
			for(int i = 0; i < 4; i++)
			{
				// The count is checked on every pass, so during the first call each pass still
				// sees fewer than four and creates one button.
				if(awardBtnList.Count < 4)
				{
					GameObject itemObj = new GameObject ();
					AwardPointItem item = itemObj.AddComponent<AwardPointItem>();
					itemObj.name = LanUtil.StringProfile("awardPoint",i.ToString());
					itemObj.layer = this.gameObject.layer;
					itemObj.transform.parent = this.gameObject.transform;
					item.setLocation(posArrA[i,0],posArrA[i,1],-1);
					item.setVo(i);
					awardBtnList.Add(item);
					UILabel pointText = UICreate.createColorLabel(this.gameObject,"",posArrA[i,0],posArrA[i,1]-42,100,30,20);
					pointText.depth = 1;
					pointText.pivot = UIWidget.Pivot.Center;
					List<object> awardPointData = JsonUtil.getMiniObject(WelfareUtil.livenessConfig,"award_point") as List<object>;
					string key = Convert.ToInt32(awardPointData[i]).ToString();
					pointText.text = LanUtil.StringProfile(LanUtil.getValue(101328),key);
					awardListText.Add(pointText);
				}else{
					awardBtnList[i].setVo(i);
				}
			}
		}

		public void displayData()
		{
			// The colour tag tints only the number.
			currentScore.text = "[F8E073]" + WelfareUtil.currentLiveness.ToString() + "[-]";
			setAwardPointStatus();
			int curSelect = 0;
			List<object> awardPointData = JsonUtil.getMiniObject(WelfareUtil.livenessConfig,"award_point") as List<object>;
			// Selects the first unreceived point of the four, and falls back to 0 when all four
			// are received.
			for (int i = 0; i < 4; i++)
			{
				if(!WelfareUtil.received_award_list.Contains(Convert.ToInt32(awardPointData[i])))
				{
					curSelect = i;
					break;
				}
			}

			setAwardItemData(curSelect);

			DestoryUtil.disposeGo(PageContainerList,false);
			DestoryUtil.disposeGo(acitivityItemList,false);
			DestoryUtil.disposeGo(pageShowList,false);
			changePage(0);
			updateData();
		}

		public  void methodName()
		{

		}

		/// <summary>
		/// Null checks keep a repeated OnStart from duplicating these widgets, whereas the drag
		/// area and grid further down are built on every call.
		/// </summary>
		protected override void OnStart()
		{
			if(panelBg == null)
			{
				panelBg = UICreate.createUISprite(this.gameObject,"defaultBaseboard2",480,-290);
				panelBg.SetDimensions(612,438);
			}
			if(livessPointBg == null)
			{
				livessPointBg = UICreate.createUISprite(this.gameObject,"welfareliveness_pointbg",220,-110);
				livessPointBg.SetDimensions(62,62);
				livessPointBg.depth = 1;
			}
			if(awardItemBg == null)
			{
				awardItemBg = UICreate.createUISprite(this.gameObject,"cutoffRule2",485,-163);
				awardItemBg.SetDimensions(600,2);
				awardItemBg.depth = 1;
			}

			if(pro == null)
			{	
				pro = UICreate.createProgressBar(this.gameObject);
				pro.name = "awardForeground";
				pro.styleName = "ProgressBarGreen";
				pro.setSize(438,26);
				pro.transform.localPosition = new Vector3(260,-110,0);
				pro.gameObject.SetActive(false);
				pro.setTextVisible(false);
			}

			if(currentScore == null)
            {
                currentScore = UICreate.createColorLabel(this.gameObject,"",220,-110,100,30,20);
                currentScore.text = WelfareUtil.currentLiveness.ToString();
				currentScore.name = "currentScore";
				currentScore.pivot = UIWidget.Pivot.Center;
				currentScore.alignment = NGUIText.Alignment.Center;
				currentScore.depth = 2;
				currentScore.transform.localPosition = new Vector3(220f,-110f,0);
			}
			
			if(collectBtn == null)
			{
				collectBtn = UICreate.createButton(this.gameObject,LanUtil.getValue("101324"),700,-210,97,50,24);
				collectBtn.name = "collectBtn";
				collectBtn.onClick = onCollect;
				collectBtn.setDepth(2);
			}

			setAwardPointStatus();

			if(activityDragList == null)
			{
				activityDragList =  new DragList (this.gameObject, new Vector4(0, -75, 580, 240), DragList.Vertical, "dragList");
				activityDragList.isHorizontalPage = true;
				activityDragList.setCell<ActivityItem>(240, 145, 1, 4, 120, -72);
				activityDragList.setLocation(480, -290, 0);
				activityDragList.showPageDot(new Vector3(400, -485, 0), 30);
				activityDragList.depth = WelfareUtil.depth+1;
				activityDragList.setBarVisible(false);
			}

			// Paged container whose local x 775 and 580-wide clip match the origin and page width
			// that dragAction assumes.
			activityPanelItem = new GameObject ();
			activityPanelItem.transform.parent = this.gameObject.transform;
			activityPanelItem.name = "activityPanelItem";
			dragPanel = activityPanelItem.AddComponent<UIDraggablePanel>();
			// A scale of (1,0,0) limits dragging to the horizontal axis.
			dragPanel.scale = new Vector3(1,0,0);
			activityPanelItem.transform.localPosition = new Vector3(775,-485,0);
			activityPanelItem.transform.localScale = Vector3.one;
			activityPanelItem.GetComponent<UIPanel>().depth = WelfareUtil.depth+1;
			loopPanel = activityPanelItem.GetComponent<UIPanel>();
			loopPanel.clipping = UIDrawCall.Clipping.SoftClip;
			loopPanel.baseClipRegion = new Vector4(-290, 120, 580, 240);
			loopPanel.clipSoftness = new Vector2(0, 0);

			activityGrid = new GameObject ();
			UIGrid item = activityGrid.AddComponent<UIGrid>();
			item.cellWidth = 145;
			item.cellHeight = 240;
			activityGrid.name = "activityGrid"; 
			activityGrid.transform.parent = activityPanelItem.transform;
			activityGrid.transform.localPosition = new Vector3(0,0,0);
			activityGrid.transform.localScale = Vector3.one;
			UIDraggablePanel panel = activityPanelItem.GetComponent<UIDraggablePanel>();
			// dragAction is appended to any existing handler, so each finished drag snaps to a
			// page.
			panel.onDragFinished = ((panel.onDragFinished) + dragAction);

			AppFacade.getInstance().SendNotification("sGetActivityData");
		}

		private void onCollect(GameObject ob)
		{
			AppFacade.getInstance().SendNotification ("sGetActivityAward", SelectPoint);
		}

		public override void setData(object data)
		{
		}
		/// <summary>
		/// Disables collect first. If SelectPoint matches one of the four configured points, it is
		/// recorded as received, the buttons are refreshed and the first unclaimed point is
		/// selected.
		/// </summary>
		public void playItemFlying()
		{
			collectBtn.enable = false;
			List<object> awardPointData = WelfareUtil.livenessConfig["award_point"] as List<object>;
			for(int i = 0; i < 4; i++)
			{
				// Compared as strings because the config values are untyped objects while
				// SelectPoint is an int.
				if(awardPointData[i].ToString() ==  SelectPoint.ToString())
				{
					WelfareUtil.received_award_list.Add(SelectPoint);
					setAwardPointStatus();
					int curSelect = 0;
					for (int j = 0; j < 4; j++)
					{
						if(!WelfareUtil.received_award_list.Contains(Convert.ToInt32(awardPointData[j])))
						{
							curSelect = j;
							break;
						}
					}
					setAwardItemData(curSelect);
					break;
				}
			}
		}


		/// <summary>
		/// The bar is hidden in OnStart and first shown here, with a fixed maximum of 100.
		/// </summary>
		public void updateData()
		{
			int currentLiveness = WelfareUtil.currentLiveness;

			pro.gameObject.SetActive(true);
			pro.setMax(100);
			pro.setValue(currentLiveness);
			pro.setTextVisible(false);
		}

		/// <summary>
		/// Disposes each award-point button and each activity item before the base cleanup.
		/// </summary>
		public override void dispose()
		{
			if(awardBtnList != null && awardBtnList.Count > 0)
			{
				int len = awardBtnList.Count;
				for(int i = 0; i < len; i++)
				{
					AwardPointItem item = awardBtnList[i];
					item.dispose();
					GameObject.Destroy(item);
					item = null;
				}
				awardBtnList.Clear();
			}
			if(acitivityItemList != null && acitivityItemList.Count > 0)
			{
				int len = acitivityItemList.Count;
				for(int i = 0; i < len; i++)
				{
					GameObject item = acitivityItemList[i];
					item.GetComponent<ActivityItem>().dispose();
					GameObject.Destroy(item);
					item = null;
				}
				acitivityItemList.Clear();
			}
			base.dispose();
		}

	}
}
