/*
 * Shows tracked tasks as a scrolling list of TaskCell2 rows driven by TaskControl events. ITEM_ADD
 * and ITEM_UPDATE create or refresh a row, and ITEM_DEL removes it. listData keeps the sorted
 * TaskVOs, and layout maps them onto the child rows in order. Clicking a row tracks its task by
 * opening a module, starting a dungeon or walking to the target, while timed callbacks drive a
 * guide effect and auto-continue finished tasks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using AssemblyCSharp;
using ty.game.events;

public class TaskPanel : MonoBehaviour
{
	public static TaskPanel instance;
	
	private ScrollContainer cellContainer;
	
	private Dictionary<int,TaskCell2> cells;

	private ArrayList listData;
	
	private UIEffect mouse;
	
	private int taskId;
	
	void Start ()
	{
		instance = this;
		listData = new ArrayList();
		cells = new Dictionary<int, TaskCell2>();
		TaskControl.getInstance().addEventListener(TaskControl.ITEM_ADD,onTaskUpdate);
		TaskControl.getInstance().addEventListener(TaskControl.ITEM_DEL,onTaskDel);
		TaskControl.getInstance().addEventListener(TaskControl.ITEM_UPDATE,onTaskUpdate);
		mouse= UICreate.createEffect(gameObject,UrlManager.ModelPath("GUI_xinshou_zhiyin","effects"),155,0,0,null);
		
		// Below level 30, or in scene 60100, check runs every second to drive the guide effect;
		// otherwise the effect is hidden.
		if(PlayerData.getInstance().data.lvl<30 || MapConfig.currSceneId=="60100")
			InvokeRepeating("check",1,1);
		else mouse.gameObject.SetActive(false);
		
		if(PlayerData.getInstance().data.lvl>=33 && MapConfig.currSceneId!="60100")
			Invoke("showExtraTask",2);
			
		cellContainer = UICreate.create<ScrollContainer>(gameObject,0,0,0);
		cellContainer.setSize(250,220);
		cellContainer.depth=4;
		cellContainer.dragable=true;
		cellContainer.onComplete=onInitUI;
	}
		
	private void onInitUI(GameObject g)
	{
		AppFacade.getInstance().SendNotification("sTaskList");
		UIEventListener.Get(cellContainer.content.gameObject).onClick=onChange;
	}
		
	private int tick=0;
	
	private void check()
	{
		tick++;
		// sceneId/10000 equals 1 for ids 10000 to 19999; the effect then reappears on every tenth
		// tick, so 10 seconds after onClick resets tick.
		if(PlayerData.getInstance().data.sceneId/10000==1 && !NewBieUtil.IsGuiding() && !NewBieWindow.isShow && PlayerData.getInstance().data.lvl<30)
		{
			if(tick %10  ==0) mouse.gameObject.SetActive(true);
		}else if(mouse.gameObject.activeSelf)
		{
			mouse.gameObject.SetActive(false);
		}
	}
	
	public void showExtraTask()
	{
		for(int i=1;i<3;i++)
		{
			// Adds tasks 101 and 102 as U_ADD updates in accepted state with one node each, so
			// they take the same ITEM_ADD path as server tasks.
			TaskUpdateVO vo=new TaskUpdateVO(0,0,0);
			vo.id=100+i;
			vo.state=TaskVO.STATE_ACCEPT;
			vo.updateType=1;
			vo.addNode(0,0,1);
			TaskControl.getInstance().update(vo);
		}		
	}
	
	public void print()
	{
		NGUIDebug.Log("listData---------");
		foreach(TaskVO vo in listData)
		{
			
			NGUIDebug.Log(vo.id+":"+vo.state);
		}
	}
	
	protected void onTaskUpdate(UIEvent evt)
	{
		TaskUpdateVO vo = evt.data as TaskUpdateVO;
		TaskVO task = TaskControl.getInstance().getTaskVO(vo.id);
		if(cells.ContainsKey(vo.id))
		{
			cells[vo.id].setValue(task);
			
			// A finished newbie task is removed at once; other finished tasks start delay, which
			// retries a click on the row every second.
			if(task.state==TaskVO.STATE_DONE)
			{
				if(task.type==TaskVO.TYPE_XINSHOU)
					onTaskDel(evt);
				else
				{
					taskId=vo.id;
					InvokeRepeating("delay",1,1);
				}
			}					
		}else if(cellContainer.content.transform.Find(vo.id.ToString())==null){
		
			cells[vo.id] = UICreate.create<TaskCell2>(cellContainer.content.gameObject,0,0,0);
			cells[vo.id].setValue(task);
			cells[vo.id].onSelect=onClick;
			listChange(vo.id, 1);
			// Cancelling before scheduling collapses a burst of changes into one layout 0.1 s
			// after the last; the wait also lets Destroy, which Unity applies at frame end, drop
			// removed rows from childCount.
			CancelInvoke("layout");
			Invoke("layout",0.1f);
		}
	}
	
	
	protected void onTaskDel(UIEvent evt)
	{
		TaskUpdateVO vo = evt.data as TaskUpdateVO;
		if(cells.ContainsKey(vo.id))
		{
			if(PlayerData.getInstance().data.lvl>=32 && PlayerData.getInstance().data.lvl<45 && cells[vo.id].data.type==TaskConfig.TRUCK)
				Invoke("checkTask",1);
			Destroy (cells[vo.id].gameObject);
			cells.Remove(vo.id);
			listChange(vo.id, 2);
			CancelInvoke("layout");
			Invoke("layout",0.1f);
		}
	}
	
	private void listChange(int id, int updateType)
	{
		if(updateType==2)
		{
			for(int i=listData.Count-1;i>=0;i--)
			{
				if((listData[i] as TaskVO).id==id)
				{
					listData.RemoveAt(i);
				}
			}
		}else{
			TaskVO task = TaskControl.getInstance().getTaskVO(id);
			listData.Add(task);
			listData.Sort(new SortClass());
		}
	}
		
	public void checkTask()
	{
		for(int i=0;i<listData.Count;i++)
		{		
			if(listData[i]!=null)
			{
				TaskVO vo = listData[i] as TaskVO;
				// Any TRUCK task not in UNACCEPT state ends the check; otherwise the popup shows
				// when a trial task exists.
				if(vo.type==TaskConfig.TRUCK && vo.state!=TaskConfig.UNACCEPT)
				{	
					return;
				}
			}
		}
		if(TaskControl.getInstance().hasTask(TaskVO.TYPE_TRIAL) || TaskControl.getInstance().hasTrialTask())
			TaskTipsPopup.getInstance().show();
	}
	
	public void refresh()
	{
		cellContainer.content.Refresh();
	}
	
	private class SortClass: IComparer{
		int IComparer.Compare(object a,object b)
		{ 
			// Orders by type ascending; within a type, when both have a nonzero trial_lvl the
			// higher comes first, so levels 3 and 5 sort as 5, 3; other ties compare equal.
			if((a as TaskVO).type>(b as TaskVO).type)
				return 1;
			else if((a as TaskVO).type<(b as TaskVO).type)
				return -1;
			else if((a as TaskVO).trial_lvl !=0 && (b as TaskVO).trial_lvl !=0)
			{
				if((a as TaskVO).trial_lvl<(b as TaskVO).trial_lvl)
				return 1;
				else if((a as TaskVO).trial_lvl>(b as TaskVO).trial_lvl)
					return -1;
				else return 0;
			}
			
			return 0;
		}
	}
	
	public void layout()
	{
		Transform  parent = cellContainer.content.transform;
		TaskVO task;
		int size = parent.childCount;
		// Child i takes its id from listData[i], so rows follow the sorted order and cells is
		// re-keyed to match; row 2 sits at y -130.
		for(int i=0;i<size;i++)
		{
			task = TaskControl.getInstance().getTaskVO((listData[i] as TaskVO).id);
			cells[task.id]=parent.GetChild(i).GetComponent<TaskCell2>();
			parent.GetChild(i).GetComponent<TaskCell2>().setValue(task);
			parent.GetChild(i).localPosition=new Vector3(0,-i*65,0);
		}
		cellContainer.content.transform.localPosition=Vector3.zero;
		cellContainer.content.clipOffset=new Vector2(0,-7);
		cellContainer.content.clipRange=new Vector4(cellContainer.w/2,-69,cellContainer.w,cellContainer.h);
		cellContainer.setBarLocation(new Vector3(250,-68));
		// Three 65-high rows fit the 220-high view, so dragging and the collider are enabled only
		// from four rows.
		cellContainer.content.GetComponent<UIDraggablePanel>().enabled=parent.childCount>3;
		cellContainer.content.GetComponent<BoxCollider>().enabled=parent.childCount>3;
	}
				
	private void delay()
	{
		// Stops repeating once the task is gone, has a trial level, is a BRANCH task or a drama
		// plays; onClick also cancels it after one click.
		if(!GlobalVar.isDramaing && TaskControl.getInstance().getTaskVO(taskId)!=null && TaskControl.getInstance().getTaskVO(taskId).trial_lvl==0
		&&TaskControl.getInstance().getTaskVO(taskId).type!=TaskConfig.BRANCH)
		{
			if(MoveUtil.canMove())
			{
				onClick(cellContainer.content.transform.FindChild(taskId.ToString()).gameObject);
			}
		}else{
			CancelInvoke("delay");
		}
	}
	
	private void onChange(GameObject g)
	{
		Vector3 pos = cellContainer.content.transform.InverseTransformPoint(UICamera.lastHit.point);
		// The cast applies before the division: a hit at local y -100 gives (int)(-140)/65 = -2,
		// so index 2.
		int size = (int)(pos.y - 40) / 65;
		size = Mathf.Abs(size);
		Transform trans = cellContainer.content.transform;
		if (size >= trans.childCount || size < 0)
			return;
		TaskCell2 cell = trans.GetChild(size).GetComponent<TaskCell2>();
		cell.onClick(null);
	}
		
	private void onClick(GameObject g)
	{
		CancelInvoke("delay");
		if(GlobalVar.isDramaing)
			return;
		mouse.gameObject.SetActive(false);
		tick=0;
		TaskVO task=TaskControl.getInstance().getTaskVO(int.Parse(g.transform.name));
		// An openStr such as "abc,2" opens module abc with 2; without a second part the value is
		// 0.
		if(task.traceVO.openStr!=null && task.state == TaskConfig.ACCEPTED)
		{
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam(task.traceVO.openStr.Split(',')[0],task.traceVO.openStr.Split(',').Length>1 ? int.Parse(task.traceVO.openStr.Split(',')[1]) :0));
			return;
		}else if(task.isFuben && task.fubenID!=0 && task.state == TaskConfig.ACCEPTED)
		{
			AppFacade.getInstance().SendNotification("sDramaFubenStart",task.fubenID);
			return;
		}else if (task.id == 101) {
			int level=PlayerData.getInstance().data.lvl;
			// Task 101 takes its hook track from the first [min, max, track] entry whose level
			// range holds the player's level, then continues into normal tracking.
			List<object> ax=JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("extra_task"),"101.hook") as List<object>;
			foreach (object item in ax) {
				List<object> vs=item as List<object>;
				if(level>=Convert.ToInt32(vs[0]) && level<=Convert.ToInt32(vs[1])) {
					task.track_accept=new TaskTrackVO(vs[2].ToString());
					break;
				}
			}
		} else if (task.id == 100006003 ) {
			AppFacade.getInstance().SendNotification("S_CouplePKInfo");
			return;
		}
		HookControl.Instance.Stop();
		TaskTrackVO trackVO=task.traceVO;
		string thingId=task.traceVO.routeVO.thingId.ToString();
		if(trackVO.openStr!=null) 
			AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam(trackVO.openStr.Split(',')[0]));
		else {
			// The action follows thingId: a leading 8 means NPC_TALK, a collectible thing means
			// PRODUCE_HOOK, and anything else HOOK.
			if (thingId.Substring(0, 1)=="8")  trackVO.routeVO.action=RolePlayer.NPC_TALK;
			else if(FightControl.canCollect(thingId)) trackVO.routeVO.action=RolePlayer.PRODUCE_HOOK;
			else trackVO.routeVO.action=RolePlayer.HOOK;
			
			WarmTip.GetInstance().Show(TipOption.Walking);
			WorldMapUtil.endPoint=trackVO.routeVO;
			WorldMapUtil.moveTo(WorldMapUtil.endPoint);
			if(ExpPanel.isShow) ExpPanel.getInstance().hide();	
		}
	}
}
