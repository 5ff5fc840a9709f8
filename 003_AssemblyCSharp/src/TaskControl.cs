/*
 * Keeps the client's task list as a singleton event dispatcher. Tasks in STATE_ACCEPT go to
 * acceptList, and tasks in any other state go to acceptedList. A full list arrives through
 * setData, while single changes come through update, which adds a task, deletes one or merges
 * progress into one. Each change raises ITEM_ADD, ITEM_DEL or ITEM_UPDATE with a TaskUpdateVO
 * carrying the task id, adjusts NPC state and reports to TaskUpdateActioner.
 */
using UnityEngine;
using PureMVC.Patterns;
using ty.game.events;
using System.Collections.Generic;

public class TaskControl : EventDispatcher {
	public const string LIST_CHANGE = "ListChange";
	
	public const string ITEM_ADD = "ItemAdd";
	
	public const string ITEM_UPDATE = "ItemUpdate";
	
	public const string ITEM_DEL = "ItemDel";
	
	public const int U_ADD=1;
	/// <summary>
	/// Scratch reference shared by update, addTask and genTaskVO; each of them overwrites it, so it
	/// only holds until the next such call.
	/// </summary>
	private TaskVO tmpTaskVO;
	public const int U_DEL=2;
	
	public List<TaskVO> acceptList;
	
	public List<TaskVO> acceptedList;
	
	private NpcStateControl npcState;
	
	public const int U_UPD=3;
	
	
	private static TaskControl instance;
	
	public TaskControl() {
		npcState = NpcStateControl.getInstance();
		acceptList=new List<TaskVO>();
		acceptedList=new List<TaskVO>();
	}
	public void setData(List<TaskVO> list) {
		setTasks(list);
		npcState.notifiAllNPC();
	}
	private void setTasks(List<TaskVO> data) {
		// A null or empty list returns early and keeps the current lists; setData still notifies
		// every NPC afterwards.
		if(data==null || data.Count<=0) {
			return;
		}
		acceptList = new List<TaskVO>();
		acceptedList = new List<TaskVO>();
		TaskVO task;
		for (int i = 0; i < data.Count; i++) {
			task = data[i];
			TaskUtil.autoFill(task);
			addToTaskList(task);
		}
	}
	public void update(TaskUpdateVO vo) {
		if (vo.updateType == U_ADD) {
			addTask(vo);
		} 
		else if (vo.updateType == U_DEL) {
			delTask(vo.id);
		} 
		else if (vo.updateType == U_UPD) {
			tmpTaskVO = getTaskVO(vo.id);
			
			if(tmpTaskVO==null || npcState==null) {
				return;
			}
			// Accept-side states go to the task's acceptNPC and all others to its completeNPC;
			// this runs before the stored state is overwritten below.
			if(vo.state ==TaskVO.STATE_ACCEPT || vo.state ==TaskConfig.UNACCEPT) {
				npcState.updateNPCState(tmpTaskVO.acceptNPC,vo.state);
			}
			else {
				npcState.updateNPCState(tmpTaskVO.completeNPC,vo.state);
			}
			tmpTaskVO.state = vo.state;
			NodeValue value;
			int size = vo.childList.Count;
			
			// Merges progress by node index: with three stored nodes, incoming index 1 overwrites
			// node 1, while index 5 is appended at position 3, not at 5.
			for (int i = 0; i < size; i++) {
				value = vo.childList[i];
				if (value.index < tmpTaskVO.childList.Count) {
					tmpTaskVO.childList[value.index].index = value.index;
					tmpTaskVO.childList[value.index].progress = value.progress;
				} else {
					tmpTaskVO.childList.Add(value);
				}
			}
			dispatchEvent(new UIEvent(ITEM_UPDATE,new TaskUpdateVO(vo.id,U_UPD,0)));
			taskUpdated(vo.id,vo.state, vo.childList);
		}
	}
	
	private void addToTaskList(TaskVO task) {
		if (task.state == TaskVO.STATE_ACCEPT) {
			acceptList.Add(task);
			// The literal 2 here and in delTask marks acceptList entries in the event's update
			// type; acceptedList entries use U_UPD.
			dispatchEvent(new UIEvent(ITEM_ADD, new TaskUpdateVO(task.id, 2,0)));
		} else {
			acceptedList.Add(task);
			dispatchEvent(new UIEvent(ITEM_ADD, new TaskUpdateVO(task.id, U_UPD,0)));
		}
		taskUpdated(task.id,task.state, task.childList);
	}
	
	private TaskVO addTask(TaskUpdateVO vo) {
		int size = 0;
		tmpTaskVO = genTaskVO(vo.id, vo.state,vo.childList);
		addToTaskList(tmpTaskVO);
		return tmpTaskVO;
	}
	
	/// <summary>
	/// Removes the task from whichever list holds it, raises ITEM_DEL, clears the matching NPC
	/// state and returns that NPC id, or 0 when the id is unknown.
	/// </summary>
	private int delTask(int id) {
		int acceptNPC = 0;
		TaskVO task = getTaskVO(id);
		if (acceptList.Remove(task)) {
			dispatchEvent(new UIEvent(ITEM_DEL, new TaskUpdateVO(task.id, 2,0)));
			// Keeps removing acceptList entries with the same id until none are left; no further
			// ITEM_DEL is raised for them.
			TaskVO duplicate = getTaskVO(id);
			while (duplicate != null && acceptList.Remove(duplicate)) {
				duplicate = getTaskVO(id);
			}
		} else {
			if (acceptedList.Remove(task)) {
				dispatchEvent(new UIEvent(ITEM_DEL, new TaskUpdateVO(task.id, U_UPD,0)));
			}
		}
		if (task != null) {
			if (task.state == TaskVO.STATE_ACCEPT) {
				acceptNPC = task.acceptNPC;
				npcState.delNPCState(task.acceptNPC,task.state);
			} else {
				acceptNPC = task.completeNPC;
				npcState.delNPCState(task.completeNPC, task.state);
			}
		}
		return acceptNPC;
	}
	
	private void taskUpdated(int tid,int tState, List<NodeValue> list) {
		// Only the first child node's type is passed on, or null when there are no nodes.
		string type = list !=null && list.Count>=1 ? list[0].type:null;
		TaskUpdateActioner.onUpdate(tid, tState, type);
	}
	/**
	* 获取任务
	*/
	public TaskVO getTaskVO(int tid) {
		// Searches acceptedList before acceptList, each from its end, so the last matching entry
		// wins; null when neither holds the id.
		TaskVO task;
		int size = acceptedList.Count;
		for (int i = size-1; i >= 0; i--) {
			task = acceptedList[i];
			if (task.id == tid)
				return task;
		}
		size = acceptList.Count;
		for (int i = size-1; i >= 0; i--) {
			task = acceptList[i];
			if (task.id == tid)
				return task;
		}
		return null;
	}
	/// <summary>
	/// The passed childList object itself is stored on the new task, and TaskUtil.autoFill
	/// completes the remaining fields.
	/// </summary>
	public TaskVO genTaskVO(int tid, int state, List<NodeValue> childList) {
		tmpTaskVO = new TaskVO(0, 0);
		tmpTaskVO.id = tid;
		tmpTaskVO.state = state;
		tmpTaskVO.childList = childList;
		TaskUtil.autoFill(tmpTaskVO);
		return tmpTaskVO;
	}
	
	public bool hasTask(int type) {
		TaskVO task;
		foreach (TaskVO vo in acceptList) {
			task = vo;
			if (task.type == type)
				return true;
		}
		foreach (TaskVO vo in acceptedList) {
			task = vo;
			if (task.type == type)
				return true;
		}
		
		return false;
	}
	
	public bool hasTrialTask() {
		TaskVO task;
		foreach (TaskVO vo in acceptList) {
			task = vo;
			if (task.trial_lvl != 0)
				return true;
		}
		foreach (TaskVO vo in acceptedList) {
			task = vo;
			if (task.trial_lvl != 0)
				return true;
		}
		
		return false;
	}
	
	public static TaskControl getInstance() {
		if (instance == null)
			instance = new TaskControl();
		return instance;
	}
	
	public void print() {
		TaskVO task;
		NGUIDebug.Log("acceptList---------");
		foreach(TaskVO vo in acceptList) {
			task = vo;
			NGUIDebug.Log(task.id+":"+task.state);
		}
		NGUIDebug.Log("acceptedList---------");
		foreach(TaskVO vo in acceptedList) {
			task = vo;
			NGUIDebug.Log(task.id+":"+task.state);
		}
	}
}
