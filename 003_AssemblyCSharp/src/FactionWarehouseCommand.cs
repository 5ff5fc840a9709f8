using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the faction warehouse requests to FactionWarehouseProxy, handing each body on as it
/// came (a page index, an item Hashtable or an apply id; the proxy reads them).
/// </summary>
public class FactionWarehouseCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		object body = notification.Body;
		FactionWarehouseProxy proxy = Facade.RetrieveProxy(FactionWarehouseProxy.NAME) as FactionWarehouseProxy;
		switch (notification.Name)
		{
			case "sGetFactionWarehouseInfo":
				proxy.sGetFactionWarehouseInfo();
				break;
			case "sGetAskForGoodsList":
				proxy.sGetApplyGoodsList(body);
				break;
			case "sSortFactionWarehouse":
				proxy.sSortFactionWarehose();
				break;
			case "sPutInFactionWarehouse":
				proxy.sPutInFactionWarehouse(body);
				break;
			case "sTakeOutFactionWarehouse":
				proxy.sTakeOutFactionWarehouse(body);
				break;
			case "sApplyGoods":
				proxy.sCheckApplyGoods(body);
				break;
			case "sGetFactionWarehouseRecords":
				proxy.sGetFactionWarehouseRecords();
				break;
			case "sOpenFactionWarehouse":
				proxy.sOpenFactionWarehouse();
				break;
			case "sCloseFactionWarehouse":
				proxy.sCloseFactionWarehouse();
				break;
		}
	}
}
