using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the faction siege requests to FactionSiegeActionProxy.
/// </summary>
public class FactionSiegeActionCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		FactionSiegeActionProxy proxy = Facade.RetrieveProxy(FactionSiegeActionProxy.NAME) as FactionSiegeActionProxy;
		switch (notification.Name)
		{
			case "sEnterFactionSiege":
				proxy.sEnterFactionSiege();
				break;
			case "sGetFactionSiegeActiveInfo":
				proxy.sGetFactionSiegeActiveInfo();
				break;
			case "sGetFactionSiegeApply":
				proxy.sGetFactionSiegeApply();
				break;
			case "sProclaimSiege":
				proxy.sProclaimSiege();
				break;
			case "rRespectStatu":
				// The player bowed to the winner's statue (StatueRespectPopup's "yes").
				proxy.sRespectStatue();
				break;
		}
	}
}
