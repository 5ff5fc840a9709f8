/*
 * Maps wealth notifications to server requests, looking up the proxy on the first Execute and
 * caching it. "s_GetWealthyInfo" sends the info request and then the rank request,
 * "s_CloseWealthy" sends the close request, and any other name is ignored.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
public class WealthyFromSkyCommand : SimpleCommand {

    private WealthyFromSkyProxy proxy;
    public override void Execute(INotification notification)
    {
        object data = notification.Body;
        string name = notification.Name;
        if (proxy == null)
            proxy = Facade.RetrieveProxy(WealthyFromSkyProxy.NAME) as WealthyFromSkyProxy;
        switch (name)
        {
            case "s_GetWealthyInfo":
                proxy.sGetWealthyInfo();
                proxy.sGetWealthyRank();
                break;
            case "s_CloseWealthy":
                proxy.sCloseWindow();
                break;          
               
        }
    }
}
