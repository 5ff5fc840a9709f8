/*
 * Routes warehouse notifications to WarehouseProxy. Execute fetches the proxy from the facade on
 * first use and caches it, then calls the method matching the notification name. Every method
 * except sWarehouseInfo receives the body, and names with no match do nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class WarehouseCommand : SimpleCommand
{
    WarehouseProxy proxy;

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        string name = notification.Name;
        object body = notification.Body;

        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(WarehouseProxy.NAME) as WarehouseProxy;
        }
        switch (name)
        {
            case "sWarehouseInfo":
                proxy.sWarehouseInfo();
                break;
            case "sPutInWarehouse":
                proxy.sPutInWarehouse(body);
                break;
            case "sSortWarehouse":
                proxy.sSortWarehouse(body);
                break;
            case "sEnableWarehouse":
                proxy.sEnableWarehouse(body);
                break;
            case "sTakeOutWarehouse":
                proxy.sTakeOutWarehouse(body);
                break;
        }
    } 
}
