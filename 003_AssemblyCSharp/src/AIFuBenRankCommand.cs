/*
 * Turns two outgoing notifications into server requests through AIFuBenRankProxy, passing the
 * notification body as an int team flag.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class AIFuBenRankCommand  : SimpleCommand
{

	private AIFuBenRankProxy proxy;

	public override void Execute (INotification notification)
	{
		object data = notification.Body;
		string name = notification.Name;

		// The proxy is looked up once per command instance and then reused.
		if (this.proxy == null) {
			this.proxy = this.Facade.RetrieveProxy (AIFuBenRankProxy.NAME) as AIFuBenRankProxy;
		}

		switch (name) {
		case "S_AIFUBEN_RANKDATA":
			this.proxy.sGetRankList((int)data);
			break;
		case "S_AIFUBEN_REWARD":
			this.proxy.sGetReward((int)data);
			break;
		}
	}
}
