/*
 * Forwards equipment-wash server replies and a lock-change notice to the EquipWashWindow view.
 * EquipWashProxy publishes three of these notifications with Hashtable bodies. The mediator
 * registers only these four names and passes each body unchanged to the matching window method.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AssemblyCSharp
{

	public class EquipWashMediator : Mediator { 
		public new const string NAME = "EquipWashMediator";

		public EquipWashMediator (object viewComponent) : base(NAME, viewComponent) { }

		/// <summary>
		/// The cast gives null when the view component is not an EquipWashWindow.
		/// </summary>
		public EquipWashWindow view
		{
			get{
				return  (ViewComponent as EquipWashWindow);
			}
		}

		/** 返回感兴趣的通知列表 
	 * */
		public override IList<string> ListNotificationInterests(){
			List<string> list = new List<string> ();
			list.Add ("rEquipWashInfo");
			list.Add ("rEquipWash");
			list.Add ("rEquipWashSave");
			list.Add ("washlockNoti");
			return list;
		}
		
		/** 处理消息 
	 * */
		public override void HandleNotification(INotification notification){
			string name = notification.Name;
			object data = notification.Body;
			switch (name) {
			case "rEquipWashInfo":
				view.setEquipData(data);
				break;
			case "rEquipWash":
				view.rWashEquip(data);
				break;
			case "rEquipWashSave":
				view.rWashSave(data);
				break;
			// The body is ignored; this only triggers a lock refresh.
			case "washlockNoti":
				view.refreshLock();
				break;
			}
		}

	}
}
