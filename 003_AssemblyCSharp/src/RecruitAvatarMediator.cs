/*
 * PureMVC mediator for the recruit window. It subscribes to three notifications and passes each to
 * a `RecruitAvatarWindow` method: the role list is loaded, a confirm click is handled, or the
 * first entry is chosen.
 */
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
using UnityEngine;

public class RecruitAvatarMediator : Mediator
{
	public const string NAME="RecruitAvatarMediator";
	
	public RecruitAvatarMediator(string mediatorName= null,Component viewComponent =null) : base(mediatorName,viewComponent)
	{
	
	}
	
	public new RecruitAvatarWindow view
	{
		get{return ViewComponent as RecruitAvatarWindow;}
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> state = new List<string>();
		state.Add("rFubenAvatarList");
		state.Add("rFubenAvatarConfirmClick");
		state.Add("rFubenAvatarFirstClick");
		return state;
	}

	//通知
	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch(name)
		{
		// The body is cast to a list of `ProtoRpmRoleInfo`, the same type each `RecruitAvatarCell`
		// row displays.
		case "rFubenAvatarList":
            //加载雇佣兵列表
			view.onAvatarList(body as List<Proto.ProtoRpmRoleInfo>);
			break;
		case "rFubenAvatarConfirmClick":
			view.onAvatarClick();
			break;
		case "rFubenAvatarFirstClick":
			view.onChooseFirst();
			break;
		}
	}
}
