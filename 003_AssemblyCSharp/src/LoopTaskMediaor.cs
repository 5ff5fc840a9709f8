/*
 * Forwards two notifications to LoopTaskWindow: "rLoopTaskInfo" passes its body, cast to
 * Proto51400344, to setData, while "rDeliverTask" ignores its body and calls awardResult.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using Proto;

public class LoopTaskMediaor : PureMVC.Patterns.Mediator
{
	/// <summary>
	/// Any code that removes this mediator by name must use this exact spelling.
	/// </summary>
	public new const string NAME = "LoopTaskMediaor";
	
	
	public LoopTaskMediaor(object viewComponent) : base(NAME, viewComponent)
	{
		
	}
	
	public LoopTaskWindow getView()
	{
		return ViewComponent as LoopTaskWindow;		
	}
	
	override public IList<string> ListNotificationInterests()
	{
		List<string> IList = new List<string>();
		IList.Add("rLoopTaskInfo");
		IList.Add("rDeliverTask");
		return IList;
	}
	
	override public void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch(name)
		{
		case "rLoopTaskInfo":
			getView().setData(body as Proto51400344);
			break;
		case "rDeliverTask":
			getView().awardResult();//--显示物品
			break;
		}
	}
}
