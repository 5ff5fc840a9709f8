/*
 * Forwards notifications to the DayRechargeWindow it wraps. The window registers it in OnStart and
 * removes it by NAME in its destroy, so these handlers run only while that window exists.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Mediator of DayRechargeWindow: its cells and bottom bar send "DRLSelectIngotItem" (index) and
/// "DRLCloseWindow"; "DRLRefreshProgressBar" redraws it.
/// </summary>
public class DayRechargeMediator : Mediator
{
	public new const string NAME = "DayRechargeMediator";

	public DayRechargeMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public DayRechargeWindow getView()
	{
		return ViewComponent as DayRechargeWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string>() { "DRLSelectIngotItem", "DRLCloseWindow", "DRLRefreshProgressBar" };
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "DRLSelectIngotItem":
				getView().SelectIngotItem(System.Convert.ToInt32(notification.Body));
				break;
			case "DRLCloseWindow":
				// The window's destroy removes this mediator by NAME, so later notifications no
				// longer reach the destroyed view.
				getView().destroy();
				break;
			case "DRLRefreshProgressBar":
				getView().Refresh();
				break;
		}
	}
}
