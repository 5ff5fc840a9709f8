using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Mediator of GiftBagDialWindow: hands it the dial ("rGetDailInfo") and the spin's result
/// ("rUseDail"), both sent by PackProxy.
/// </summary>
public class GiftBagDialMediator : Mediator
{
	public new const string NAME = "GiftBagDialMediator";

	public GiftBagDialMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public GiftBagDialWindow getView()
	{
		return ViewComponent as GiftBagDialWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string>() { "rGetDailInfo", "rUseDail" };
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "rGetDailInfo":
				getView().setDailInfo(notification.Body as Hashtable);
				break;
			case "rUseDail":
				getView().showWon(notification.Body as Hashtable);
				break;
		}
	}
}
