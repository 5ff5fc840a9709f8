/*
 * A PureMVC mediator that forwards notifications to the PayWindow it wraps. VIP info refreshes the
 * VIP display, a server flag starts a payment with that flag, and a gold update rewrites the
 * balance label. PayWindow registers it in OnStart and removes it by name in destroy.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;
using UnityEngine;

public class PayMediator : Mediator
{
    /// <summary>
    /// The `new` hides the base NAME; PayWindow.destroy removes the mediator by the same literal
    /// "PayMediator".
    /// </summary>
    public new const string NAME = "PayMediator";
    
    public PayMediator(object viewComponent):base(NAME, viewComponent)
	{
    }
    
    public PayWindow GetView()
    {
        return this.ViewComponent as PayWindow;
    }

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notifications = new List<string> ();

        // The two charge-status notifications are subscribed to, but HandleNotification has no
        // case for them, so they cause no action.
        notifications.Add(PushDefine.L_RefleshChargeStatus);
        notifications.Add(PushDefine.L_RefleshChargeUIStyle);
		notifications.Add (PushDefine.rVipInfo);
		notifications.Add (PushDefine.rGetServerFlag);
		notifications.Add(PushDefine.updateGold);
		return notifications;
	}

	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		string name = notification.Name;
        object notiBody = notification.Body;
        switch (name)
        {
            case PushDefine.rVipInfo:
                GetView().setVipInfo();
                break;
			case PushDefine.rGetServerFlag:
				// The body must be a string, because the direct cast throws for any other type.
				GetView().Pay((string)notiBody);
				break;
		case PushDefine.updateGold:
			GetView().updateGold();
			break;
		}
	}
}
