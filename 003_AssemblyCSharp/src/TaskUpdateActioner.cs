/*
 * Reacts to task state changes with newbie-guide calls and scripted sequences, through a lazily
 * created single instance behind the static onUpdate. The first call is treated as the initial
 * load: it skips the NewBieUtil accept, finish and update calls, but still runs transferByTaskId
 * and any scripted sequence tied to the task id. Every later call gets the full handling.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using AssemblyCSharp;
public class TaskUpdateActioner
{
	Dictionary<string, object> actionData;
	private AppFacade facade;
	
	private static TaskUpdateActioner instance;
	public TaskUpdateActioner()
	{
		facade = AppFacade.getInstance ();
	}
	private static TaskUpdateVO data;
	private int lastAcceptedTaskID;
	
	/** 定义静态的调用更新方法
	 * 
	 * @param tid 任务ID
	 * @param tState 任务状态 
	 * @param type 任务标记
	 * 
	 */
	public static void onUpdate(int tid,int tState,string type)
	{
		ensureInstance ();
		instance._onUpdate (tid, tState, type);
	}
	/// <summary>
	/// Stays true only until the end of the first _onUpdate call.
	/// </summary>
	private bool isFirst = true;
	private void _onUpdate(int tid,int tState,string type)
	{
		
		switch(tState)
		{
			case TaskConfig.ACCEPT://可接
				if(!isFirst)
					NewBieUtil.AcceptTask(tid);
				if(tid == 100100011)
				{
					if(!isFirst)
						NewBieUtil.FinishTask(tid);
					// Hooking and movement stop only for tasks whose trial_lvl is 0 while
					// MapUtil.isBaseScene(0) holds; getTaskVO must return a task for this id.
					if(TaskControl.getInstance ().getTaskVO (tid).trial_lvl==0 && MapUtil.isBaseScene(0))
					{

						HookControl.Instance.Stop();
						if(GlobalVar.player!=null)
							GlobalVar.player.stopMove();
					}
					new DramaExeFly().start();
				}
				break;
			case TaskConfig.ACCEPTED://已接
				// Repeated ACCEPTED updates for the same task id reach AcceptedTask only once in a
				// row. The first call never records an id, so a task that was accepted at load is
				// reported again at its next update.
				if((lastAcceptedTaskID == tid) == false && !isFirst)
				{
					lastAcceptedTaskID = tid;
					NewBieUtil.AcceptedTask(tid);
				}

				if(tid == 100100003)
					new DramaExeCollect().start();
				if(tid==100100018)
					new DramaExeFuben1().start();
				if(tid==100100050)
					new DramaExeFuben2().start();
				if(tid==100100053)
					new DramaExeFuben3().start();
				break;
			case TaskConfig.DELIVER://完成
				if(!isFirst)
					NewBieUtil.FinishTask(tid);
				if(TaskControl.getInstance ().getTaskVO (tid).trial_lvl==0 && MapUtil.isBaseScene(0))
				{
					HookControl.Instance.Stop();	
					if(GlobalVar.player!=null)
						GlobalVar.player.stopMove();
				}
				if(tid == 100100004)
					new DramaExeRealizeSkill().start();
				if(tid==100100018)
					new DramaExeFuben1().start();
				if(tid==100100050)
					new DramaExeFuben2().start();
				if(tid==100100053)
					new DramaExeFuben3().start();
				if(tid==100100051)
					DramaPopup.play("9");
				break;
		}
		NewBieUtil.transferByTaskId (tid,tState);
		if(!isFirst)
			NewBieUtil.UpdateTask (tid, tState);
		
		isFirst = false;
	}
	/// <summary>
	/// Polled by FrameTimerManager: once the player can move, it unregisters itself and clicks the
	/// task cell.
	/// </summary>
	private void check(){
		if(MoveUtil.canMove()){
			FrameTimerManager.getInstance().remove(check);
		TaskCell.Instance.onClick(null);}
	}
	private void go(string pos)
	{
		// Expects "scene,x,y,thing". Empty input or fewer than four fields returns early, and a
		// non-numeric field makes int.Parse throw.
		if(pos==null || pos == "")
			return ;
		string[] tempArray = pos.Split (',');

		if (tempArray.Length <= 3)
			return;
		AutoRouteVO endPoint = new AutoRouteVO ();
        endPoint.sceneId = int.Parse (tempArray [0]);
		endPoint.thingId = int.Parse (tempArray [3]);
        endPoint.absolute = new UnityEngine.Vector2 (int.Parse (tempArray [1]), int.Parse (tempArray [2]));
	}
	
	private void close (System.Collections.ArrayList targets)
	{
	}
	
	private void useThing (System.Collections.ArrayList items)
	{
	}
	
	private void checkAndUse (System.Collections.ArrayList array)
	{
	}
	
	
	private bool isFindThing = false;
	private int findTime = 0;
	private static void ensureInstance()
	{
		if(instance == null)
			instance = new TaskUpdateActioner();
	}
	static bool accetedTaskInFuben = false;
}



/// <summary>
/// String action names and a find-attempt limit of 10.
/// </summary>
internal class ActionConfig
{
	public const string A_Close = "close";
	public const string A_Use = "use";
	public const string A_GO = "go";
	public const string A_FOLLOW = "follow";
	public const int Max_Find_Thing_Times = 10;
}
