/*
 * Passes the body of each "rTrialTaskInfo" notification, cast to Proto51400347, to
 * ChooseTaskWindow.setData; the window registers this mediator on start and removes it by name on
 * destroy.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using Proto;

public class ChooseTaskMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "ChooseTaskMediator";
			
			
	public ChooseTaskMediator(object viewComponent) : base(NAME, viewComponent)
	{
		
	}
			
	public ChooseTaskWindow getView()
	{
		return ViewComponent as ChooseTaskWindow;		
	}
			
	override public IList<string> ListNotificationInterests()
	{
		List<string> IList = new List<string>();
		IList.Add("rTrialTaskInfo");
		return IList;
	}
			
	override public void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch(name)
		{
		case "rTrialTaskInfo":
			// A body of any other type reaches setData as null.
			getView().setData(body as Proto51400347);
			break;
		}
	}
}
