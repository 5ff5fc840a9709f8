/*
 * Routes treasure notifications to the TreasureWindow view. Panel info goes to setData and record
 * lists go to setRecord. The free-draw left-time notification is matched but has no action.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class TreasureMediator : Mediator
{
    public new const string NAME = "TreasureMediator";

    public TreasureMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public TreasureWindow view
    {
        get { return ViewComponent as TreasureWindow; }
    }

    public override IList<string> ListNotificationInterests()
	{
        List<string> list = new List<string>();
		list.Add("rTreasurePanelInfo");
		list.Add("rTreasureRecord");
		list.Add("aFreeDrawLeftTime");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		string key = notification.Name;
		object data = notification.Body;
		switch (key)
		{
		case "rTreasurePanelInfo":
			// The cast gives null when the body has another type; TreasureProxy sends a
			// Proto51400902 under this name.
			view.setData(data as Proto.Proto51400902);
			break;
		case "rTreasureRecord":
			view.setRecord(data as List<Proto.ProtoDivineRecord>);
			break;
		case "aFreeDrawLeftTime":
			break;	
		}
	}
}
