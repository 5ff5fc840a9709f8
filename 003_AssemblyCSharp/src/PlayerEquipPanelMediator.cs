/*
 * Passes each equipment list a window posts to the PlayerEquipPanel it wraps: a
 * "GET_EQUIP_ON_BODY" list goes to the worn tab (0) and a "GET_EQUIP_ON_PACK" list to the bag tab
 * (1).
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Mediator of PlayerEquipPanel: hands the lists the equipment windows send to the panel.
/// </summary>
public class PlayerEquipPanelMediator : Mediator
{
	public const string NAME = "PlayerEquipPanelMediator";

	public PlayerEquipPanelMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public PlayerEquipPanel view
	{
		get { return ViewComponent as PlayerEquipPanel; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("GET_EQUIP_ON_BODY");
		list.Add("GET_EQUIP_ON_PACK");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		// A body that is not a List<object> arrives as null, and showList then leaves the rows
		// unchanged.
		view.showList(notification.Name == "GET_EQUIP_ON_BODY" ? 0 : 1, notification.Body as List<object>);
	}
}
