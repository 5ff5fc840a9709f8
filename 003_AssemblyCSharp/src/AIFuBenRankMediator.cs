/*
 * Refreshes AIFuBenRankWindow when the proxy announces new rank data or a collected reward.
 */
using System.Collections;
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;

/**AIFuBenRankMediator*/
public class AIFuBenRankMediator : Mediator
{

	public const string NAME = "AIFuBenRankMediator";


	public AIFuBenRankMediator(object viewComponent):base(NAME,viewComponent)
	{

	}

	public AIFuBenRankWindow view{
		get{ return ViewComponent as AIFuBenRankWindow;}
	}

	public override IList<string> ListNotificationInterests(){
		List<string> list = new List<string>();
		list.Add("R_AIFUBEN_RANKDATA");
		list.Add("R_AIFUBEN_REWARD");
		return list;
	}

	public override void HandleNotification (INotification notification)
	{
		string name = notification.Name;
		object data = notification.Body;
		switch (name) {
		case "R_AIFUBEN_RANKDATA":
			// The notification body is not used; the window reads its data on its own.
			view.setListData();
			break;
			case "R_AIFUBEN_REWARD":
			view.setRewardTxt();
			break;
		}
	}

}
