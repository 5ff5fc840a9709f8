using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes "sEnterWorldBoss" (sent by ActivityUtil for activity 100000001) to WordBossProxy.
/// </summary>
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
