/*
 * Routes TowardsWelkin request notifications to the matching TowardsWelkinProxy send method,
 * passing the notification body on to the methods that take one. Any other notification name is
 * ignored. The proxy is looked up once when the command is constructed, so it must already be
 * registered at that point.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TowardsWelkinCommand:SimpleCommand
{
	TowardsWelkinProxy proxy;

	public TowardsWelkinCommand()
	{
		proxy = Facade.RetrieveProxy(TowardsWelkinProxy.NAME) as TowardsWelkinProxy;
	}

	public override void Execute (INotification notification)
	{
		object b = notification.Body;
		string type = notification.Name;
		switch(type)
		{
			case "s_EnterTowardsWelkin":
				proxy.sEnterTowardsWelkin();
				break;

			case "s_GetVotePanelInfo":
				proxy.sGetVoteInfo(b);
				break;

			case "s_Vote":
				proxy.sVote(b);
				break;

			case "s_GetWelkinRankInfo":
				proxy.sGetRankingInfo();
				break;
			case "s_AskWatch":
				proxy.SAskWatch(b);
				break;
		}
	}
}
