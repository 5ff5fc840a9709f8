/*
 * Links the mount-equipment compound window to PureMVC notifications. It registers four
 * notification names, and HandleNotification turns three of them into calls on the window: putIn
 * with a pack index, putOut with an EquipVO, and compoundFinish with the resulting item id. Any
 * other name passes through the switch with no action.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MECompoundMediator : Mediator
{
	public new const string NAME = "MECompoundMediator";

	public MECompoundMediator(object viewComponent) : base(NAME, viewComponent)
	{

	}

	public new MECompoundWindow view {
		get { return ViewComponent as MECompoundWindow; }
	}

	public override IList<string> ListNotificationInterests ()
	{
		List<string> list = new List<string>();
		list.Add("updateMountEquipList");
		list.Add("putInMountEquip");
		list.Add("TransEquipInfo");
		list.Add("rEquipCompound");

		return list;	
	}

	public override void HandleNotification (INotification notification)
	{
		string noteName = notification.Name;
		object body = notification.Body;
		switch (noteName){
			case "putInMountEquip":
				view.putIn((int)body);
				break;
			case "TransEquipInfo":
				// Only mount equipment (as judged by ToolUtil.isMountEquip on its id) is taken
				// back out of a slot. Other EquipVO bodies are ignored.
				if(ToolUtil.isMountEquip((body as EquipVO).id))
					view.putOut(body as EquipVO);
				break;
			case "rEquipCompound":
				view.compoundFinish((int)body);
				break;

		}
	}
}
