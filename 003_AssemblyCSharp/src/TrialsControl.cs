/*
 * Static helpers and a lazily created singleton drive trial tasks, which are tasks whose ids start
 * with 1003. openTask checks the current TaskCell task, and exe picks the panel to show.
 * getTalkId, updateNpcInfo and updateTrace adjust dialogue, NPC routing and task tracking. The
 * static fields are shared state: talkIndex keeps one random talk variant until TrialsDicePanel
 * resets it, and TrialsDicePanel also reads exp to choose its follow-up dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using ty.game.events;


public class TrialsControl
{
	public static bool is_first_routine = false;
	public static int exp = 0;
	public static int anima = 0;
	public static int talkIndex = 0;
	
	public static int WISHT_TASK = 100300013; //许愿任务的id
    public static int QINGLONG_TALK = 100300009; //青龙上仙的npcId
	
	private TrialsInfoPanel trialsInfo;
	
	public void exe(TaskVO task)
	{
		// The wish task always opens DragonPanel. Otherwise is_first_routine chooses the confirm
		// panel, and a task in DELIVER state opens the info panel marked as finished.
		if(task.id == WISHT_TASK){
			UICreate.create<DragonPanel>(DataUtils.getMainUIGo);
		}else if(is_first_routine){
			UICreate.create<TrialsConfirmPanel>(DataUtils.getMainUIGo);
		}else{
			trialsInfo = UICreate.create<TrialsInfoPanel>(DataUtils.getMainUIGo);
			if(task.state == TaskConfig.DELIVER){
				trialsInfo.isFinish = true;
			}
		}
	}
	
	public void openTask(){
		TaskVO task = TaskCell.Instance.value;
		if(task != null && isTrials(task.id)){
			this.exe(task);
		}			
	}
	
	private const string gangStr = "_";
	
	public static string getTalkId(){
		// This assumes a current task exists, because task.id is read without a null check.
		TaskVO task = TaskCell.Instance.value;
		string id = LanUtil.StringProfile(task.id.ToString(),gangStr);
		Dictionary<string, object> d = ConfigManager.getInstance().getMiniJson("taskTalk") as Dictionary<string, object>;
		// Counts consecutive numbered taskTalk keys starting at 1. With keys for _1 and _2 the
		// loop stops at num 3, and Random.Range(1, 3) picks 1 or 2 because the int max is
		// exclusive. Without numbered keys the plain task id is used.
		int num = 1;
		while(d.ContainsKey(LanUtil.StringProfile(id, num.ToString()))){
			num ++;
		}
		if(num > 1){
			if(TrialsControl.talkIndex == 0){
				TrialsControl.talkIndex = UnityEngine.Random.Range(1, num);
			}
			return LanUtil.StringProfile(id,TrialsControl.talkIndex.ToString());
		}else{
			return task.id.ToString();
		}
	}
	
	public static void updateNpcInfo(int tid,int type,int thingId)
	{
		// Only update types 1 and 9 reroute. The routine config entry at tid.thingId is read as a
		// list of sceneId, x and y.
		if(type != 1 && type != 9) return ;
		TaskVO task = TaskControl.getInstance().getTaskVO(tid);
		if(task == null) return ;
		
		List<object> info = JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("routine"),
		                                               tid + "." + thingId) as List<object>;
		AutoRouteVO vo = new AutoRouteVO();
		vo.thingId = thingId;
		vo.sceneId = Convert.ToInt32(info[0]);
		vo.absolute = new Vector2(Convert.ToInt32(info[1]),Convert.ToInt32(info[2]));
		task.completeNPC = thingId;
		
		task.acceptNPC = thingId;
		task.track_accepted = new TaskTrackVO();
		task.track_accepted.routeVO = vo;
		task.track_accepted.trackText = "[00ff00]" + JsonUtil.getString(
			ConfigManager.getInstance().getMiniJson("robot"),thingId + ".name") + "[-]";
        TaskControl.getInstance().dispatchEvent(new UIEvent("ItemUpdate", new TaskUpdateVO(tid, 3, 0)));

	}
	
	
	//发送接任务和完成任务信号，任务接收类型
	//0 :默认表示普通寻路展示 1:寻路 点击回复任务栏 点击领取奖励返回主界面 2:取消任务
	public static void updateTrace(int cmd)
	{
        TaskUpdateVO vo = new TaskUpdateVO(0, 0, 0);
		// If a task is current, it is first pushed with updateType 2. The same vo is then
		// rewritten as the wish task with state 3 and cmd, and pushed again.
		if( TaskCell.Instance.value != null){
			vo.updateType = 2;
			TaskControl.getInstance().update(vo);
		}
		vo.state = 3;
		vo.id = WISHT_TASK;
		vo.updateType = cmd;
        vo.addNode(0, 0, 1);
        TaskControl.getInstance().update(vo);
		if(cmd == 2){
			AppFacade.getInstance().SendNotification("noTask", WISHT_TASK);
			LoadManager.getInstance().removeResource(UrlManager.ModelPath("shilianTask", "uiatlas"));
		}
		
	}
	
	public static bool isTrials(int id){
		// id > 100000 guarantees at least six digits, so Substring(0,4) cannot throw. For example,
		// 100300013 gives "1003" and passes.
		if(id > 100000 && id.ToString().Substring(0,4) == "1003") return true;
		return false;
	}
	
	public static void checkTask()
	{
		if(TaskCell.Instance.value != null && isTrials(TaskCell.Instance.value.id)){
			AppFacade.getInstance().SendNotification("sChatTask");
		}
	}		

	
	private static TrialsControl instance;
	
	public static TrialsControl getInstance()
	{
		if(instance == null)
			instance = new TrialsControl();
		return instance;
	}
}
