/*
 * Connects MagicTowerWindow to the facade by listening only for rGetWindowInfo and handing its
 * TowerVO body to the window's SetData. A body of any other type reaches SetData as null.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
	
 public class MagicTowerMediator:Mediator
	{
		public new const string NAME = "MagicTowerMediator";
		public MagicTowerMediator(object viewComponent):base(NAME, viewComponent)
		{
		}
		
		public MagicTowerWindow getView()
		{
			return ViewComponent as MagicTowerWindow;
		}
		
		public override IList<string> ListNotificationInterests()
		{
			List<string> interests = new List<string>();
			interests.Add("rGetWindowInfo");
			return interests;
		}
		
		public override void HandleNotification(INotification notification)
		{
			string name=notification.Name;
			object obj=notification.Body;
			switch (name) 
			{
			case "rGetWindowInfo":
				getView().SetData(obj as TowerVO);
				break;
			}
		}
	}
