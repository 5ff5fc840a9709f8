/*
 * Links CornucopiaWindow to the notifications. The eight names listed in ListNotificationInterests
 * are each forwarded in HandleNotification to a window method, with the body cast to the list, int
 * or Vector3 that method takes; showCorGamePanel's body is unused.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

using AssemblyCSharp;
/// <summary>
/// Hands CornucopiaProxy's state changes and the game panel's hit signals to CornucopiaWindow.
/// </summary>
public class CornucopiaMediator : Mediator
{
	public new const string NAME = "CornucopiaMediator";

	public CornucopiaMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public CornucopiaWindow view
	{
		get { return ViewComponent as CornucopiaWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("showCorGamePanel");
		list.Add("rCorInfo");
		list.Add("rGoodsInfoCor");
		list.Add("rStopGameCor");
		list.Add("corSelectPeng");
		list.Add("hit_boom");
		list.Add("hit_ice");
		list.Add("un_hit_ice");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		object body = notification.Body;
		switch (notification.Name)
		{
			case "showCorGamePanel":
				view.rShowGamePanel(true);
				break;
			case "rCorInfo":
				view.rCorInfo();
				break;
			case "rGoodsInfoCor":
				view.rGoodsInfo(body as List<CorVo>);
				break;
			case "rStopGameCor":
				view.rStopGame();
				break;
			case "corSelectPeng":
				// The body is unboxed, so it must be a boxed int; null or another type throws.
				view.selectedPeng((int)body);
				break;
			// CornucopiaGameWin.judge sends these with the item's local position, and onIceEnd
			// sends un_hit_ice with the bowl's.
			case "hit_boom":
				view.hitBoom((Vector3)body);
				break;
			case "hit_ice":
				view.hitIce((Vector3)body);
				break;
			case "un_hit_ice":
				view.unHitIce((Vector3)body);
				break;
		}
	}
}
