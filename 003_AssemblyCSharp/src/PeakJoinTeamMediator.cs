/*
 * Links PeakJoinTeamWindow to two notifications. A team list is passed to the window's setData,
 * and a join result makes the window call update. Any other notification is ignored.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using Proto;
public class PeakJoinTeamMediator : Mediator
{
    public new const string NAME = "PeakJoinTeamMediator";

    public PeakJoinTeamMediator(object viewComponent) : base(NAME, viewComponent)
	{

	}

	public new PeakJoinTeamWindow view
	{
		get { return ViewComponent as PeakJoinTeamWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> lst = new List<string>();
        lst.Add("rPeakTeamList");
        lst.Add("rPeakJoinTeam");
		return lst;
	}
	
	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;

        switch (name)
		{
            case "rPeakTeamList":
                // The body must be a List<ProtoTravelTeam>; any other type reaches setData as
                // null.
                view.setData(body as List<ProtoTravelTeam>);
                break;
            case "rPeakJoinTeam":
                view.update();
                break;
		    default:
			    break;
		}
	}
}
