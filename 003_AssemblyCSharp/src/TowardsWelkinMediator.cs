/*
 * Connects TowardsWelkinWindow to PureMVC. It listens only for "r_GetVotePanelInfo" and then calls
 * the window's SetData, which takes no argument, so the notification body is not passed on.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class TowardsWelkinMediator : Mediator
{
	public new const  string NAME = "TowardsWelkinMediator";
	public TowardsWelkinMediator(object viewCompontent):base(NAME,viewCompontent)
	{
	}
	/// <summary>
	/// Returns null when the view component is not a TowardsWelkinWindow.
	/// </summary>
	public TowardsWelkinWindow getView()
	{
		return this.ViewComponent as TowardsWelkinWindow;
	}
	
	//List<string>取得
	//需要检查自己要关注哪些Notification
	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("r_GetVotePanelInfo");
		return list;
	}
	
	// 通过AppFacade对象传送过来的notification
	//Notification.Name
	//Notification.Body
	//根据该参数判断对不同的View 实行操作
	public override void HandleNotification(INotification notification)
    {
		string type = notification.Name;
		var s = notification.Body;
		switch(type){
			case "r_GetVotePanelInfo":
			getView().SetData();
			break;
		}
	}
}
