/*
 * Connects PureMVC notifications to the gift-giving window. The mediator registers under a fixed
 * name and subscribes to three notification names. A money update makes the window recompute its
 * price total, and both friend notifications pass their body to the window as the recipient.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace AssemblyCSharp
{
	public class MallGivePresentMediator : Mediator
	{
		public new const string NAME = "MallGivePresentMediator";
		
		public MallGivePresentMediator (object viewComponent):base(NAME,viewComponent)
		{
		
		}

		public MallGivePresentWindow view {
			get { return ViewComponent as MallGivePresentWindow;}
		}

		
		public override IList<string> ListNotificationInterests ()
		{
			List<string> list = new List<string> ();
			
			list.Add ("UpdateMoney");//金钱更新
			list.Add ("sClickFriendItem");
			list.Add ("rFindFriendInfo");
			
			return list;
		}
		public override void HandleNotification (INotification notification)
		{
			string type = notification.Name;
			object obj = notification.Body;
			switch (type) {
				
				case "UpdateMoney":
				{
					view.setTotalPrice ();
					break;
				}
				case "sClickFriendItem":
				{
					view.setTargetName (obj);
					break;
				}
				// Both friend notifications hand their body unchanged to the same setter, so
				// whichever arrives last decides the recipient shown.
				case "rFindFriendInfo":
				{
					view.setTargetName (obj);
					break;
				}
				default:
				{
					break;
				}
			}
		}

	}
}
