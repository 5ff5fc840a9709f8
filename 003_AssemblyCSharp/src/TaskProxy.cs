/*
 * Bridges the task screens and the server. Public methods send request messages over the
 * connection named "default". Private handlers, registered in the constructor, decode replies and
 * broadcasts and pass the results on as PureMVC notifications, as updates to TaskControl, or as
 * direct calls into panels. Each request code here is answered on a listener code with the same
 * digits after the first one (11400325 is answered on 51400325), except for requests that have no
 * registered handler. Some handlers chain back into requests: a successful star refresh asks for
 * loop-task info again, and a successful finish-all-trial asks for trial info again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;

public class TaskProxy:Proxy
{
	public static String NAME = "TaskProxy";

	/// <summary>
	/// Fetched once in the constructor; every send method in this class goes through it.
	/// </summary>
	IConnection con;
	public TaskProxy(): base(NAME)
	{
		con = ConnectionManager.getConnection("default");

		// Handlers are bound to codes here, so only messages that arrive after this proxy is
		// constructed reach them.
		MsgUtil.addEventListener("51400325", onTaskList);
		MsgUtil.addEventListener("51400326", onAcceptTask);
		MsgUtil.addEventListener("51400327", onAbandonTask);
		MsgUtil.addEventListener("51400328", onSubmitTask);
		MsgUtil.addEventListener("51400329", onNpcTaskList);
		MsgUtil.addEventListener("51400332", onChangeRoleName);
		MsgUtil.addEventListener("51400333", onGetNewBieStep);
		MsgUtil.addEventListener("51400338", onDice);
		MsgUtil.addEventListener("51400339", onWish);
		MsgUtil.addEventListener("51400343", onLoopTaskState);
		MsgUtil.addEventListener("51400344", onLoopTaskInfo);
		MsgUtil.addEventListener("51400347", onTrialTaskInfo);
		MsgUtil.addEventListener("51400345", onRefreshStar);
		MsgUtil.addEventListener("51400346", onFinishAll);
		MsgUtil.addEventListener("51400349", onFinishAllTrial);
		//广播
		MsgUtil.addEventListener("81400104", onUpdateTruckTask);
		MsgUtil.addEventListener("81400107", onFinishLastTask);
		MsgUtil.addEventListener("81400203", onUpdatRoutineTask);
		MsgUtil.addEventListener("50101413", onOpenMarryPKConfirmPanel);
		MsgUtil.addEventListener("50101414", onCoupleIsPK);
	}
	/// <summary>
	/// The routine-task broadcast carries a single condition, so the update gets exactly one node
	/// with its current and final values. TaskControl is updated before "updateTask" is sent, so a
	/// listener that reads TaskControl sees the new values.
	/// </summary>
	private void onUpdatRoutineTask(object evt)
	{
		Proto81400203 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto81400203)) as Proto81400203;
		TaskUpdateVO vo = new TaskUpdateVO(msg.task_id, msg.cmd, msg.status);
		vo.addNode(msg.cond_index, msg.cur_value, msg.final_value);

		TaskControl.getInstance().update(vo);
		SendNotification("updateTask", vo);
		
	}
	
	//讨镖任务完成发奖励。
	private void onUpdateTruckTask(object evt)
	{
		Proto81400104 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto81400104)) as Proto81400104;
		TaskUpdateVO vo = new TaskUpdateVO(msg.task_info.task_id, msg.cmd, msg.task_info.status);
		// Each condition is added with a final value of 0, because this broadcast only supplies
		// the index and the current value.
		ProtoTaskCond cond;
		int num = msg.task_info.cond_list.Count;
		for(int i = 0; i < num; i++)
		{
			cond = msg.task_info.cond_list[i];
			vo.addNode(cond.index, cond.value, 0);
		}

		
		TaskControl.getInstance().update(vo);
		SendNotification("updateTask", vo);
		// The gift animation plays only when the vo's updateType is 2.
		if(vo.updateType == 2)
			NpcTalkPopup.FlyGift(true);
	}
	//最后一个任务完成，做动作
	private void onFinishLastTask(object evt)
	{	
		Proto81400107 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto81400107)) as Proto81400107;
		SendNotification("noTask",msg.lastest_task_id);
	}	
	/** 51400325 */
	public void getTaskList()
	{
		BaseCmd cmd = new BaseCmd(11400325);
		con.sendMsg<BaseCmd>(cmd);
	}
	/** 51400325 */
	private void onTaskList(object evt)
	{
		// Rebuilds the whole task list from the reply. Each task becomes a TaskVO with one
		// NodeValue per condition (index, current, final), and the list replaces TaskControl's
		// data before "rTaskList" is sent. An empty task_list gives an empty list, which is still
		// passed on.
		Proto51400325 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51400325)) as Proto51400325;
		List<TaskVO> list = new List<TaskVO>();
		ProtoTaskInfo info;
		int num = msg.task_list.Count;
		ProtoTaskCond value;
		int numVal;
		int value_i = 0;
		int sid = PlayerData.getInstance().data.sceneId;	
		for(int i = 0; i < num; i++)
		{
			info = msg.task_list[i];
			
			TaskVO vo = new TaskVO(info.task_id, info.status);	
			numVal = info.cond_list.Count;
			// value_i is declared outside both loops, so it must be reset here; otherwise every
			// task after the first would get no conditions.
			value_i = 0;
			for(; value_i < numVal; value_i++)
			{
				value = info.cond_list[value_i];
				vo.childList.Add(new NodeValue(value.index,value.value,value.final_value));
			}
			list.Add(vo);
		}
		TaskControl.getInstance().setData(list);
		SendNotification("rTaskList", list);
	}

	/** 51400326 */
	public void acceptTask(int id)
	{
		Proto11400326 cmd = new Proto11400326();
		cmd.task_id = id;
		con.sendMsg<Proto11400326>(cmd);
	}
	/** 51400326 */
	private void onAcceptTask(object evt)
	{
		// The reply body is not read, and any reply, even one with a nonzero error code, sends
		// "rAcceptTask".
		SendNotification("rAcceptTask");
	}

	/** 11400327 */
	public void abandonTask(int id)
	{
		Proto11400327 cmd = new Proto11400327();
		cmd.task_id = id;
		con.sendMsg<Proto11400327>(cmd);
	}
	/** 51400327 */
	private void onAbandonTask(object evt)
	{
		SendNotification("rAbandonTask");
	}
	
	/** 51400328 */
	public void submitTask(int id,int isDouble)
	{
		Proto11400328 cmd = new Proto11400328();
		cmd.task_id = id;
		cmd.is_double = isDouble;
		con.sendMsg<Proto11400328>(cmd);
	}
	
	/** 51400328 */
	private void onSubmitTask(object evt)
	{
		// The gift animation always plays: true on success (error code 0) and false otherwise.
		// "rDeliverTask" follows in both cases.
		if(((ByteCode)evt).getErrorCode()==0)
			NpcTalkPopup.FlyGift(true);
		else
			NpcTalkPopup.FlyGift(false);
		SendNotification("rDeliverTask");
	}

	/** 51400329 */
	public void getNpcTaskList(int npcCid)
	{
		Proto11400329 cmd = new Proto11400329();
		cmd.npc_id = npcCid;
		con.sendMsg<Proto11400329>(cmd);
	}

	/** 51400329 */
	private void onNpcTaskList(object evt)
	{
		// Unlike onTaskList, only id, status and type are copied here. Conditions are skipped and
		// TaskControl is not touched.
		Proto51400329 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51400329)) as Proto51400329;
		List<TaskVO> list = new List<TaskVO>();
		ProtoTaskInfo info;
		int num = msg.task_list.Count;
		for(int i = 0; i < num; i++)
		{
			info = msg.task_list[i];
			TaskVO vo = new TaskVO(info.task_id, info.status);
			vo.type = info.type;
			list.Add(vo);
		}
		SendNotification("rNpcTaskList", list);
	}

	/** 51400330 */
	public void fastFinish(int id)
	{
		Proto11400330 cmd = new Proto11400330();
		cmd.task_id = id;
		con.sendMsg<Proto11400330>(cmd);
	}

	/** 51400331 */
	public void finishDrama(int id)
	{
		Proto11400331 cmd = new Proto11400331();
		cmd.task_id = id;
		con.sendMsg<Proto11400331>(cmd);
	}

	/** 51400332 */
	public void finishChangeRoleName(string roleName)
	{
		Proto11400332 cmd = new Proto11400332();
		cmd.role_name = roleName;
		con.sendMsg<Proto11400332>(cmd);
	}

	/** 51400332 */
	private void onChangeRoleName(object evt)
	{
		// Only a successful rename closes the create-role panel and pushes player info to
		// SDKInterface; a failure does nothing here.
		if(((ByteCode)evt).getErrorCode()==0)
		{
			CreateRolePanel.getInstance().destroy();
			SDKInterface.UpdatePlayerInfo();
		}
	}

	/** 51400333 */
	public void getNewBieStep()
	{
		BaseCmd cmd = new BaseCmd(11400333);
		con.sendMsg<BaseCmd>(cmd);
	}
	
	/** 51400333 */
	private void onGetNewBieStep(object evt)
	{
		Proto51400333 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51400333)) as Proto51400333;
		// Starts DramaControl2 at the step the server holds; setNewBieStep below is the call that
		// stores a step.
		DramaControl2.getInstance ().start (msg.step);
	}

	/** 51400334 */
	public void setNewBieStep(int step)
	{
		Proto11400334 cmd = new Proto11400334();
		cmd.step = step;
		con.sendMsg<Proto11400334>(cmd);
	}

	/** 51400338 */
	public void sDice()
	{
		BaseCmd cmd = new BaseCmd(11400338);
		con.sendMsg<BaseCmd>(cmd);
	}

	/** 51400338 */
	private void onDice(object evt)
	{
		// The body is decoded before the error check, but the dice value is used only when the
		// error code is 0.
		Proto51400338 msg = MsgUtil.unSerialize (((ByteCode)evt).getBody (), typeof(Proto51400338)) as Proto51400338;
		if (((ByteCode)evt).getErrorCode () == 0) {
			TrialsDicePanel.instance.roll (msg.value);
		}
	}
	/** 51400339 */
	public void sWish(int type)
	{
		Proto11400339 cmd = new Proto11400339();
		cmd.type = type;
		con.sendMsg<Proto11400339>(cmd);
	}
	
	/** 51400339 */
	private void onWish(object evt)
	{
		Proto51400339 msg = MsgUtil.unSerialize(((ByteCode)evt).getBody(),typeof(Proto51400339)) as Proto51400339;
		// The type-3 award selection runs whenever the returned item id is nonzero, whatever the
		// error code. For other types the wish panel is shown only on success and only if its
		// instance exists; an is_crit_award of 1 maps to true.
		if (msg.type == 3 && msg.item.id != 0) {
			TrialsChooseAwardPanel.instance.selectAward(msg.item);	
		}
		if (((ByteCode)evt).getErrorCode() == 0) {
			if (msg.type != 3 && TrialsChooseWishPanel.instance != null) {
				TrialsChooseWishPanel.instance.delayShow(msg.is_crit_award == 1);
			}
		}
	}

	/** 51400340 */
	public void sTalkQinglong()
	{
		BaseCmd cmd = new BaseCmd(11400340);
		con.sendMsg<BaseCmd>(cmd);
	}

	/** 51400341 */
	public void sOpenChat()
	{
		BaseCmd cmd = new BaseCmd(11400341);
		con.sendMsg<BaseCmd>(cmd);
	}

	/** 51400342 */
	public void sOpenAuction()
	{
		BaseCmd cmd = new BaseCmd(11400342);
		con.sendMsg<BaseCmd>(cmd);
	}

	/** 51400343 */
	public void sLoopTaskState()
	{
		BaseCmd cmd = new BaseCmd(11400343);
		con.sendMsg<BaseCmd>(cmd);
	}
	/** 51400343 */
	private void onLoopTaskState(object evt)
	{
		
		if (((ByteCode)evt).getErrorCode() == 0) {
			Proto51400343 msg = MsgUtil.unSerialize (((ByteCode)evt).getBody (), typeof(Proto51400343)) as Proto51400343;
			// In helper mode, any status other than 3 stops hooking, auto-routes the player to a
			// fixed point in scene 10400 and clears the flag. A dead player gets only an alert,
			// and the flag stays set. Status 3 shows an alert and then falls through to the status
			// checks below, none of which match 3.
			if (Helper.isHelper) {
				if (msg.status != 3) {
					if(GlobalVar.player.isDead){
						OperateAlert.getInstance().show(LanUtil.getValue(110409));
						return;
					}
					HookControl.Instance.Stop();
					WorldMapUtil.endPoint = new AutoRouteVO{absolute = new Vector2 (4000, 4175), sceneId = 10400};
					WorldMapUtil.moveTo(WorldMapUtil.endPoint);
					Helper.isHelper = false;
					return;
				}
				OperateAlert.getInstance().show (LanUtil.getValue(100135));
			}
			// Status 0 opens the confirm panel, 1 closes all windows and opens the loop-task
			// window, and 2 plays drama "10005"; any other value does nothing.
			if (msg.status == 0)
				UICreate.create<LoopTaskConfirmPanel> (DataUtils.getMainUIGo, 0f, 0f, 0f);
			if (msg.status == 1) {
				PopupUtil.closeAllWin();
				SendNotification("menuOpen",new ModuleParam("loopTaskWindow",0,0,null));
			}
			if (msg.status == 2) {
				DramaPopup.play("10005");
			}
		}
	}

	/** 51400344 */
	public void sLoopTaskInfo()
	{
		BaseCmd cmd = new BaseCmd(11400344);
		con.sendMsg<BaseCmd>(cmd);
	}
	/** 51400344 */
	private void onLoopTaskInfo(object evt)
	{
		if (((ByteCode)evt).getErrorCode() == 0) {
			Proto51400344 msg = MsgUtil.unSerialize (((ByteCode)evt).getBody (), typeof(Proto51400344)) as Proto51400344;
			SendNotification("rLoopTaskInfo",msg);
		}
	}

	/** 51400347 */
	public void sTrialTaskInfo()
	{
		BaseCmd cmd = new BaseCmd(11400347);
		con.sendMsg<BaseCmd>(cmd);
	}
	/** 51400347 */
	private void onTrialTaskInfo(object evt)
	{
		if (((ByteCode)evt).getErrorCode() == 0) {
			Proto51400347 msg = MsgUtil.unSerialize (((ByteCode)evt).getBody (), typeof(Proto51400347)) as Proto51400347;
			// In helper mode the player is routed only when left_times >= total_times (for example
			// 5 left of 5); otherwise an alert is shown. The flag is cleared in both cases unless
			// the player is dead, which returns before the flag is cleared. Outside helper mode
			// the reply goes out as "rTrialTaskInfo".
			if (Helper.isHelper) {
				if (msg.left_times >= msg.total_times) {
					if(GlobalVar.player.isDead){
						OperateAlert.getInstance().show(LanUtil.getValue(110409));
						return;
					}
					HookControl.Instance.Stop();
					WorldMapUtil.endPoint = new AutoRouteVO{absolute = new Vector2 (2630, 5235), sceneId = 10400};
					WorldMapUtil.moveTo(WorldMapUtil.endPoint);
				} else {
					OperateAlert.getInstance().show (LanUtil.getValue(100136));
				}
				Helper.isHelper = false;
			} else
				SendNotification("rTrialTaskInfo",msg);
		}
	}

	/** 51400345 */
	public void sRefreshStar(int id)
	{
		Proto11400345 cmd = new Proto11400345();
		cmd.task_id = id;
		con.sendMsg<Proto11400345>(cmd);
	}

	/** 51400345 */
	private void onRefreshStar(object evt)
	{
		// A successful refresh requests loop-task info again, so the updated data arrives through
		// onLoopTaskInfo and its "rLoopTaskInfo" notification.
		if (((ByteCode)evt).getErrorCode () == 0) {
			sLoopTaskInfo();
		}
	} 

	/** 51400346 */
	public void sFinishAll()
	{
		BaseCmd cmd = new BaseCmd(11400346);
		con.sendMsg<BaseCmd>(cmd);
	}
	/** 51400346 */
	private void onFinishAll(object evt)
	{
		// On success, opens the loop-task window with -1 as its first parameter, where
		// onLoopTaskState passes 0.
		if (((ByteCode)evt).getErrorCode () == 0)
			SendNotification("menuOpen",new ModuleParam("loopTaskWindow",-1,0,null));
	}

	/** 51400349 */
	public void sFinishAllTrial()
	{
		BaseCmd cmd = new BaseCmd(11400349);
		con.sendMsg<BaseCmd>(cmd);
	}
	/** 51400349 */
	private void onFinishAllTrial(object evt)
	{
		// On success, trial info is requested again and then reaches onTrialTaskInfo.
		if (((ByteCode)evt).getErrorCode () == 0)
			sTrialTaskInfo ();
	}

	/// <summary>
	/// Listens on 50101413, the code that matches sCouplePKInfo; on success it creates the confirm
	/// panel on the main UI.
	/// </summary>
	private void onOpenMarryPKConfirmPanel(object evt)
	{
		if (((ByteCode)evt).getErrorCode () == 0) {
			UICreate.create<MarriagePKConfirmPanel> (DataUtils.getMainUIGo, 0f, 0f, 0f);
		}
	}

	/** 10101413 */
	public void sCouplePKInfo()
	{
		BaseCmd cmd = new BaseCmd(10101413);
		con.sendMsg<BaseCmd>(cmd);
	}

	/** 10101414 */
	public void sCoupleIsPK(int isPK)
	{
		Proto10101414 cmd = new Proto10101414();
		cmd.choice = isPK;
		con.sendMsg<Proto10101414>(cmd);
	}
	/// <summary>
	/// Reply to sCoupleIsPK; on success it only writes a log line.
	/// </summary>
	private void onCoupleIsPK(object evt)
	{
		if (((ByteCode)evt).getErrorCode () == 0) {
			Debug.Log ("pk,start!!!");
		}
	}
}
