/*
 * Relays six notifications to the FactionFightingWindow it wraps. The body is passed on for the
 * opening data and the two ranking lists and dropped for the rest. view is a cast of
 * ViewComponent, so it is null when the component is not that window.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Hands FactionFightingProxy's replies to the open FactionFightingWindow.
/// </summary>
public class FactionFightingMediator : Mediator
{
	public new const string NAME = "FactionFightingMediator";

	public FactionFightingMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public FactionFightingWindow view
	{
		get { return ViewComponent as FactionFightingWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		// Each name here needs a matching case below: a listed name without a case is delivered
		// and ignored, and a case without a listing never runs.
		List<string> list = new List<string>();
		list.Add("rOpenFactionFightingWindow");
		list.Add("rRegisterFactionFighting");
		list.Add("rGetFactionFightingAward");
		list.Add("rGetFactionFightingPlayerList");
		list.Add("rGetFactionFightingFactionList");
		list.Add("onFactionFightingResultListNoti");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		object body = notification.Body;
		switch (notification.Name)
		{
			case "rOpenFactionFightingWindow":
				view.setUIData(body);
				break;
			// The register and award replies only signal the window; their bodies are not used.
			case "rRegisterFactionFighting":
				view.rRegisterFactionFighting();
				break;
			case "rGetFactionFightingAward":
				view.rGetFactionFightingAward();
				break;
			case "rGetFactionFightingPlayerList":
				view.rGetFactionFightingPlayerList(body);
				break;
			case "rGetFactionFightingFactionList":
				view.rGetFactionFightingFactionList(body);
				break;
			case "onFactionFightingResultListNoti":
				view.onFactionFightingResultListNoti();
				break;
		}
	}
}
