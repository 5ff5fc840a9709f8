/*
 * Forwards five mall notifications to the MallWindow given at construction. Bodies are passed
 * through unchanged for the window to read, and "UpdateMoney" ignores its body.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Hands the mall lists, money changes and the chosen item and purchase to MallWindow.
/// </summary>
public class MallMediator : Mediator
{
	public new const string NAME = "MallMediator";

	public MallMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public MallWindow view
	{
		// Gives null if the view component is not a MallWindow; the handlers do not check for
		// that.
		get { return ViewComponent as MallWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("rGetMallInfo");
		list.Add("UpdateMoney");
		list.Add("clickMallList");
		list.Add("buyInfo");
		list.Add("refreshLeftNum");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		object body = notification.Body;
		switch (notification.Name)
		{
			case "rGetMallInfo":
				view.setData(body);
				break;
			case "UpdateMoney":
				view.setMoney();
				break;
			case "clickMallList":
				view.setClickMallItem(body);
				break;
			case "buyInfo":
				view.setBuyInfo(body);
				break;
			case "refreshLeftNum":
				view.refreshLeftNum(body);
				break;
		}
	}
}
