/// <summary>
/// Routes fund notifications to the FundProxy, which is fetched from the facade on first use and
/// then cached. Buy and award carry an int body; information carries none.
/// </summary>
public class FundCommand:PureMVC.Patterns.SimpleCommand
{
	private FundProxy proxy;

	override public void Execute (PureMVC.Interfaces.INotification notification)
	{ 
		if (proxy == null) {  
			proxy = Facade.RetrieveProxy (FundProxy.NAME) as FundProxy; 
		}
		string type = notification.Name;
		object param = notification.Body;
		switch (type) {

		case "S_FundBuy":
			proxy.SBuyFund ((int)param);
			break;

		case "S_FundGetAward":
			proxy.SGetFundAward ((int)param);
			break;
			
		case "S_FundInformation":
			proxy.SGetFundInfo ();
			break;
		}
		
		
	}
}
