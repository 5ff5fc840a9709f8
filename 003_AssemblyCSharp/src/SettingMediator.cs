/*
 * Forwards SettingProxy's three replies to SettingWindow. rSettingInfo and R_GET_ANNOUNCE_REWARD
 * carry no body, so the window gets only the call. rGetAnnouncement passes the announcement
 * Hashtable on unchanged as the body.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Hands the stored settings and the announcement to SettingWindow's tabs.
/// </summary>
public class SettingMediator : Mediator
{
	public new const string NAME = "SettingMediator";

	public SettingMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	/// <summary>
	/// This is null when the view component is not a SettingWindow, and the handlers below then
	/// call on null.
	/// </summary>
	public SettingWindow view
	{
		get { return ViewComponent as SettingWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("rSettingInfo");
		list.Add("rGetAnnouncement");
		list.Add("R_GET_ANNOUNCE_REWARD");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "rSettingInfo":
				view.GetPerformaceSet();
				break;
			case "rGetAnnouncement":
				view.rGetAnnouncement(notification.Body);
				break;
			case "R_GET_ANNOUNCE_REWARD":
				view.rGetReward();
				break;
		}
	}
}
