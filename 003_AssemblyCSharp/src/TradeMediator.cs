/*
 * Passes trade and pack notifications on to the TradeWindow it wraps. The names starting with "r"
 * come from replies to this player's own requests and are drawn as true (own side). The names
 * starting with "a" come from server pushes about the other party and are drawn as false (opposite
 * side). Pack notifications go to the window's pack list.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class TradeMediator : Mediator
{
	public new const string NAME = "TradeMediator";
	
		
	public TradeMediator(object viewComponent) : base( NAME, viewComponent )
	{
	}
	
	public TradeWindow view
	{
		get { return ViewComponent as TradeWindow; }
	}
	
	override public IList<string> ListNotificationInterests()
	{
			List<string> list = new List<string>();
		list.Add("packListItemInitFinish");
		list.Add("rGetPackInfo");
		list.Add("RefreshPackItem");
		
		list.Add("rPutInTrade");
		list.Add("rTakeOutTrade");
		list.Add("aPutInTrade");
		list.Add("aTakeOutTrade");
		
		list.Add("aAtivateTradeButton");
		list.Add("aTradeSuccess");
		list.Add("rLockTrade");
		list.Add("aOppositeLock");
		
		return list;	
	}
	
	override public void HandleNotification(INotification notification)
	{
		string n=notification.Name;
		var o=notification.Body;
		switch(n)
		{
			case "packListItemInitFinish": view.PackInitFinsh();break;
			case "rGetPackInfo":   view.sortPack();break;			
			case "RefreshPackItem": view.updateItems(o as UpdateVO);break;
			
			// The body is the whole current item list for that side, not a change. tradeOperate
			// rewrites all ten slots from it.
			case "rPutInTrade": view.tradeOperate(o as List<ToolVO>,true);break;		
			case "rTakeOutTrade": view.tradeOperate(o as List<ToolVO>,true);break;
			case "aPutInTrade": view.tradeOperate(o as List<ToolVO>,false);break;			
			case "aTakeOutTrade": view.tradeOperate(o as List<ToolVO>,false);break;
			
			case "aAtivateTradeButton":  view.ativateTradeButton();break;
			case "aTradeSuccess": break;
			case "rLockTrade": view.lockTrade();break;
			case "aOppositeLock": view.oppositeLock();break;	
		}
	}
}
