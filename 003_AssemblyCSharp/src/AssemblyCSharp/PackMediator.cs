/*
 * Relays pack-related PureMVC notifications to a PackWindow. The facade delivers only the names
 * returned by ListNotificationInterests, and HandleNotification maps each one to a single view
 * method, passing or casting the notification body where the method takes one.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using PureMVC.Interfaces;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class PackMediator : PureMVC.Patterns.Mediator
	{
		public new const String NAME = "PackMediator";
		public PackMediator(Object viewComponent):base(NAME, viewComponent)
		{
		}

		/// <summary>
		/// Casts the stored view component with as, so it yields null when the component is not a
		/// PackWindow, and every handler call would then fail.
		/// </summary>
		public new PackWindow view
		{
			get { return (ViewComponent as PackWindow); }
		}
		
		/// <summary>
		/// A name handled below but missing from this list is never delivered. A new list is built
		/// on each call.
		/// </summary>
		public override IList<string> ListNotificationInterests(){
			List<String> list = new List<string>();
			list.Add("rGetPackInfo");
			list.Add("rGetPackCellOpenInfo");
			list.Add("rOpenPackCell");
			list.Add("rPackSort");
			list.Add("PackCountChange");
			list.Add("RefreshPackItem");
			list.Add("getFashionDress");
			list.Add("UpdateMoney");
			list.Add("rUpdateBodyEquip");
			list.Add("refreshRoleData");
			list.Add("packListItemInitFinish");
			list.Add("afterComtrolSuit");
			list.Add("R_REFINE_EQUIP");
            return list;
        }
        
		public override void HandleNotification(PureMVC.Interfaces.INotification notification)
		{
			string name = notification.Name;
			System.Object body = notification.Body;

			switch(name)
			{
		           case "rGetPackInfo":
		                view.rGetPackInfo();
		                break;
		            case "rGetPackCellOpenInfo":
		                view.rGetPackCellOpenInfo(body);
		                break;
		            case "rOpenPackCell":
		                view.rOpenPackCell();
		                break;
		            case "rPackSort":
		                view.rPackSort();
		                break;
		            // PackListUtil.packCounts sends this whenever the capacity actually changes.
		            case "PackCountChange":
		                view.changePackCounts();
		                break;
		            case "RefreshPackItem":
		                // The as cast passes null when the body is not an UpdateVO.
		                view.updateItems(body as UpdateVO);
		                break;
		            case "UpdateMoney":
		                view.updateMoney();
		                break;
		            case "rUpdateBodyEquip":
		                // These cases unbox the body directly, so the sender must post a boxed int
		                // or the cast throws.
		                view.upgradeEffect((int)body);
		                break;
		            case "getFashionDress":
		                view.setFashionModel((int)body);
		                break;
		            case "refreshRoleData":
		                view.updateForce();
		                break;
		            case "packListItemInitFinish":
						view.listItemInitOver();
						break;
		            case "afterComtrolSuit":
						view.AfterSuitControl();
						break;
					case "R_REFINE_EQUIP":
						view.rRefineEquip((int)body);
						break;
				default:
					break;
			}
		}
	}
}
