/*
 * Refreshes the ShuShanWindow view whenever "rGetShushanBossInfo" is sent, which ShuShanProxy does
 * after storing new boss data. It takes no other notifications.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using AssemblyCSharp;
using Proto;
using ProtoBuf;

public class ShuShanMediator : Mediator
{
	/// <summary>
	/// Declared with new to hide the base class's NAME.
	/// </summary>
	public new const string NAME = "ShuShanMediator";
	
	public ShuShanMediator(object viewComponent) : base(NAME, viewComponent) 
	{
	}
	
	public ShuShanWindow getView()
	{
		return (ViewComponent as ShuShanWindow);
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> lst = new List<string>();
		lst.Add("rGetShushanBossInfo");
		
		return lst;
	}
	
	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		
		switch(name)
		{
		case "rGetShushanBossInfo":
			getView().UpdateBossInfo();
			break;
		}
	}
}
