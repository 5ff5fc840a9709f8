// Written from its callers (AppFacade routes "sGetFactionSiegeStoreInfo" here; FactionSiegeStoreWindow sends the shop type): calls FactionSiegeStoreProxy.
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	public class FactionSiegeStoreCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			FactionSiegeStoreProxy proxy = Facade.RetrieveProxy(FactionSiegeStoreProxy.NAME) as FactionSiegeStoreProxy;
			switch (notification.Name)
			{
				case "sGetFactionSiegeStoreInfo":
					proxy.sGetFactionSiegeStoreInfo((int)notification.Body);
					break;
			}
		}
	}
}
