/*
 * Looks up OnlineAwardProxy by name on each call and passes each of the two request notifications
 * to its send method; other names do nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the online-time award notifications to OnlineAwardProxy.
/// </summary>
public class OnlineAwardCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		OnlineAwardProxy proxy = Facade.RetrieveProxy(OnlineAwardProxy.NAME) as OnlineAwardProxy;
		switch (notification.Name)
		{
			case "sGetOnlineAwardInfo":
				proxy.sGetOnlineAwardInfo();
				break;
			case "sGetOnlineAward":
				proxy.sGetOnlineAward();
				break;
		}
	}
}
