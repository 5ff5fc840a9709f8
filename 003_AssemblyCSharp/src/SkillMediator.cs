/*
 * Routes five notifications to the SkillWindow given as view component: skill list and scheme
 * refreshes, equip state, selection and upgrade replies.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
using System.Collections.Generic;

public class SkillMediator : Mediator {

	public const string NAME = "SkillMediator";
	
	public SkillMediator(object viewComponent) : base(NAME, viewComponent) {}
	
	public SkillWindow getView() {
		return this.ViewComponent as SkillWindow;
	}
	
	public override IList<string> ListNotificationInterests() {
		var notificationList = new List<string>();
		notificationList.Add("rSkillList");
		notificationList.Add("updateSkillScheme");
		notificationList.Add("updateSkillEquipState");
		notificationList.Add("sSelectSkill");
		notificationList.Add("rSkillUpgrade");
		return notificationList;
	}
	
	public override void HandleNotification(INotification notification) {
		string Name = notification.Name;
		object Body = notification.Body;
		switch (Name)
		{
		case "rSkillList":
			getView().SetSkillData();
			break;
		case "updateSkillScheme":
			getView().UpdateSkillScheme(Body as List<int>);
			break;
		case "updateSkillEquipState":
			// These cases unbox Body as int, so senders must pass an int; "sSelectSkill" comes
			// from SkillListCell with the pressed skill ID.
			getView().UpdateSkillEquipState((int)Body);
			break;
		case "sSelectSkill":
			getView().SetSelectedSkill((int)Body, false);
			break;
		case "rSkillUpgrade":
			getView().rSkillUpgrade((int)Body);
			break;
		}
	}
}
