/*
 * Runs a task and team side panel: a row of tab buttons switches between the task container (task
 * list and dungeon type panel), the team panel and the nearby-players panel, and an arrow slides
 * the whole panel out of and back into view. switchToFuben picks a button set from the dungeon's
 * showFuBenPanelIndex, RefreshPanel shows only those buttons and their panels, and RefreshBtnPos
 * lays them out and selects the first. The static is_fuben flag, set by ActivityHide, decides
 * where the arrow goes when the panel is expanded again. setLocation stores the anchor the arrow
 * tween moves from and back to, so it should be called before the arrow is used.
 */
using UnityEngine;

namespace AssemblyCSharp {
	public class TaskAndTeamPanel
	{
		/// <summary>
		/// Button identifiers taken by RefreshPanel, RefreshBtnPos and GetBtnByName; btnTeam2 has
		/// none.
		/// </summary>
		public enum Btn
		{
			BtnTask1,BtnTask2,BtnTeam1,BtnActivity
		}

		public static  bool is_fuben = false;

		private GameObject content;
		private TeamPanel teamPanel;
		private FubenPanel fubenPanel;
		public TaskPanel taskPanel;
		public NearUserPanel nearPanel;
		private GameObject taskContainer;
		public UISprite btnExpand;
		private UISprite btnTask1;
		private UISprite btnTeam1;
		private UISprite btnActivity;
		//副本类型面板上的按钮
		private UISprite btnTask2;
		private UISprite btnTeam2;
		/// <summary>
		/// Anchor for the expand and collapse tween; pos is set to the same value.
		/// </summary>
		private Vector3 position;
		public Vector3 pos;
		public static TaskAndTeamPanel instance;
		
		public TaskAndTeamPanel (GameObject parent){
			
			instance=this;
			content = UICreate.createGameObject (parent, 0, 0, 0);
			content.name = "taskAndTeam";
			content.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			content.AddComponent<UIPanel>().depth=4;
			
			teamPanel=new TeamPanel(content);
			teamPanel.setLocation(80,-60,0);
			
			taskContainer = UICreate.createGameObject (content, 0, 0, 0);
			taskPanel = UICreate.create<TaskPanel>(taskContainer, 0, -50, 0);
			nearPanel = UICreate.create<NearUserPanel>(content, 0, -50, 0);
			
			fubenPanel = new FubenPanel(taskContainer);
			fubenPanel.setLocation(105, -50, 0);
			
			//正常情况显示的按钮
			btnTask1=UICreate.createUISprite(content, "task_btn_icon", 38, 0, onClickHandler,null, 0);
			btnTask1.depth=2;
			btnTeam1=UICreate.createUISprite(content, "team_btn_icon", 113, 0, onClickHandler, null,0);
			btnTeam1.depth=2;
			btnActivity=UICreate.createUISprite(content, "activity_btn_icon", 190, 0, onClickHandler, null,0);
			btnActivity.depth=2;
			//副本中的按钮，由于任务界面中去掉了副本类型面板，所以任务按钮放在了副本中
			btnTask2=UICreate.createUISprite(content, "fuben_btn_icon", 38, 0, onClickHandler, null,0);
			btnTask2.depth=2;
			btnTeam2=UICreate.createUISprite(content, "team_btn_icon", 113, 0, onClickHandler, null,0);
			btnTeam2.depth=2;
			btnTeam2.gameObject.SetActive(false);
			UICreate.createLabel(btnTask2.gameObject,"",-18,0,100,30,20);
			UICreate.createLabel(btnTeam2.gameObject,"",-18,0,100,30,20);
			
			// The arrow starts as "arrow2_1", the expanded state, at x 252.
			btnExpand=UICreate.createUISprite(content,"arrow2_1",252,0,onArrowChange, null,0);
			
			// Selects the task tab at start.
			onClickHandler(btnTask1.gameObject);
		}

		private void onArrowChange(GameObject g)
		{
			// arrow2_1 means expanded: a click collapses by sliding content 300 left of the anchor
			// over 0.1 s and moves the arrow to 325; the next click returns to the anchor and puts
			// the arrow at 188 in a dungeon or 252 otherwise.
			if(btnExpand.spriteName=="arrow2_1")
			{
				btnExpand.spriteName="arrow2_0";
				btnExpand.transform.localPosition=new Vector3(325,0,0);

				TweenPosition tw=TweenPosition.Begin(content,0.1f,position+new Vector3(-300,0,0));
				tw.method=UITweener.Method.EaseIn;
			}else{
				btnExpand.spriteName="arrow2_1";
				if(is_fuben)
					btnExpand.transform.localPosition=new Vector3(188,0,0);
				else
					btnExpand.transform.localPosition=new Vector3(252,0,0);
				TweenPosition tw=TweenPosition.Begin(content,0.1f,position);
				tw.method=UITweener.Method.EaseIn;
			}
		}

		/// <summary>
		/// The selected tab gets alpha 1 and the rest 0.5. Any object other than the activity or
		/// task buttons, including both team buttons, opens the team panel, and the activity tab
		/// also sends "sNearInfo".
		/// </summary>
		private void onClickHandler (GameObject go)
		{
			if (go == btnActivity.gameObject) {

                btnActivity.alpha = 1;
                 btnTask2.alpha= btnTask1.alpha = btnTeam2.alpha = btnTeam1.alpha = 0.5f;
				teamPanel.setVisible (false);
				taskContainer.SetActive (false);
				nearPanel.setVisible(true);
                AppFacade.getInstance().SendNotification("sNearInfo");
			} else if (go == btnTask1.gameObject || go == btnTask2.gameObject) {

				btnTask2.alpha = btnTask1.alpha = 1;

                btnActivity.alpha=btnTeam2.alpha= btnTeam1.alpha = 0.5f;


				teamPanel.setVisible (false);
				taskContainer.SetActive (true);
				nearPanel.setVisible(false);
			} else {

				btnActivity.alpha=btnTask2.alpha = btnTask1.alpha = 0.5f;

				btnTeam2.alpha = btnTeam1.alpha = 1;

				teamPanel.setVisible (true);
				taskContainer.SetActive (false);
				nearPanel.setVisible(false);
			}
		}
	   
		/// <summary>
		/// btnTeam2 is not in the reset list, so its state is left as it was. The task panel shows
		/// and refreshes only when BtnTask1 is listed, and the dungeon type panel only when
		/// BtnTask2 is.
		/// </summary>
		public void RefreshPanel(FubenTypeVo vo, params Btn[] arg)
		{
			btnTask1.gameObject.SetActive(false);
			btnTask2.gameObject.SetActive(false);
			btnTeam1.gameObject.SetActive(false);
			btnActivity.gameObject.SetActive(false);
			for (int i = 0; i < arg.Length; i++)
			{
				switch (arg[i])
				{
					case Btn.BtnTask1:
						btnTask1.gameObject.SetActive(true);
						break;
					case Btn.BtnTask2:
						btnTask2.gameObject.SetActive(true);
						break;
					case Btn.BtnTeam1:
						btnTeam1.gameObject.SetActive(true);
						break;
					case Btn.BtnActivity:
						btnActivity.gameObject.SetActive(true);
				        btnActivity.enabled =true;
						break;
				}
			}
			
			if(btnTask1.gameObject.activeSelf)
				taskPanel.gameObject.SetActive(true);
			else
				taskPanel.gameObject.SetActive(false);
			if(taskPanel.gameObject.activeSelf)
				taskPanel.refresh();
			if (btnTask2.gameObject.activeSelf)
			{
				fubenPanel.showTypePanel(vo);
				fubenPanel.setVisible(true);
			}
			else
				fubenPanel.hideTypePanel();
			RefreshBtnPos(arg);
		}
		
		/// <summary>
		/// Buttons are laid out 72 apart from x 42 in the order given, e.g. three buttons sit at
		/// 42, 114 and 186; the first is then selected, so at least one button must be passed.
		/// </summary>
		public void RefreshBtnPos(params Btn[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				GetBtnByName(args[i]).transform.localPosition = new Vector3(42 + 72 * i, 0, 0);
			}
			onClickHandler(GetBtnByName(args[0]));
		}
		
		public GameObject GetBtnByName(Btn btn)
		{
			// Values with no case fall back to btnTeam1.
			GameObject btnGo = btnTeam1.gameObject;
			switch (btn)
			{
				case Btn.BtnActivity:
					btnGo = btnActivity.gameObject;
					break;
				case Btn.BtnTask1:
					btnGo = btnTask1.gameObject;
					break;
				case Btn.BtnTask2:
					btnGo = btnTask2.gameObject;
					break;
				case Btn.BtnTeam1:
					btnGo = btnTeam1.gameObject;
					break;
			}
			return btnGo;
		}
	   
		public void switchToFuben(FubenTypeVo vo)
		{
			
			// Index 1, for example, shows the dungeon task and team buttons; index 2 and values
			// above 5 match no case and leave the panel unchanged.
			switch (vo.showFuBenPanelIndex)
			{
			case 0:
				RefreshPanel(vo, Btn.BtnTask1, Btn.BtnTeam1, Btn.BtnActivity);
				break;
			case 1:
				RefreshPanel(vo, Btn.BtnTask2, Btn.BtnTeam1);
				break;
			case 3:
				RefreshPanel(vo, Btn.BtnTeam1, Btn.BtnActivity);
				break;
			case 4:
				RefreshPanel(vo, Btn.BtnTask2, Btn.BtnTeam1, Btn.BtnActivity);
				break;
			case 5:
				RefreshPanel(vo,Btn.BtnTask2, Btn.BtnActivity);
				break;
			}
			

		}

		public void setLocation (float x,float y,int z=0)
		{
			position = new Vector3 (x, y, z);
			pos = new Vector3 (x, y, z);
			content.gameObject.transform.localPosition = position;
		}

		/// <summary>
		/// Hides by moving to y -1000 rather than deactivating, keeping x; on show y is 175 when
		/// FuBenUtil.isTopWar() is true and 100 otherwise.
		/// </summary>
		public void showEverything(bool isShow)
		{
			if(!isShow)
			{
				content.transform.localPosition = new Vector3(content.transform.localPosition.x, -1000, 0);
			}else{
				if(!FuBenUtil.isTopWar())
					content.transform.localPosition = new Vector3(content.transform.localPosition.x, 100,0);
				else
					content.transform.localPosition = new Vector3(content.transform.localPosition.x, 175,0);
			}
			
		}
		
		public void show (bool b)
		{
			content.SetActive (b);
		}

		/// <summary>
		/// Inverse of show: true deactivates the panel.
		/// </summary>
		public  void Hide (bool b)
		{
			content.SetActive (!b);
		}

		/// <summary>
		/// b false marks dungeon mode; the activity button's UISprite component is toggled only
		/// when FuBenUtil.isKillPeople() is false. The arrow moves between 188 and 252 only from
		/// the other expanded spot, so a collapsed arrow at 325 stays put.
		/// </summary>
		public void ActivityHide (bool b)
		{
			if(!FuBenUtil.isKillPeople())
				btnActivity.enabled = b;
			is_fuben = !b;


			if (!b)
			{
				if (btnExpand.transform.localPosition == new Vector3(252, 0, 0))
					btnExpand.transform.localPosition = new Vector3(188, 0, 0);
				
			}
			else
			{
				if (btnExpand.transform.localPosition == new Vector3(188, 0, 0))
					
					btnExpand.transform.localPosition = new Vector3(252, 0, 0);
			}

		}


		/// <summary>
		/// Both forward to nearPanel and do nothing when it is null.
		/// </summary>
		public void SetNearData()
		{
			if(nearPanel!=null)
				nearPanel.SetData();
		}

		public void UpdateData(long id)
		{
			if(nearPanel!=null)
			nearPanel.UpdateData(id);
		}
	}
}
