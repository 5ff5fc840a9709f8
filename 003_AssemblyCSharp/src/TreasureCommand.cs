/*
 * Routes treasure notifications to TreasureProxy. Execute reads the notification name and body and
 * fetches the proxy from the facade on first use, keeping it for later calls. It then calls the
 * proxy method whose name matches the notification. Only sTakeOutTreasureStock passes the body on;
 * every other case ignores it, and unknown names do nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
public class TreasureCommand : SimpleCommand
{
    private TreasureProxy proxy;
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        string name = notification.Name;
        object body = notification.Body;

        // The lookup is cached in the field, so later notifications handled by the same command
        // instance skip RetrieveProxy.
        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(TreasureProxy.NAME) as TreasureProxy;
        }
        switch (name)
        {
            case "sTreasurePanelInfo":
                {
                    proxy.sTreasurePanelInfo();
                }
                break;
            case "sTreasureRecord":
                {
                    proxy.sTreasureRecord();
                }
                break;
            case "sDrawOnce":
                {
                    proxy.sDrawOnce();
                }
                break;
            case "sDrawTenTimes":
                {
                    proxy.sDrawTenTimes();
                }
                break;
            case "sDrawFiftyTimes":
                {
                    proxy.sDrawFiftyTimes();
                }
                break;
			case "sOpenTreasure":
				{
					proxy.sOpenTreasure();
				}
				break;
			case "sCloseTreasure":
				{
					proxy.sCloseTreasure();
				}
				break;
            case "sFreeDraw":
                {
                    proxy.sFreeDraw();
                }
                break;
			case "sTreasureStockInfo":
				{
					proxy.sTreasureStockInfo();
				}
				break;
            case "sTakeOutTreasureStock":
                {
                    // The body is passed on untouched; TreasureContainer sends a Hashtable with
                    // opt and item_index keys here.
                    proxy.sTakeOutTreasureStock(body);
                }
                break;
				
        }

    }
}
