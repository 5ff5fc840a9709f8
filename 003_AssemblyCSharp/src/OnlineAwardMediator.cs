/*
 * OnlineAwardWindow registers this mediator in its OnStart and then asks for the award state, so
 * the state's reply finds it registered; the window's destroy removes it.
 */
using System.Collections;
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// Hands the online-time award state ("onlineAwardNoti", as OnlineAwardProxy sends it) to the open
/// OnlineAwardWindow.
/// </summary>
public class OnlineAwardMediator : Mediator
{
	/// <summary>
	/// The key OnlineAwardWindow.destroy passes to RemoveMediator.
	/// </summary>
	public new const string NAME = "OnlineAwardMediator";

	public OnlineAwardMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public OnlineAwardWindow view
	{
		get { return ViewComponent as OnlineAwardWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("onlineAwardNoti");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "onlineAwardNoti":
				// SetData unboxes award_num and left_time as int, so the body must hold both keys
				// as boxed ints.
				view.SetData(notification.Body as Hashtable);
				break;
		}
	}
}
