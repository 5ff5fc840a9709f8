/*
 * A PureMVC mediator that subscribes to four notifications and forwards each one to a method on
 * its ZhanyaoAwardWindow view.
 */
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZhanyaoAwarMediator : PureMVC.Patterns.Mediator {
		
		public new const string NAME = "ZhanyaoAwarMediator";

		public ZhanyaoAwarMediator(string mediatorName = null, Component viewComponent = null) : base(mediatorName, viewComponent) {
		}

		public ZhanyaoAwardWindow view
		{
			// Returns null if the view component is not a ZhanyaoAwardWindow.
			get { return ViewComponent as ZhanyaoAwardWindow; }
		}



		public override IList<string> ListNotificationInterests() {
			List<string> notificationList = new List<string>();
			notificationList.Add("rZhayaoAwardInfo");
			notificationList.Add("rGetZhanyaoAward");
			notificationList.Add("rFubenChapter");
			notificationList.Add ("sSelectZhanYaoAward");
			return notificationList;
		}

		/// <summary>
		/// The two integer cases use Convert.ToInt32, which gives 0 for a null body and throws for
		/// a body it cannot convert. Notifications with any other name are ignored.
		/// </summary>
		public override void HandleNotification (INotification notification)
		{
			string notificationName = notification.Name;
			object body = notification.Body;
			switch (notificationName)
			{
			case "rZhayaoAwardInfo":
				view.awardInfo(body as Proto.Proto50400933);
				break;
			case "rGetZhanyaoAward":
				view.awardResult();
				break;
			case "rFubenChapter":
				view.showChapter(Convert.ToInt32(body));
				break;
			case "sSelectZhanYaoAward":
				view.setSelected(Convert.ToInt32(body));
				break;
			}
		}
	
}
