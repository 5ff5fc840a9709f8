/*
 * Connects AchievementWindow to achievement notifications. Info results go to setTypeData and
 * type-list clicks go to setListData. Award and new-achievement notifications are subscribed to
 * but do nothing here.
 */
namespace AssemblyCSharp
{
		using System.Collections;
		using System.Collections.Generic;
		using PureMVC.Patterns;
		using PureMVC.Interfaces;
	
		public class AchievementMediator : Mediator
		{
				public new const string NAME = "AchievementMediator";
		
				public AchievementMediator (object viewComponent) : base(NAME, viewComponent)
				{
		
				}
		
				public AchievementWindow view {
						get {
								return ViewComponent as AchievementWindow;
						}
				}

				public override IList<string> ListNotificationInterests ()
				{		
						List<string> msg = new List<string> ();
						msg.Add ("rGetAchievementInfo");
						msg.Add ("clickAchievement_Type_List");
						msg.Add ("rGetAchievementAward");
						msg.Add ("newAchievementNoti");
						return msg;
				}
		
				public override void HandleNotification (INotification notification)
				{
						string name = notification.Name;
						object body = notification.Body;
						switch (name) {
						case "rGetAchievementInfo":
								view.setTypeData (body);
								break;
						case "clickAchievement_Type_List":
								// The body must be a boxed int, or the cast throws.
								view.setListData ((int)body, true);
								break;
						case "rGetAchievementAward":
								break;
						case "newAchievementNoti":
								break;
						}
				}
		}
}
