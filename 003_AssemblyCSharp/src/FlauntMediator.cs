/*
 * Connects a `FlauntWindow` to the PureMVC notification system. When an `rGetFlauntInfo`
 * notification arrives, its body is cast to `FlauntVO` and passed to the window's `setData`.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
//***************系统替身窗口********************
public class FlauntMediator : Mediator {
		public const string NAME = "FlauntMediator";
		
		
		
		public FlauntMediator(object viewComponent)
				:base(NAME, viewComponent)
		{		
		}
		
		public FlauntWindow view
		{
				get { return ViewComponent as FlauntWindow; }
		}
		
		public override IList<string> ListNotificationInterests()
		{
				IList<string> lstInterests = new List<string>();
				//***************替身窗口********************
				lstInterests.Add("rGetFlauntInfo");
				
				return lstInterests;
		}
		
		public override void HandleNotification(INotification notification) 
		{
				string nName=notification.Name;
				object nBody=notification.Body;

				switch (nName) 
				{
						//***************替身窗口********************
						case "rGetFlauntInfo":
							// A body that is not a `FlauntVO` reaches the window as null through
							// the `as` cast.
							view.setData(nBody as FlauntVO);
							break;
				}
		}
}
