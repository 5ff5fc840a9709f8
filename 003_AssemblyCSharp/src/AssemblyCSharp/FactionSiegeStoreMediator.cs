/*
 * Connects the faction siege store window to PureMVC notifications. It subscribes to three
 * notification names and passes each body to the matching window method, so the shop list, the
 * money labels and single refreshed items reach the window.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace AssemblyCSharp
{
	public class FactionSiegeStoreMediator : Mediator 
	{
		public new const string NAME = "FactionSiegeStoreMediator";
		
		public FactionSiegeStoreMediator(object viewComponent):base(NAME,viewComponent)
		{
			
		}
		/// <summary>
		/// Returns null when the view component is not a FactionSiegeStoreWindow.
		/// </summary>
		public FactionSiegeStoreWindow getView(){
			return ViewComponent as FactionSiegeStoreWindow;
		}
		
		public override IList<string> ListNotificationInterests ()
		{
			List<string> attentionEvents = new List<string>();
			
			attentionEvents.Add("rGetFactionSiegeStoreInfo");
			attentionEvents.Add("UpdateMoney");
			attentionEvents.Add("rItemData");
			return attentionEvents;
		}
		
		public override void HandleNotification (INotification notification)
		{
			string name = notification.Name;
			object body = notification.Body;
			switch (name)
			{
			case "rGetFactionSiegeStoreInfo":
				getView().setListData(body);
				return;
				
			case "UpdateMoney":
				getView().setMoney();
				return;
				
			case "rItemData":
				getView().setSingleData(body);
				return;
			}	
			// Only names outside the three cases reach the base handler.
			base.HandleNotification (notification);
		}
	}
}
