/*
 * Mediator for PeakBidWindow that passes three notification bodies to it: team info, the copper
 * bid list, and a round number. view is null when ViewComponent is not a PeakBidWindow.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Proto;

public class PeakVsBidMediator : Mediator {
	
	public new const string NAME = "PeakVsBidMediator";
	
	public PeakVsBidMediator(object viewComponent) : base(NAME, viewComponent)
	{	

    }

	public PeakBidWindow view
	{
		get{ return ViewComponent as PeakBidWindow; }
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("rPeakTeamInfo");
		list.Add("sPeakBidTurns");
		list.Add("rPeakBidList");
		return list;
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch (name)
		{
			case "rPeakBidList":
				view.setBidList(body as List<int>);
				break;
			case "rPeakTeamInfo":
				view.setData(body as Proto50101510);
				break;
			case "sPeakBidTurns":
                // The body is converted to text and parsed, so it must be integer-like; a null
                // body throws here.
                view.setTurns(int.Parse(body.ToString()));
				break;
		}
	}
}
