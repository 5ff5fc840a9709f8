/*
 * Relays the server's last-auction-price reply to the sale window. It subscribes only to
 * "rGetLastAuctionPrice" and passes that notification's body unchanged to
 * OnSaleWindow.setLastPrice, which then fills the window.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class OnSaleWindowMediator:Mediator
	{
		public const string NAME = "OnSaleWindowMediator";

		public OnSaleWindowMediator(System.Object viewComponent):base(NAME,viewComponent)
		{
		}

		public OnSaleWindow  view{get{return ViewComponent as OnSaleWindow;}}

		public override IList<string> ListNotificationInterests()
		{
			List<string> lis=new List<string>();
			lis.Add("rGetLastAuctionPrice");
			return lis;
		}

		public override void HandleNotification(INotification notification)
		{
			string name=notification.Name;
			System.Object body=notification.Body;
			switch(name)
			{
			case "rGetLastAuctionPrice":
				{
					// The body is expected to be the Hashtable that setLastPrice reads its three
					// price values from.
					view.setLastPrice(body);
					break;
				}
			}
		}
	}
}
