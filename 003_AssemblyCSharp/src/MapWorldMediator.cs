/*
 * Forwards three notifications to the MapWorldWindow it wraps: teammate moves and disappearances
 * update the window, and closeMiniMap destroys it.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;

/// <summary>
/// Mediator of MapWorldWindow: the teammate pushes of TeamProxy ("sMiniMapTeamerMove",
/// "sMiniMapTeamerDisapper") and "closeMiniMap" (after a transfer from the map).
/// </summary>
public class MapWorldMediator : Mediator
{
	public new const string NAME = "MapWorldMediator";

	public MapWorldMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public MapWorldWindow getView()
	{
		return ViewComponent as MapWorldWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string>() { "sMiniMapTeamerMove", "sMiniMapTeamerDisapper", "closeMiniMap" };
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "sMiniMapTeamerMove":
				getView().teamerMove(notification.Body as UsData);
				break;
			case "sMiniMapTeamerDisapper":
				// Convert.ToInt64 takes the body whether it is boxed as int, long or a numeric
				// string, so senders need not agree on the id's type.
				getView().removeTeamer(System.Convert.ToInt64(notification.Body));
				break;
			case "closeMiniMap":
				// The window is closed through its own destroy.
				getView().destroy();
				break;
		}
	}
}
