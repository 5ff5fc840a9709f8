/*
 * Routes task notifications to TaskProxy requests by notification name. Most bodies are task ids
 * converted with int.Parse on their string form, so a non-numeric body throws. sDeliverTask takes
 * either a List<int>, passing its first two entries, or a single id with 0 as the second argument.
 * updateTask and unknown names do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class TaskCommand : SimpleCommand
{
		public TaskCommand ()
		{
		}

	public override void Execute (INotification notification)
	{
		object data = notification.Body;
		string type = notification.Name;
		TaskProxy proxy = Facade.RetrieveProxy (TaskProxy.NAME) as TaskProxy;

		switch (type) {
		case "updateTask":
			break;
		case "sTaskList":
			proxy.getTaskList ();
			break;
		case "sNpcTaskList":
			proxy.getNpcTaskList (int.Parse (data.ToString ()));
			break;
		case "sAcceptTask":
			proxy.acceptTask (int.Parse (data.ToString ()));
			break;
		case "sAbandonTask":
			proxy.abandonTask (int.Parse (data.ToString ()));
			break;
		case "sDeliverTask":
			List<int> list = data as List<int>;
			if (list == null)
				proxy.submitTask (int.Parse (data.ToString ()), 0);
			else
				proxy.submitTask (list [0], list [1]);
			break;
		case "sFastFinish":
			proxy.fastFinish (int.Parse (data.ToString ()));
			break;
		case "dramaTaskFinish":
			proxy.finishDrama (int.Parse (data.ToString ()));
			break;
		case "sChatTask":
			proxy.sOpenChat ();
			break;
		case "sLoopTaskInfo":
			proxy.sLoopTaskInfo ();
			break;
		case "sTrialTaskInfo":
			proxy.sTrialTaskInfo ();
			break;
		case "sLoopTaskState":
			proxy.sLoopTaskState ();
			break;
		case "sRefreshStar":
			proxy.sRefreshStar (int.Parse (data.ToString ()));
			break;
		case "sTaskFinishAll":
			proxy.sFinishAll();
			break;
		case "sTrialFinishAll":
			proxy.sFinishAllTrial();
			break;
		case "S_CouplePKInfo":
			//PK信息
			proxy.sCouplePKInfo ();
			break;
		case "S_CoupleIsPK":
			// The body must be a boxed int; the cast throws otherwise.
			proxy.sCoupleIsPK ((int)data);
			break;
		}
	}
}
