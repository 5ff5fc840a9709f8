/*
 * Connects the SwornWindow view to the sworn notifications. ListNotificationInterests subscribes
 * to four names, and HandleNotification passes each body on to the matching view method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class SwornMediator : Mediator{
	/// <summary>
	/// new hides the base Mediator NAME; the constructor registers under this string.
	/// </summary>
	public new const String NAME = "SwornMediator";
	public SwornMediator(object viewComponent):base(NAME, viewComponent)
	{
	}
	public SwornWindow view
	{
		get
		{
			return ViewComponent as SwornWindow;
		}
	}
	public override IList<string> ListNotificationInterests ()
	{
		List<string> arr = new List<string> ();
		arr.Add("rOpenSwornPanel");
		arr.Add("returnSwornPanel");
		arr.Add("rOpenSwornMissionPanel");
		arr.Add("sSwornShowTips");
		return arr;
	}
	public override void HandleNotification (INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch (name) {
		case "rOpenSwornPanel":
			// Bodies are cast with as, so a body of another type reaches the view as null instead
			// of throwing.
			view.setSwornPanel(body as Proto50101702);
			break;
		case "returnSwornPanel":
			view.returnSwornPanel ();
			break;
		case "rOpenSwornMissionPanel":
			view.setSwornMissionPanel(body as Proto50101707);
			break;		
		case "sSwornShowTips":
			view.showTips();
			break;	
		default:
			break;
		}
	}
	
}
