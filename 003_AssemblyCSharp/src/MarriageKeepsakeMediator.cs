using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the keepsake and memorial-day replies, and the couple menu clicks, to
/// MarriageKeepsakeWindow.
/// </summary>
public class MarriageKeepsakeMediator : Mediator
{
	public new const string NAME = "MarriageKeepsakeMediator";

	public MarriageKeepsakeMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public MarriageKeepsakeWindow getView()
	{
		return ViewComponent as MarriageKeepsakeWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("rJieYuanInfo");
		list.Add("rMemoryInfo");
		// A head clicked in the memorial list (MemoryItem) opens the couple menu beside it.
		list.Add("sCoupleMenu");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "rJieYuanInfo":
				getView().rJieYuanInfo(notification.Body);
				break;
			case "rMemoryInfo":
				getView().rMemoryInfo(notification.Body as Hashtable);
				break;
			case "sCoupleMenu":
				getView().ShowMenu(notification.Body as Hashtable);
				break;
		}
	}
}
