/*
 * Binds InlayWindow to five notifications and forwards each body to the matching window method.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class InlayMediator: Mediator
{
	public new const string NAME = "InlayMediator";
	public InlayMediator(object viewComponent): base(NAME,viewComponent)
	{
	}
	public new InlayWindow view
	{
		get{return ViewComponent as InlayWindow;}
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
		list.Add("rInlayEquip");
		list.Add("OnDragImageEnd");
		list.Add("TransEquipInfo");
		list.Add("InlayWating");
		list.Add("UpdatePackItem");
		return list;
	}

	/// <summary>
	/// Bodies are cast directly, so a body that is not a DragImage, EquipVO or bool where expected
	/// throws; rInlayEquip carries the equipment id, or 0 on a failed response.
	/// </summary>
	public override void HandleNotification(INotification notification)
	{
		string type = notification.Name;
		System.Object body = notification.Body;
		switch(type)
		{
		case "rInlayEquip":
			view.rInlayEquip(body);
			break;
		case "OnDragImageEnd":
			view.DragImageEnd((DragImage)body);
			break;
		case "TransEquipInfo":
			view.SetEquipData((EquipVO)body);
			break;
		case "InlayWating":
			view.UpdateImageType((bool)body);
			break;
		case "UpdatePackItem":
			view.SetListData();
			break;
		}
	}
}
