/*
 * PureMVC mediator that ties WishInfoWindow to the rWishInfo notification. Each notification body
 * is cast to List<object> and handed to the window's setWishInfo, which loads it into the drag
 * list.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class WishInfoMediator : Mediator
{
    /// <summary>
    /// WishInfoWindow.destroy removes the mediator by this same literal, so the two must stay
    /// equal.
    /// </summary>
    public new const string NAME = "WishInfoMediator";

    public WishInfoMediator(System.Object viewComponent)
        : base(NAME, viewComponent) 
	{
    }

	public WishInfoWindow getView
	{
		get{ return base.ViewComponent as WishInfoWindow;}
	}
	
	public override IList<string> ListNotificationInterests()
	{
		IList<string> lst = new List<string>();
		lst.Add("rWishInfo");
		
		return lst;
	}
	
	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch(name)
		{
			case "rWishInfo":
				getView.setWishInfo(body as List<object>);
				break;
		}
	}
}
