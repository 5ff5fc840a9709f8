/*
 * Mediator that routes two notifications to a FactionListWindow view: an rFactionList body, cast
 * to Hashtable, goes to its setData, and rJoinInFaction calls its unapply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
using Proto;
using ProtoBuf;
using UnityEngine;

namespace AssemblyCSharp
{
	public class FactionListMediaor : Mediator
	{
		public new const string NAME = "FactionListMediaor";
		public FactionListMediaor(System.Object viewComponent):base(NAME ,viewComponent)
		{
		}
		
		public FactionListWindow getView()
		{
			// Returns null when the view component isn't a FactionListWindow, so
			// HandleNotification would then throw on the call.
			return ViewComponent as FactionListWindow;
		}
		
		public override IList<string> ListNotificationInterests()
		{
			IList<string> list = new List<string>();
			list.Add("rFactionList");
			list.Add("rJoinInFaction");
			return list;
		}
		
		public override void HandleNotification(INotification notification)
		{
			switch (notification.Name)
            {
                case "rFactionList":
                    getView().setData((Hashtable)notification.Body);
                    break;
                case "rJoinInFaction":
                    getView().unapply();
                    break;
            }
		}
	};
}
