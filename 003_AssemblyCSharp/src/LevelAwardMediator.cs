/*
 * Connects LevelAwardWindow to the proxy's replies: the reward list from "r_GetLvAwardInfo" goes
 * to SetData, and the level from "r_GetLvAward" goes to rGetAward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Proto;

public class LevelAwardMediator : PureMVC.Patterns.Mediator
{
	public new const string NAME = "LevelAwardMediator";

	public LevelAwardMediator(object viewComponent):base(NAME,viewComponent)
	{

	}

	public LevelAwardWindow getView()
	{
		return ViewComponent as LevelAwardWindow;
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string> ();
		list.Add ("r_GetLvAwardInfo");
		list.Add ("r_GetLvAward");
		return list;
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch(name)
		{
		case "r_GetLvAwardInfo":
			getView().SetData((List<ProtoLvlReward>)body);
			break;
		case "r_GetLvAward":
			getView().rGetAward((int)body);
			break;
		}
	}
}
