/*
 * Fetches FactionWarProxy and calls the send method that matches the notification's name.
 * Notification bodies are not read, and names with no matching case do nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the faction war requests to FactionWarProxy.
/// </summary>
public class FactionWarCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		FactionWarProxy proxy = Facade.RetrieveProxy(FactionWarProxy.NAME) as FactionWarProxy;
		switch (notification.Name)
		{
			case "sJoinFactionWar":
				proxy.sJoinFactionWar();
				break;
			case "sExitFactionWar":
				proxy.sExitFactionWar();
				break;
			case "sGetFactionWarRank":
				proxy.sGetFactionWarRank();
				break;
			case "sGetInstanceRankingData":
				proxy.sGetInstanceRankingData();
				break;
			case "sRequestInfoFirstTime":
				proxy.sRequestInfoFirstTime();
				break;
		}
	}
}
