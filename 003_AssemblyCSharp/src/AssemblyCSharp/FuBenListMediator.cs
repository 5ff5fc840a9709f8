/*
 * Adapts a FuBenListWindow view component to PureMVC messaging: the mediator subscribes to five
 * notification names, and HandleNotification passes the bodies of three of them to matching view
 * methods.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	public class FuBenListMediator : Mediator
	{
		public const string NAME = "FuBenListMediator";

		public FuBenListMediator (string mediatorName = null, Component viewComponent = null) : base (mediatorName, viewComponent)
		{
		}

		public FuBenListWindow view {
			get {
				// The as cast yields null when no component is set or when it is another type.
				return ViewComponent as FuBenListWindow;
			}
		}

		public override IList<string> ListNotificationInterests ()
		{
			var interests = new List<string> ();
			interests.Add ("selectChoosenId");
			interests.Add ("rSceneChanged");
			interests.Add ("rFubenList");
			interests.Add ("rFubenAddTimes");
			interests.Add ("sClickFuben");
			return interests;
		}

		public override void HandleNotification (INotification notification)
		{
			var notifaName = notification.Name;
			var body = notification.Body;
			switch (notifaName) {
			case "rFubenAddTimes":
				// This is an unboxing cast, so the body must be a boxed int or the cast throws.
				view.onTimeResult ((int)body);
				break;
			case "rFubenList":
				view.setFubenList (body as Proto50400918);
				break;
			case "sClickFuben":
				view.onSelectChange (body);
				break;
			default:
				break;
			}
		}
	}
}
