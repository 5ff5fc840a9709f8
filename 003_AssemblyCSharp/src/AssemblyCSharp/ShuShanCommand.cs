/*
 * Routes three request notifications to ShuShanProxy, which sends the matching server message. For
 * "sEnterShushan" the body must be a boxed int floor; other names are ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	public class ShuShanCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			object body = notification.Body;
			string name = notification.Name;
			ShuShanProxy proxy = Facade.RetrieveProxy(ShuShanProxy.NAME) as ShuShanProxy;

			switch(name)
			{
			case "sEnterShushan":
				proxy.sEnterShushan((int)body);
				break;
			case "sGetShushanBossInfo":
				proxy.sGetBossInfo();
				break;
			case "sGetVendettaRecordInfo":
				proxy.sGetVendettaRecordInfo();
				break;
			}
		}
	}
}
