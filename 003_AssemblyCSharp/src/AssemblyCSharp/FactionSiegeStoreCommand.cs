using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes the siege store request to FactionSiegeStoreProxy; "sGetFactionSiegeStoreInfo"
	/// carries the shop type as an int.
	/// </summary>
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
