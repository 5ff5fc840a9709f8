/*
 * Connects the quenching window to PureMVC notifications. "TransEquipInfo" bodies go to
 * PutIntoLeft and "rQuenchingItem" bodies go to rQuenchingItem, passed on unchanged. view casts
 * the view component with as, so it is null when that component is not a QuenchingWindow.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class QuenchingMediator : Mediator
{
	public new const string NAME = "QuenchingMediator";
	
	public QuenchingMediator(Object viewComponent) : base(NAME, viewComponent)
	{
	}

	public QuenchingWindow view
	{
		get { return ViewComponent as QuenchingWindow; }
	}
	
	override public IList<string> ListNotificationInterests()
	{
		List<string> returnList = new List<string>();
		
		returnList.Add("TransEquipInfo");
		returnList.Add("rQuenchingItem");
		return returnList;
	}
	
	override public void HandleNotification(INotification notification)
	{
		string notificationName = notification.Name;
		object body = notification.Body;
		switch (notificationName)
		{
			case "TransEquipInfo":
				view.PutIntoLeft(body);
				break;
			case "rQuenchingItem":
				view.rQuenchingItem(body);
				break;
		}
	}
}
