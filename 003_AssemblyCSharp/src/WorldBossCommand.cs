// Written from its callers (AppFacade routes "sEnterWorldBoss" here; ActivityUtil sends it for activity 100000001): calls WordBossProxy.
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
public class WorldBossCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		WordBossProxy proxy = Facade.RetrieveProxy(WordBossProxy.NAME) as WordBossProxy;
		switch (notification.Name)
		{
			case "sEnterWorldBoss":
				proxy.sEnterWorldBoss();
				break;
		}
	}
}
