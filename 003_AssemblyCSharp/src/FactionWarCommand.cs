// Written from its callers (AppFacade routes the faction war notifications here; ActivityUtil and FactionWarWindow send them): calls FactionWarProxy.
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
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
