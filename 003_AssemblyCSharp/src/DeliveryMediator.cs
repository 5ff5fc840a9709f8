/*
 * Passes the server's remaining-run count from "r_OpenCarChooseWin" to the car-choice window's
 * SetLeftTimes. The notification body must be an int.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class DeliveryMediator : Mediator {
	/// <summary>
	/// DeliveryCarWindow.destroy reads this name through MediatorName to remove the mediator.
	/// </summary>
	public new const string NAME = "DeliveryMediator";
	
	public DeliveryMediator(object viewComponent):base(NAME, viewComponent){
	}
	
	public DeliveryCarWindow view{
		get{
			return ViewComponent as DeliveryCarWindow;
		}
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> tempList = new List<string> ();
		tempList.Add("r_OpenCarChooseWin");
		return tempList;
	}
	
	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch (name) {
		case "r_OpenCarChooseWin":
			view.SetLeftTimes((int)body);
			break;
		}
	}
}
