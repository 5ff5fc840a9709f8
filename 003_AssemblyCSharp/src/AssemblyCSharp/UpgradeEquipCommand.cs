/*
 * Routes the upgrade, exchange-upgrade and refine request notifications to the matching send
 * method on the proxy, passing the body through unchanged. Any other notification name matches no
 * case and does nothing.
 */
using System;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	public class UpgradeEquipCommand : SimpleCommand
	{
		private UpgradeEquipProxy proxy;
		
		public UpgradeEquipCommand() : base()
		{
			// The proxy is fetched in the constructor, so it must already be registered with the
			// facade when this command is created.
			proxy = (UpgradeEquipProxy)Facade.RetrieveProxy(UpgradeEquipProxy.NAME);
		}		
		
		public override void Execute(INotification notification)
		{
			object data = notification.Body;
            String noticeName = notification.Name;
			switch (noticeName)
			{
				case "sGetUpgradeEquipInfo":
					proxy.sGetUpgradeEquipInfo(data);
					break;
				case "sUpgradeEquip":
					proxy.sUpgradeEquip(data);
					break;
				case "sExUpgradeEquip":
					proxy.sExUpgradeEquip(data);
					break;
				case "S_REFINE_EQUIP":
					proxy.sRefineEquip(data);
					break;
			}
		}
	}
}
