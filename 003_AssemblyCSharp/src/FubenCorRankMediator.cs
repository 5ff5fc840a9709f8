/*
 * Forwards only "rCorRank" and casts its body to a list; the window registers this mediator and
 * later removes it by NAME.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Mediator of FubenCorRankWindow: hands it the cornucopia rank ("rCorRank", sent by CornucopiaProxy).
/// </summary>
public class FubenCorRankMediator : Mediator
{
	public new const string NAME = "FubenCorRankMediator";

	public FubenCorRankMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public FubenCorRankWindow getView()
	{
		// Null if the mediator was built with a view of another type.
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
				// A body that is not a List<object> arrives as null, which setData ignores.
				getView().setData(notification.Body as List<object>);
				break;
		}
	}
}
