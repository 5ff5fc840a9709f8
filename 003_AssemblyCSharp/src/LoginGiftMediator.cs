/*
 * Connects LoginGiftWindow to the facade. It listens only for rGetLoginGift and passes its body,
 * the claimed day as an int, to the window's TookGift. The window registers this mediator on start
 * and removes it by NAME on destroy.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
	
 public class LoginGiftMediator:Mediator
	{
		public new const string NAME = "LoginGiftMediator";
		public LoginGiftMediator(object viewComponent):base(NAME, viewComponent)
		{
		}
		
		public LoginGiftWindow getView()
		{
			return ViewComponent as LoginGiftWindow;
		}
		
		public override IList<string> ListNotificationInterests()
		{
			List<string> interests = new List<string>();
			interests.Add("rGetLoginGift");
			return interests;
		}
		
		public override void HandleNotification(INotification notification)
		{
			string name=notification.Name;
			object obj=notification.Body;
			switch (name) 
			{
			case "rGetLoginGift":
				getView().TookGift((int)obj);
				break;
			}
		}
	}
