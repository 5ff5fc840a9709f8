/*
 * Forwards four notifications to the IntensifyWindow held as its view component: the proxy's two
 * replies, the equipment handed over for enhancing, and bag changes, which only make the window
 * refresh its materials.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Hands IntensifyProxy's replies and the chosen equipment to IntensifyWindow.
/// </summary>
public class IntensifyMediator : Mediator
{
	public new const string NAME = "IntensifyMediator";

	public IntensifyMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public IntensifyWindow view
	{
		// Null when the view component is some other type.
		get { return ViewComponent as IntensifyWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("rGetIntensifyEquipInfo");
		list.Add("rIntensifyEquip");
		list.Add("TransEquipInfo");
		list.Add("UpdatePackItem");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		object body = notification.Body;
		switch (notification.Name)
		{
			case "rGetIntensifyEquipInfo":
				view.rGetIntensifyEquipInfo(body);
				break;
			case "rIntensifyEquip":
				view.rIntensifyEquip(body);
				break;
			case "TransEquipInfo":
				view.setEquipData(body);
				break;
			case "UpdatePackItem":
				// The bag update's body is dropped; only the refresh is triggered.
				view.updateMaterial();
				break;
		}
	}
}
