/*
 * Links the upgrade window to PureMVC notifications by subscribing to upgrade results, equipment
 * transfer, pack changes and money changes, then calling the matching view method for each. The
 * view property casts with as, so it is null if the component given to the constructor is not an
 * UpgradeEquipWindow.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace AssemblyCSharp
{
	public class UpgradeEquipMediator : Mediator
	{
		public const string NAME = "UpgradeEquipMediator";
		
		public UpgradeEquipMediator( object viewComponent ) : base( NAME, viewComponent )
		{
		}
		
        new public UpgradeEquipWindow view {
            get { return this.ViewComponent as UpgradeEquipWindow; }
        }
		
		public override IList<string> ListNotificationInterests() {
            IList<string> list = new List<string>();
			
			list.Add("rGetUpgradeEquipInfo");
			list.Add("rUpgradeEquip");
			list.Add("TransEquipInfo");
			list.Add("UpdatePackList");
			list.Add("UpdatePackItem");
			list.Add("UpdateMoney");
			
            return list;
        }
		
		public override void HandleNotification(INotification notification)
		{
            String noticeName = notification.Name;
            Object data = notification.Body;
			
            switch (noticeName)
			{
			// This notification is subscribed to but handled without touching the view.
			case "rGetUpgradeEquipInfo":
				break;
			case "rUpgradeEquip":
				// The body must be a boxed int, because it is unboxed directly; the proxy sends
				// the target item id here.
				view.rUpgradeEquip((int)data);
				break;
			case "TransEquipInfo":
				view.setEquipData(data);
				break;
			case "UpdatePackList":
			// Both pack notifications refresh only the material display.
			case "UpdatePackItem":
				view.updateMaterial();
				break;
			case "UpdateMoney":
				view.setMoney();
				break;
			}
		}
	}
}
