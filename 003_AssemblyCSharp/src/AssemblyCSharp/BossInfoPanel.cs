/*
 * Builds a boss-floor side panel for scenes that set InfoVO.now_floor to 3 or 4, and holds the
 * per-floor boss data it shows. InitUI moves the task, nearby-user and team panels under one
 * content object. On those floors it also adds a row of four tab buttons, an arrow that slides the
 * panel between x -473 and -746, and a DragList of TaskBossVO rows built from
 * InfoVO.Instance.SpecialList[now_floor + 1]. updateBossInfo rebuilds those rows when Judge sees a
 * changed BossId. InfoVO is a lazily created singleton with six per-floor lists, filled from
 * ProtoBossVO records plus name, level and colour read from the "boss" config. OnSecondTimer
 * updates the row labels each second until Clean removes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class BossInfoPanel:MonoBehaviour
{
	private enum BtnType{
		BossBtn = 0,
		TaskBtn = 1,
		PeopleBtn = 2,
		TeamBtn = 3,
	}
	private bool isInit = false; //bossBtn背景已经初始化
	public static BossInfoPanel instance;
	/// <summary>
	/// Static so a tip badge can be requested before the buttons exist; InitBtn passes it to
	/// ShowTips once the task button has been created.
	/// </summary>
	public static bool isTip;
	private NpcHeadPanel headPanel;
	//按钮上方的黑色底
	private UISprite bossBg;
	private UISprite openCloseBtn;
	private UISprite bossBtn;
	private UISprite teamBtn;
	private UISprite taskBtn;
	private UISprite peopleBtn;
	private UISprite exitSprite;
	private UISprite tipsSprite;
	public TaskPanel taskPanel;
	public GameObject teamPanel;
	public NearUserPanel peoplePanel;
	private Transform teamTransfer;
	private Vector3 teamPosttion;
	private Transform taskTransform;
	private Vector3 taskPosition;
	private Transform peopleTransform;
	private Vector3 peoplePosition;
	private GameObject content;
	private ScrollContainer btnContainer;
	private List<ProtoBossVO> updateList;
	private DragList dragList;
	private bool isRefresh = true;
	private List<object> objList;
	private List<TaskBossVO> taskBossList;
	/// <summary>
	/// Stops this instance from adding OnSecondTimer to the default timer twice; Clean is what
	/// takes it off again.
	/// </summary>
	private bool isCreate = false;
	void Start ()
	{
		InitUI ();
		// instance is set only after InitUI returns.
		instance = this;

		if (!isCreate) {
			isCreate = true;
			FrameTimerManager.getTimer ("default").add (1, 0, OnSecondTimer);
		}
	}

	/// <summary>
	/// Runs once a second. Each visible TaskItem gets its own time minus one, so the countdown
	/// lives in the items. dragList is only built on floors 3 and 4; on other floors it does
	/// nothing.
	/// </summary>
	private void OnSecondTimer ()
	{
		if (dragList == null)
			return;
		for (int i = 0; i<dragList.getTileList.cellList.Count; i++) {
			TaskItem item = dragList.getTileList.cellList [i] as TaskItem;
			int time = item.time;
			time -= 1;
			item.SetTimeLabel (time);
		}
	}
	
	private void InitUI ()
	{
		taskBossList = new List<TaskBossVO> ();
		objList = new List<object> ();
		// The floor starts from the saved "floor" preference; scenes 40103 and 40113 force floor 3
		// and add an exit button, and scene 40104 forces floor 4.
		InfoVO.now_floor = PlayerPrefs.GetInt ("floor");
		if (PlayerData.getInstance().data.sceneId == 40103 || PlayerData.getInstance().data.sceneId == 40113) {
			InfoVO.now_floor = 3;
			exitSprite = UICreate.createUISprite (MainPanel.topRight, "btn_exit", -44, -164, ClickExitBtn);
			exitSprite.depth = 7;
		}
		if (PlayerData.getInstance().data.sceneId == 40104) {
			InfoVO.now_floor = 4;
		}
		content = UICreate.createGameObject (this.gameObject);
		content.name = "content";

		// These three singletons must already exist, because GetTask, GetPeople and GetTeam use
		// them at once.
		taskPanel = TaskPanel.instance;
		peoplePanel = NearUserPanel.instance;
		teamPanel = TeamPanel.content;

		// Each call with true stores the panel's old parent and position, so a later call with
		// false can put it back.
		GetTask (true);
		GetPeople (true);
		GetTeam (true);
		// Only floors 3 and 4 get the background, tab strip, arrow and boss list; on other floors
		// those fields and dragList stay null, and only the task panel is hidden.
		if (InfoVO.now_floor == 3 || InfoVO.now_floor == 4) {	

			//下面存放按钮 dragList的背景
			bossBg = UICreate.createUISprite (content, "task_bg", -5, 0);
			bossBg.gameObject.transform.localPosition = new Vector3 (39, -25, 0);
			bossBg.depth = -10;
			bossBg.SetDimensions (276, 224);
			btnContainer = UICreate.createScrollContainer (this.content);
			btnContainer.setSize (228, 100);
			btnContainer.setLocation (20, 103, 0);
			btnContainer.dragable = true;
			btnContainer.setDepth (0);
			// The tab buttons are created in InitBtn only after the container reports completion,
			// so BtnCallback and ShowTips depend on that callback having run.
			btnContainer.onComplete = InitBtn;
			//out in button
			openCloseBtn = UICreate.createUISprite (this.gameObject, "arrow2_1", -320, 85);
			openCloseBtn.SetDimensions (60, 60);
			openCloseBtn.depth = 3;
			openCloseBtn.type = UISprite.Type.Tiled;
			BoxCollider collider = openCloseBtn.gameObject.AddComponent<BoxCollider> ();
			collider.size = new Vector3 (openCloseBtn.width, openCloseBtn.height, 1);


			// This reads the position before the next line sets the open position of -473.
			if (content.transform.localPosition.x == -473) {
				openCloseBtn.spriteName = "arrow2_0";
			} else {
				openCloseBtn.spriteName = "arrow2_1";
			}
			content.gameObject.transform.localPosition = new Vector3 (-473, -18, 0);

			openCloseBtn.gameObject.AddComponent<UIEventListener> ().onClick = delegate(GameObject go) {


				// Only an exact x of -746 counts as collapsed; any other x, including one partway
				// through a tween, takes the collapse branch. Expanding tweens to -473 in 0.1 s,
				// and Finish then restores the strip's scroll offset. The arrow sits at -320 when
				// open and -538 when closed.
				if (content.transform.localPosition.x == -746) {
					TweenPosition  tp = TweenPosition.Begin (content, 0.1f, new Vector3 (-473, -18, 0));
					tp.method = UITweener.Method.EaseIn;
					EventDelegate.Add (tp.onFinished, Finish);
					openCloseBtn.spriteName = "arrow2_1";
					openCloseBtn.transform.localPosition = new Vector3 (-320, 85, 0);
				} else {
					openCloseBtn.spriteName = "arrow2_0";
					TweenPosition tp = TweenPosition.Begin (content, 0.1f, new Vector3 (-746, -18, 0));
					tp.method = UITweener.Method.EaseIn;
					openCloseBtn.transform.localPosition = new Vector3 (-538, 85, 0);
					// Saved before collapsing so Finish can spring the tab strip back to the same
					// scroll offset after expanding.
					containerPos = btnContainer.content.gameObject.transform.localPosition;
				}
			};

			dragList = new DragList (this.content, new Vector4 (0, -80, 291, 190), DragList.Horizontal,"dragList");
			dragList.setCell<TaskItem> (31, 74, 1, 1, 83f, 0);
			dragList.setLocation (51, 56, -1);
			dragList.setBarLocation (179, -259, -1);
			dragList.setBarVisible (false);
			dragList.isNeedToLoadNextData = false;
			dragList.depth	= 2;
			dragList.isHorizontalPage = false;
			// The index is one above the floor: floor 3 reads SpecialList[4] and floor 4 reads
			// SpecialList[5], both inside the six lists given by floor_num.
			List<ProtoBossVO> tempBossList = InfoVO.Instance.SpecialList [InfoVO.now_floor + 1];
			for (int i = 0; i < tempBossList.Count; i++) {
				ProtoBossVO vo = tempBossList [i];
				taskBossList.Add (new TaskBossVO (vo.BossName, vo.born_time, new Vector2 (vo.vec2pos.pixel_x, vo.vec2pos.pixel_y), vo.scene_id, vo.BossLevel));
			}

			// setListData takes a List<object>, so the typed rows are copied across one by one.
			for (int i = 0; i<taskBossList.Count; i++) {
				objList.Add (taskBossList [i]);
			}
			dragList.setListData (objList);
			dragList.refresh ();
			// Dragging is turned on only above six rows; with six or fewer the list stays still.
			if (taskBossList.Count > 6) {
				dragList.dragable (true);
			} else {
				dragList.dragable (false);
			}


		} else {
			taskPanel.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Called after the expand tween ends. containerPos stays (0,0,0) until the first collapse
	/// stores a real offset.
	/// </summary>
	public void Finish ()
	{
		SpringPanel.Begin (btnContainer.content.gameObject, containerPos, 100);

	}

	/// <summary>
	/// Call counter for RefreshBtn. Odd counts use the layout InitBtn creates, and even counts move
	/// every button 1 px to the right. For example, the first call (i = 1) puts bossBtn at -76 and
	/// the second (i = 2) at -75.
	/// </summary>
	int i = 0;
	public void RefreshBtn ()
	{
		i++;
		if (i % 2 == 0) {
			peopleBtn.gameObject.transform.localPosition = new Vector3 (1, 0);
			bossBtn.gameObject.transform.localPosition = new Vector3 (-75, 0);
			teamBtn.gameObject.transform.localPosition = new Vector3 (153, 0);
			taskBtn.gameObject.transform.localPosition = new Vector3 (77, 0);
		} else {
			peopleBtn.gameObject.transform.localPosition = new Vector3 (0, 0);
			bossBtn.gameObject.transform.localPosition = new Vector3 (-76, 0);
			teamBtn.gameObject.transform.localPosition = new Vector3 (152, 0);
			taskBtn.gameObject.transform.localPosition = new Vector3 (76, 0);
		}
	}
	
	Vector3 containerPos = new Vector3 (0, 0, 0);
	/// <summary>
	/// Lays out four 76x34 buttons 76 apart: boss at -76, people at 0, task at 76 and team at 152.
	/// The boss tab starts selected, and the others start at alpha 100/255 (about 0.39, the value
	/// BtnCallback uses) with their panels hidden. UIDragPanelContents links each button to the
	/// container's draggable panel, so dragging on a button scrolls the strip.
	/// </summary>
	public void InitBtn (GameObject btn)
	{
		btnContainer.content.GetComponent<UIPanel> ().baseClipRegion = new Vector4 (0, 0, 230, 100);
		// A zero y scale keeps the NGUI draggable panel from moving vertically.
		btnContainer.dragPanel.scale = new Vector3 (1, 0, 0);
		btnContainer.content.GetComponent<BoxCollider> ().enabled = false;

		UIDraggablePanel uidp = btnContainer.content.GetComponent<UIDraggablePanel> ();
		//boss button
		bossBtn = UICreate.createUISprite (btnContainer.content.gameObject, "btn_boss", -76, 0);
		bossBtn.SetDimensions (76, 34);
		bossBtn.depth = 5;
		bossBtn.type = UISprite.Type.Tiled;
		BoxCollider collider = bossBtn.gameObject.AddComponent<BoxCollider> ();
		collider.size = new Vector3 (76, 34, 1);
		bossBtn.gameObject.AddComponent<UIEventListener> ().onClick = delegate(GameObject go) {
			BtnCallback (BtnType.BossBtn); 
		};
		bossBtn.gameObject.AddComponent<UIDragPanelContents> ().draggablePanel = uidp;
		//task button
		taskBtn = UICreate.createUISprite (btnContainer.content.gameObject, "task_btn_icon", 76, 0);
		taskBtn.SetDimensions (76, 34);
		taskBtn.depth = 5;
		taskBtn.type = UISprite.Type.Tiled;
		collider = taskBtn.gameObject.AddComponent<BoxCollider> ();
		collider.size = new Vector3 (76, 34, 1);
		taskBtn.gameObject.AddComponent<UIEventListener> ().onClick = delegate(GameObject go) {
			BtnCallback (BtnType.TaskBtn); 
		};
		taskBtn.alpha = 100f / 255;
		taskPanel.gameObject.SetActive (false);
		taskBtn.gameObject.AddComponent<UIDragPanelContents> ().draggablePanel = uidp;
		//people btn
		peopleBtn = UICreate.createUISprite (btnContainer.content.gameObject, "activity_btn_icon", 0, 0);
		peopleBtn.SetDimensions (76, 34);
		peopleBtn.depth = 5;
		peopleBtn.type = UISprite.Type.Tiled;
		collider = peopleBtn.gameObject.AddComponent<BoxCollider> ();
		collider.size = new Vector3 (76, 34, 1);
		peopleBtn.gameObject.AddComponent<UIEventListener> ().onClick = delegate(GameObject go) {
			BtnCallback (BtnType.PeopleBtn); 
		};
		peopleBtn.alpha = 100f / 255;
		peoplePanel.gameObject.SetActive (false);
		peopleBtn.gameObject.AddComponent<UIDragPanelContents> ().draggablePanel = uidp;
		//team btn
		teamBtn = UICreate.createUISprite (btnContainer.content.gameObject, "team_btn_icon", 0, 0);
		teamBtn.SetDimensions (76, 34);
		teamBtn.transform.localPosition = new Vector3 (152, 0, 0);
		teamBtn.depth = 5;
		teamBtn.type = UISprite.Type.Tiled;
		collider = teamBtn.gameObject.AddComponent<BoxCollider> ();
		collider.size = new Vector3 (76, 34, 1);
		teamBtn.gameObject.AddComponent<UIEventListener> ().onClick = delegate(GameObject go) {
			BtnCallback (BtnType.TeamBtn); 
		};
		teamBtn.alpha = 100f / 255;
		teamPanel.SetActive (false);
		teamBtn.gameObject.AddComponent<UIDragPanelContents> ().draggablePanel = uidp;
		ShowTips (isTip);
	}
	
	/// <summary>
	/// Exactly one of the four views ends up active. The boss view is bossBg together with the
	/// DragList's scroll list. It is reachable only on floors 3 and 4, where the buttons exist.
	/// </summary>
	private void BtnCallback (BtnType type)
	{
		//点击按钮显示界面
		bossBg.gameObject.SetActive (type == BtnType.BossBtn);
		dragList.myDragScrollList.gameObject.SetActive (type == BtnType.BossBtn);
		teamPanel.SetActive (type == BtnType.TeamBtn);
		taskPanel.gameObject.SetActive (type == BtnType.TaskBtn);
		peoplePanel.gameObject.SetActive (type == BtnType.PeopleBtn);
		//按钮透明度设置
		bossBtn.alpha = type == BtnType.BossBtn ? 1 : 0.39f;
		teamBtn.alpha = type == BtnType.TeamBtn ? 1 : 0.39f;
		taskBtn.alpha = type == BtnType.TaskBtn ? 1 : 0.39f;
		peopleBtn.alpha = type == BtnType.PeopleBtn ? 1 : 0.39f;
	}

	public void ClickExitBtn (GameObject go)
	{
		// While GlobalVar.hooking is set, HookControl is stopped and JudgeSkillOver is polled on
		// the default timer until the player is standing. Otherwise the exit happens at once.
		if (GlobalVar.hooking) {
			HookControl.Instance.Stop ();
			FrameTimerManager.getTimer ("default").add (1, 6, JudgeSkillOver);
		} else
			GoToExit ();
	}

	public void JudgeSkillOver ()
	{
		if (GlobalVar.player.actionState == EntityCfg.ENTITY_STATE_STAND) {
			GoToExit ();
			// Removed after the first success so the exit route isn't started again on later
			// ticks.
			FrameTimerManager.getTimer ("default").remove (JudgeSkillOver);
		}
	}

	public void GoToExit ()
	{
		Vector2 point = new Vector2 (8899, 4385);
		// Auto-routes the player to a fixed point in scene 10400.
		WorldMapUtil.endPoint = new AutoRouteVO (){ action = RolePlayer.SCENE, sceneId = 10400, absolute = new Vector2 (point.x, point.y)};
		WorldMapUtil.moveTo (WorldMapUtil.endPoint);
	}

	/// <summary>
	/// Returns true as soon as a BossSort found in both lists has different BossIds. Sorts in only
	/// one list are never compared, so a change in count alone returns false. For example, cached
	/// {sort 5, id 10} and new {sort 5, id 11} returns true, while new {sort 5, id 10} returns
	/// false.
	/// </summary>
	public bool Judge ()
	{
		for (int i = 0; i < updateList.Count; i++) {
			for (int j = 0; j < cacheList.Count; j++) {
				ProtoBossVO vo1 = updateList [i];
				ProtoBossVO vo2 = cacheList [j];
				if (vo2.BossSort == vo1.BossSort) {
					if (vo1.BossId != vo2.BossId) {
						return true;
					}
				}
			}
		}
		return false;
	}
	List<ProtoBossVO> cacheList =new List<ProtoBossVO>();
	/// <summary>
	/// Rebuilds the list only when Judge finds a changed BossId. isRefresh starts true, so the
	/// first call always builds. cacheList keeps a copy of the list SpecialList gives.
	/// </summary>
	public void updateBossInfo ()
	{
		// Other floors have no dragList, so nothing can be rebuilt.
		if (InfoVO.now_floor != 3 && InfoVO.now_floor != 4){
			return;
		}
		taskBossList = new List<TaskBossVO> ();
		objList = new List<object> ();
		updateList = InfoVO.Instance.SpecialList [InfoVO.now_floor + 1];
		// An empty cache means the first call, or a previous list that was empty; isRefresh then
		// keeps its last value instead of being recomputed.
		if (cacheList.Count == 0) {
			cacheList = new List<ProtoBossVO> (updateList);
		} else {
			isRefresh = Judge ();
			cacheList = new List<ProtoBossVO> (updateList);
		}
		if (isRefresh) {
			for (int i = 0; i < updateList.Count; i++) {
				ProtoBossVO tempVO = updateList [i];
				taskBossList.Add (new TaskBossVO (tempVO.BossName, tempVO.born_time, new Vector2 (tempVO.vec2pos.pixel_x, tempVO.vec2pos.pixel_y), tempVO.scene_id, tempVO.BossLevel));
			}
			for (int i = 0; i<taskBossList.Count; i++) {
				objList.Add (taskBossList [i]);
			}
			dragList.setListData (objList);
			dragList.refresh ();
		}
		// Draggability is set again even when the rows were not rebuilt.
		if (updateList.Count > 6) {
			dragList.dragable (true);
		} else {
			dragList.dragable (false);
		}

	}
	
	/// <summary>
	/// true moves TaskPanel under content at (-86,50), and false restores it. Calls must alternate,
	/// because a second true would store content as the parent to restore.
	/// </summary>
	public void GetTask (bool isChange)
	{
		if (isChange) {
			taskPosition = taskPanel.transform.localPosition;
			taskTransform = taskPanel.gameObject.transform.parent;
			taskPanel.gameObject.transform.parent = content.transform;
			taskPanel.gameObject.transform.localPosition = new Vector3	(-86, 50, 0);
		} else {
			taskPanel.gameObject.transform.parent = taskTransform;
			taskPanel.gameObject.transform.localPosition = taskPosition;
		}
	}
	
	public void GetPeople (bool isChange)
	{
		if (isChange) {
			peoplePosition = peoplePanel.transform.localPosition;
			peopleTransform = peoplePanel.gameObject.transform.parent;
			peoplePanel.gameObject.transform.parent = content.transform;
			peoplePanel.gameObject.transform.localPosition = new Vector3(-86, 50, 0);
		} else {
			peoplePanel.gameObject.transform.parent = peopleTransform;
			peoplePanel.gameObject.transform.localPosition = peoplePosition;
		}
	}
	
	/// <summary>
	/// Same save-and-restore pattern as GetTask, but the team panel is placed at (0,42).
	/// </summary>
	public void GetTeam (bool isChange)
	{
		if (isChange) {
			teamTransfer = teamPanel.transform.parent;
			teamPosttion = teamPanel.transform.localPosition;
			teamPanel.transform.parent = content.transform;
			teamPanel.transform.localPosition = new Vector3 (0, 42, 0);
		} else {
			teamPanel.transform.parent = teamTransfer;
			teamPanel.transform.localPosition = teamPosttion;
		}
	}
	
	/// <summary>
	/// The badge is created at most once and only when bossBg exists. It sits in the tab strip 26,6
	/// from the task button. false destroys it, and repeated calls either way change nothing.
	/// </summary>
	public void ShowTips (bool isShow)
	{
		if (isShow) {
			if (tipsSprite == null && bossBg != null) {				
				tipsSprite = UICreate.createUISprite (taskBtn.gameObject.transform.parent.gameObject, "tipsIcon", 26, 6);
				tipsSprite.transform.localPosition = taskBtn.gameObject.transform.localPosition + new Vector3 (26, 6, 0);
				tipsSprite.name = "tipsSprite";
				tipsSprite.depth = 7;
				tipsSprite.SetDimensions (15, 15);
			}
		} else {
			if (tipsSprite != null) {
				GameObject.Destroy (tipsSprite.gameObject);
				tipsSprite = null;
			}
		}
	}

	void OnDestroy ()
	{
		// Setting SpecialList to null makes the next read rebuild six empty lists.
		InfoVO.Instance.SpecialList = null;
		if (headPanel != null) {
			GameObject.Destroy (headPanel.content);
			headPanel = null;
		}
		instance = null;
	}

	/// <summary>
	/// Disposes the boss list, removes the exit button and takes OnSecondTimer off the default
	/// timer.
	/// </summary>
	public void Clean ()
	{
		if (dragList != null)
			dragList.dispose ();

		if (exitSprite != null)
			GameObject.Destroy (exitSprite.gameObject);
		FrameTimerManager.getTimer ("default").remove (OnSecondTimer);
	}
}

namespace AssemblyCSharp
{
	public class BossTransVO
	{
		public BossTransVO ()
		{
		}

		private static Dictionary<string, object> config = null;
		/// <summary>
		/// Loads "boss_pos" on first use and caches it; a null result is fetched again on the next
		/// call.
		/// </summary>
		public static Dictionary<string, object> getConfig ()
		{
			if (config == null) {
				config = ConfigManager.getInstance ().getMiniJson ("boss_pos") as Dictionary<string, object>;
			}
			return config;
		}
	}
}

public class InfoVO
{
	public static InfoVO instance;
	public int NowID = 0;
	public int time_tick = 0;
	/// <summary>
	/// Copies of the six floor items' red-point flags, refreshed at the end of SetAllInfo.
	/// </summary>
	public static bool[] Point = new bool[6];
	public static int floor_num = 6;
	public static int next_time = 90;
	public List<ProtoBossVO>[] m_all_list;

	/// <summary>
	/// Created lazily as floor_num empty lists. Setting it to null makes the next read rebuild
	/// them.
	/// </summary>
	public List<ProtoBossVO>[] AllList {
		get {
			if (m_all_list == null) {
				m_all_list = new List<ProtoBossVO>[floor_num];
				for (int i = 0; i < floor_num; i++) {
					m_all_list [i] = new List<ProtoBossVO> ();
				}
			}
			return m_all_list;
		}

		set {
			m_all_list = value;
		}
	}
	public List<ProtoBossVO>[] speciallist;

	public List<ProtoBossVO>[] SpecialList {
		get {
			if (speciallist == null) {
				speciallist = new List<ProtoBossVO>[floor_num];
				for (int i = 0; i < floor_num; i++) {
					speciallist [i] = new List<ProtoBossVO> ();
				}
			}
			return speciallist;
		}
		set {
			speciallist = value;
		}
	}

	public static int now_floor = 0;

	/// <summary>
	/// j must be a valid index into the list for vo.floor.
	/// </summary>
	public void Replace (ProtoBossVO vo, int j)
	{
		AllList [vo.floor] [j] = vo;
	}

	public void Add (ProtoBossVO vo)
	{
		AllList [vo.floor].Add (vo);
	}

	public void Remove (ProtoBossVO vo, int j)
	{
		// ProtoBossVO doesn't override Equals, so this removes the first entry that is the same
		// object.
		AllList [vo.floor].Remove (vo);
	}

	public void RemoveNull ()
	{
		for (int i = 0; i < floor_num; i++) {
			for (int j = 0; j < AllList[i].Count; j++) {
				ProtoBossVO vo = AllList [i] [j];
				if (vo == null) {
					AllList [i].Remove (vo);
					// Stepping back keeps j on the element that moved into the removed slot. In
					// [a, null, b], j = 1 removes null, drops back to 0, then reads b at index 1.
					j--;
				}
			}
		}
	}

	/// <summary>
	/// For each incoming record, every entry on its floor with the same BossSort is replaced, or
	/// removed when is_deleter is set. A record with no match is appended. It then posts
	/// "rRefreshPage" with first = false and floor = 0.
	/// </summary>
	public void RefreshInfo (List<ProtoBossVO> data)
	{
		bool is_find = false;
		for (int i = 0; i < data.Count; i++) {
			is_find = false;
			ProtoBossVO vo_replace = data [i];

			switch (vo_replace.floor) {
			case 0:
				ItemOne.is_fresh = true;
				break;
			case 1:
				ItemTwo.is_fresh = true;
				break;
			}
			for (int j = 0; j < AllList[vo_replace.floor].Count; j++) {


				if (vo_replace.BossSort == AllList [vo_replace.floor] [j].BossSort) {
					if (!vo_replace.is_deleter) {
						Replace (vo_replace, j);
					} else {
						AllList [vo_replace.floor].Remove (AllList [vo_replace.floor] [j]);
					}
					is_find = true;
				}
			}
			if (!is_find)
				Add (vo_replace);
		}

		Hashtable hash = new Hashtable ();
		hash.Add ("first", false);
		hash.Add ("floor", 0);
		AppFacade.getInstance ().SendNotification ("rRefreshPage", hash);
	}

	/// <summary>
	/// Appends records by floor without clearing what is already there, so repeated calls pile up.
	/// Name and level come from config keys such as "7.name" for BossSort 7. A non-numeric level
	/// makes Convert.ToInt32 throw.
	/// </summary>
	public void SetSpecialList (List<ProtoBossVO> data)
	{
		Dictionary<string, object> configData = ConfigManager.getInstance ().getMiniJson ("boss") as Dictionary<string, object>;
		for (int i = 0; i < data.Count; i++) {
			ProtoBossVO vo_replace = data [i];
			vo_replace.BossName = JsonUtil.getString (configData, string.Format ("{0}.name", vo_replace.BossSort));
			vo_replace.BossLevel = Convert.ToInt32 (JsonUtil.getString (configData, string.Format ("{0}.level", vo_replace.BossSort)));
			SpecialList [vo_replace.floor].Add (vo_replace);
		}
	}

	/// <summary>
	/// State becomes 1 when BossId &gt; 0. For colour 2 it becomes 0 when lefttime is 0, and 2 when
	/// the player's level is below needLevel, which wins. Otherwise it keeps its incoming value.
	/// Example: colour 2, BossId 5, lefttime 0, level high enough gives 0.
	/// </summary>
	public void SetAllInfo (List<ProtoBossVO> data)
	{
		time_tick = GlobalVar.cur_tick; 
		Dictionary<string, object> configData = ConfigManager.getInstance ().getMiniJson ("boss") as Dictionary<string, object>;
		for (int i = 0; i < data.Count; i++) {
			ProtoBossVO vo_replace = data [i];

			vo_replace.BossName = JsonUtil.getString (configData, string.Format ("{0}.name", vo_replace.BossSort));
			vo_replace.BossLevel = Convert.ToInt32 (JsonUtil.getString (configData, string.Format ("{0}.level", vo_replace.BossSort)));
			vo_replace.color = Convert.ToInt32 (JsonUtil.getString (configData, string.Format ("{0}.color", vo_replace.BossSort)));
			if (vo_replace.BossId > 0)
				vo_replace.State = 1;
			if (vo_replace.color == 2) {
				if (vo_replace.lefttime == 0)
					vo_replace.State = 0;
			}
			if(vo_replace.color == 2){
				int needLevel = Convert.ToInt32 (JsonUtil.getString (configData, string.Format ("{0}.needLevel", vo_replace.BossSort)));
				if (PlayerData.getInstance().data.lvl < needLevel)
					vo_replace.State = 2;
			}
			// Only records with State 1 touch a floor's red point: floor 3 sets ItemFour's flag
			// and floors 1, 2, 4 and 5 clear theirs. Floor 0 is left unchanged.
			if (vo_replace.State == 1) {
				switch (vo_replace.floor) {
				case 1:
					ItemTwo.is_redpoint = false;
					break;
				case 2:
					ItemThree.is_redpoint = false;
					break;
				case 3:
					ItemFour.is_redpoint = true;
					break;
				case 4:
					ItemFive.is_redpoint = false;
					break;
				case 5:
					ItemSix.is_redpoint = false;
					break;

				}
			}
			
			AllList [vo_replace.floor].Add (vo_replace);

		}
		Point [0] = ItemOne.is_redpoint;
		Point [1] = ItemTwo.is_redpoint;
		Point [2] = ItemThree.is_redpoint;
		Point [3] = ItemFour.is_redpoint;
		Point [4] = ItemFive.is_redpoint;
		Point [5] = ItemSix.is_redpoint;
	}

	public void SetCanKill ()
	{
	}

	/// <summary>
	/// Returns the aim_role id of the first SpecialList entry with this BossId and a target, or 0
	/// when none matches.
	/// </summary>
	public long GetKillerID (long bossID)
	{
		for (int i = 0; i < floor_num; i++) {
			for (int j = 0; j < SpecialList[i].Count; j++) {
				ProtoBossVO vo = SpecialList [i] [j];
				if (vo != null && vo.BossId == bossID && vo.aim_role != null) {
					return vo.aim_role.role_id;
				}
			}
		}
		return 0;
	}			

	public void Clear ()
	{
		// Only AllList is reset; SpecialList keeps its contents.
		m_all_list = null;
	}

	public static InfoVO Instance {
		get { 
			if (instance == null)
				instance = new InfoVO ();
			return instance;
		}
	}

}


public class ProtoBossVO
{
	public int BossSort;
	public ProtoRoleInfo aim_role = null;
	public string BossName;
	public int State;
	public string Location;
	public int BossLevel;
	public string BossTime;
	public string BossNeed;
	public string last_role_name;
	public List<object> PresentList;
	public int color;
	public int floor;
	public bool is_deleter;
	public long BossId = 0;
	public long now_id;
	public int born_time;
	public int scene_id;
	public long last_role_id;
	public ProtoCoord vec2pos;
	public int lefttime;
	public int packenough;
}

public class TaskBossVO
{
	public string boss_name;
	public int boss_time;
	public Vector2 boss_pos;
	public int scene_id;
	public int boss_level;

	public TaskBossVO (string _boss_name, int _boss_time, Vector2 _boss_pos, int _scene_id, int _lvl)
	{
		boss_name = _boss_name;
		boss_time = _boss_time;
		boss_pos = _boss_pos;
		scene_id = _scene_id;
		boss_level = _lvl;
	}
}
