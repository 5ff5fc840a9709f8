/*
 * PureMVC mediator for a WelcomeWindow view; it lists no notification interests and ignores any it
 * receives, while getView casts the view back.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class WelcomeMediator : Mediator
{
	public const string NAME = "WelcomeMediator";
	
	public WelcomeMediator(object viewComponent):base(NAME,viewComponent){
		
	}
	
	public WelcomeWindow getView(){
		return ViewComponent as WelcomeWindow;
	}
	
	public override IList<string> ListNotificationInterests() {
		return new List<string>();
	}
	
	public override void HandleNotification(INotification notification)
	{
	}
}
