/*
 * Relays talisman-upgrade notifications from the PureMVC facade to the TalismanUpgradeWindow,
 * which is held as the view component and supplied at construction. The proxy sends every listed
 * notification except ClickTalisman, and each one is routed to a single window method.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PureMVC;

public class TalismanUpgradeMediator:Mediator
{
	public const string NAME = "TalismanUpgradeMediator";
	public TalismanUpgradeMediator(object viewComponent):base("TalismanUpgradeMediator", viewComponent){
		
	}
	
	public TalismanUpgradeWindow view{
		get{return ViewComponent as TalismanUpgradeWindow;}
	}
	
	/// <summary>
	/// A new list is built on each call, so the names here must match exactly the strings passed to
	/// SendNotification.
	/// </summary>
	public override IList<string> ListNotificationInterests ()
	{
		List<string> lst =new List<string>();
		lst.Add("ClickTalisman");
		lst.Add("rGetTalismanUpgradeInfo");
		lst.Add("rActivityTalismanUpgrade");
		lst.Add("rUpgradeTalisman");
		lst.Add("rChangeTalisman");
		return lst;
	}
	
	public override void HandleNotification (INotification notification)
	{
		string type = notification.Name;
		object data = notification.Body;
		// Bodies cast with as become null when they have another type, and the window receives
		// that null; names not handled here are ignored.
		switch(type){
			case "ClickTalisman":
				view.SetData(data as TalismanVo);
				break;
			
			case "rActivityTalismanUpgrade":
				view.ActivityTalisman(data as TalismanVo);
				break;
			
			case "rGetTalismanUpgradeInfo":
				view.SetListData(data as List<object>);
				break;
			
			case "rUpgradeTalisman":
				view.UpdateData(data);
				break;
			
			case "rChangeTalisman":
				// The unboxing cast throws if the body is null or not a bool, so rChangeTalisman
				// must always carry a bool.
				view.ChangeBtnState((bool)data);
				break;
		}
	}
}
