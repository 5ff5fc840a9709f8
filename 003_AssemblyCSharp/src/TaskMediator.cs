/*
 * PureMVC mediator that registers for no notifications, since ListNotificationInterests returns an
 * empty list; HandleNotification reads the name and body and takes no action.
 */
using System;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class TaskMediator : Mediator
{
	public new const string NAME = "TaskMediator";

	public TaskMediator(string mediatorName = null, UnityEngine.Object viewComponent = null)
			: base(mediatorName, viewComponent)
	{
	}
	
	public override IList<string> ListNotificationInterests ()
	{
		return new List<string>{};
	}
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		string name=notification.Name;
		object body=notification.Body;
	
	}
}
