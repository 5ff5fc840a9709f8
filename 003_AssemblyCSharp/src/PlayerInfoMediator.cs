/*
 * Turns the proxy's three notifications into PlayerInfoWindow calls: new role data resets the
 * player data, a rebuilt worn list refreshes the info panel, and a single changed slot redraws
 * just that slot.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Refreshes PlayerInfoWindow when the role data or the worn equipment change.
/// </summary>
public class PlayerInfoMediator : Mediator
{
	public new const string NAME = "PlayerInfoMediator";

	public PlayerInfoMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public PlayerInfoWindow view
	{
		get { return ViewComponent as PlayerInfoWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("refreshRoleData");
		list.Add("rUpdateBodyEquipList");
		list.Add("rUpdateBodyEquip");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "refreshRoleData":
				view.setPlayerData();
				break;
			case "rUpdateBodyEquipList":
				view.refreshInfoPanel();
				break;
			case "rUpdateBodyEquip":
				// The body is the slot index PlayerInfoProxy.updateBodyEquip sends, boxed as an
				// int; this cast unboxes it.
				view.updateEquip((int)notification.Body);
				break;
		}
	}
}
