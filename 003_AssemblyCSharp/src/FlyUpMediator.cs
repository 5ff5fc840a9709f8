/*
 * Passes the rFlyUpInfo notification, which FlyUpProxy sends with a decoded Proto51402301, on to
 * FlyUpWindow.SetData. The view component must be a FlyUpWindow, because ViewComponent is cast
 * with as on each access.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using Proto;

public class FlyUpMediator : Mediator
{
	public new const string NAME = "FlyUpMediator";
	public FlyUpMediator(object viewComponent):base(NAME,viewComponent)
	{
	}
	
	public FlyUpWindow view {
		get{return (ViewComponent as FlyUpWindow);}
	}

	public override IList<string> ListNotificationInterests ()
	{
		List<string> notices = new List<string>();
		notices.Add("rFlyUpInfo");
		
		return notices;
	}
	
	public override void HandleNotification (INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		
		switch(name)
		{
			case "rFlyUpInfo":
				view.SetData(body as Proto.Proto51402301);
				break;
		}
	}
}
