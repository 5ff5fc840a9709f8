/*
 * Hands TrainingProxy's four reply notifications to the window given at construction, each body
 * cast to its reply type. There is no entry for the direct-training reply: the proxy answers it by
 * asking for the totals again, so it arrives here as rTrainingInfo.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Routes TrainingProxy's replies to TrainingWindow.
/// </summary>
public class TrainingMediator : Mediator
{
	public new const string NAME = "TrainingMediator";

	public TrainingMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public TrainingWindow getView()
	{
		return ViewComponent as TrainingWindow;
	}

	/// <summary>
	/// Only names in this list reach HandleNotification, so a new reply needs an entry here as well
	/// as a case below.
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("rYungong");
		list.Add("rShougong");
		list.Add("rXianqiExchange");
		list.Add("rTrainingInfo");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "rYungong":
				getView().yungong(notification.Body as Proto51402201);
				break;
			case "rShougong":
				getView().shougong(notification.Body as Proto51402203);
				break;
			case "rXianqiExchange":
				getView().rXianqiExchange(notification.Body as Proto51402204);
				break;
			case "rTrainingInfo":
				getView().setData(notification.Body as Proto51402205);
				break;
		}
	}
}
