/*
 * Wraps a TopWarRankWindow as its view and listens only for "rGetTopWarRank", passing that
 * notification's body to the window's setDatas; getView returns null if the view component is not
 * a TopWarRankWindow.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ProtoBuf;
using Proto;
using System.Collections.Generic;
using UnityEngine;

public class TopWarMediator:Mediator
{

	public new const string NAME="TopWarMediator";
	
	public TopWarMediator(object viewComponent):base(NAME,viewComponent)
	{
	}

	public TopWarRankWindow getView()
	{
		return this.ViewComponent as TopWarRankWindow;
	}

	public override IList<string> ListNotificationInterests ()
	{
		List<string> temp = new List<string> ();
		temp.Add ("rGetTopWarRank");
		return temp;
	}

	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		string msgName=notification.Name;
		object data = notification.Body;
		
		switch(msgName)
		{
		case "rGetTopWarRank":
			getView().setDatas(data);
			break;
		}
	}
}
