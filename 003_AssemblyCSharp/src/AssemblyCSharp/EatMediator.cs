/*
 * Relays four PureMVC notifications to an EatWindow view: a check-all toggle, eating the selected
 * skill, resetting the eat item and refreshing the current skill. The window is passed in at
 * construction and fetched again for each notification.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
using System.Collections.Generic ;

namespace AssemblyCSharp
{
	public class EatMediator : Mediator
	{
		public const string NAME = "EatMediator";
		
		public EatMediator(System.Object viewComponent):base(NAME, viewComponent)
		{
		}
		
		public  EatWindow getView()
		{ 
			// The as cast yields null when the view component is not an EatWindow, and each
			// handler then throws.
			return (base.ViewComponent as EatWindow);
		}
		
		
		/// <summary>
		/// 需要监听的通知
		/// </summary>
		/// <returns>The notification interests.</returns>
		public override System.Collections.Generic.IList<string> ListNotificationInterests ()
		{
			List<string> notifications = new List<string> ();
			notifications.Add ("eatCheckAll");//吃特修勾选/取消
			notifications.Add ("eatSelectedSkill");//吃特修
			notifications.Add ("resetEatItem");
			notifications.Add ("updateCurSkill");
			return notifications;
		}
		
		public override void HandleNotification (INotification notification)
		{
			string notificationName = notification.Name;
			object body = notification.Body;
			switch (notificationName)
			{
			case "eatCheckAll":
				// The body must be a bool; the unboxing cast throws otherwise.
				getView().setCheckStatus((bool)body);
				break;
			case "eatSelectedSkill":
				getView().eatSkill();
				break;
			case "resetEatItem":
				getView().resetEatItem();
				break;
			case "updateCurSkill":
				getView().updateCurSkill();
				break;
				
			}
		}
	}
}
