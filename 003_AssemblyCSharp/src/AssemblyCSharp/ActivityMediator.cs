/*
 * Connects ActivityWindow to activity notifications and passes each notification body to the
 * matching window method.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace AssemblyCSharp
{
	public class ActivityMediator:Mediator
	{
		public new const string NAME = "ActivityMediator";
		public ActivityMediator(object viewComponent) : base (NAME, viewComponent)
		{
		}
		
		/// <summary>
		/// Null when the view component is not an ActivityWindow.
		/// </summary>
		public ActivityWindow view {  
			get { return ViewComponent as ActivityWindow; }  
		}
		/// <summary>
		/// Only these five names are delivered to HandleNotification.
		/// </summary>
		public override IList<string> ListNotificationInterests ()
		{
			List<string> IntersetList = new List<string> ();
			IntersetList.Add ("rGetActivityListInfo");
			IntersetList.Add ("rGetActivityInfo");
			IntersetList.Add("updateActivityList");
			IntersetList.Add ("clickActivityList");
			IntersetList.Add ("r_GetTowardsWelikinQulify");
			return IntersetList;
		}
		/// <summary>
		/// rGetActivityInfo and updateActivityList share refreshListData. clickActivityList needs
		/// an int body, and r_GetTowardsWelikinQulify ignores the body.
		/// </summary>
		public override void HandleNotification (INotification notification)
		{
			string name = notification.Name; 
			object data = notification.Body;
			switch (name) {
				case "rGetActivityListInfo":
					view.setListData (data);
					break;
				case "rGetActivityInfo":
				case "updateActivityList":
					view.refreshListData (data);
					break;
				case "clickActivityList":
					view.setActDetail((int)data);
					break;
				case "r_GetTowardsWelikinQulify":
					view.setJoinBtn();
					break;
				default:
					break;
			}
		}
	}
}
