// Written for FubenCorRankWindow: hands the cornucopia rank ("rCorRank", sent by CornucopiaProxy and heard by nothing else) to the window.
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FubenCorRankMediator : Mediator
{
	public new const string NAME = "FubenCorRankMediator";

	public FubenCorRankMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public FubenCorRankWindow getView()
	{
		return ViewComponent as FubenCorRankWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string>() { "rCorRank" };
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "rCorRank":
				getView().setData(notification.Body as List<object>);
				break;
		}
	}
}
