/*
 * Passes facade notifications to an EquipResolveWindow view. "TransEquipInfo" bodies go to
 * PutIntoLeft. "r_ResolveEquip" bodies go to rResolveItem; these are the result lists that
 * EquipResolveProxy broadcasts after a successful server reply.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class EquipResolveMediator : Mediator 
	{
		/// <summary>
		/// Registers under the plain name "Mediator", which any lookup or removal of this mediator
		/// by name has to use.
		/// </summary>
		public EquipResolveMediator(object viewComponent) : base("Mediator", viewComponent){}

		public new EquipResolveWindow view
		{
			get { return (ViewComponent as EquipResolveWindow); }
		}
		
		public override IList<string> ListNotificationInterests()
		{
			IList<string> list = new List<string>();

			list.Add("TransEquipInfo");
			list.Add("r_ResolveEquip");
			
			return list;
		}
		
		public override void HandleNotification(INotification notification)
		{
			string name = notification.Name;
			object body = notification.Body;
			
			switch (name)
			{
			case "TransEquipInfo":
				view.PutIntoLeft(body);
				break;
				
			case "r_ResolveEquip":
				view.rResolveItem(body);
				break;
			}
		}
	}
}
