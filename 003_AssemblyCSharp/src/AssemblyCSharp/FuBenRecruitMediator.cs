/*
 * Passes two notifications to the recruit window that owns it: "teamRequestUpdate" makes the
 * window rebuild its list from the player's stored request list, and "rFubenTeamFriend" hands the
 * nearby-player list in the body to the window. The window creates and registers this mediator, so
 * view is that window.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	public class FuBenRecruitMediator:Mediator
	{
		public new const string NAME = "FuBenRecruitMediator";
		public FuBenRecruitMediator(string mediatorName = null,Component viewComponent = null):base(mediatorName,viewComponent)
		{

		}
		
		public FuBenRecruitWindow view{
			get{
				return ViewComponent as FuBenRecruitWindow;
			}
		}
		
		public override IList<string> ListNotificationInterests()
		{
			List<string> list = new List<string>();
			list.Add("rFubenTeamFriend");
			list.Add("teamRequestUpdate");
			return list;
		}
		public override void HandleNotification (INotification notification)
		{
			string name = notification.Name;
			object body = notification.Body;
			switch(name)
			{
			case "teamRequestUpdate":
				view.updateRecruit();
				break;
			case "rFubenTeamFriend":
				view.updateFriend(body as List<ProtoTeamer>);
				break;
			
			}
		}
	}
}
