/*
 * Routes trade request notifications to TradeProxy, looking the proxy up on the first Execute and
 * reusing it afterwards. Each case unboxes the body to the type the proxy method expects, so a
 * body of any other type throws InvalidCastException.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TradeCommand : SimpleCommand
{

	TradeProxy proxy;
	

	override public void Execute(INotification notification)
	{
		base.Execute( notification );		
		string n = notification.Name;
		var o=notification.Body;
		if (proxy==null) proxy = Facade.RetrieveProxy(TradeProxy.NAME) as TradeProxy;
		switch(n)
		{					
			case "sRequestTrade": proxy.sRequestTrade((long)o);break;
			case "sRespondTradeRequest": proxy.sRespondTradeRequest((int)o);break;			
			case "sPutInTrade": proxy.sPutInTrade(o);break;
			case "sTakeOutTrade": proxy.sTakeOutTrade(o);break;
			case "sLockTrade": proxy.sLockTrade();break;		
			case "sApplyTrade": proxy.sApplyTrade();break;		
			case "sCancelTrade": proxy.sCancelTrade();break;				
		}
	}
}
