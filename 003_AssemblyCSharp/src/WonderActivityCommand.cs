/*
 * Routes two PureMVC notifications to WonderActivityProxy, looking the proxy up on first use and
 * caching it. S_GetWonderActivityInfo sends a detail request for an int index, and
 * S_GetWonderAcitvityAward sends an award claim.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class WonderActivityCommand : SimpleCommand
{
    private WonderActivityProxy proxy;

    public override void Execute(INotification notification)
    {
        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(WonderActivityProxy.NAME) as WonderActivityProxy;
        }
        string name = notification.Name;
        object body = notification.Body;
        switch (name)
        {
            case "S_GetWonderActivityInfo":
                // The body must be a boxed int; any other type throws on the cast.
                proxy.sGetWonderActivityInfo((int)body);
                break;
            case "S_GetWonderAcitvityAward":
                proxy.sGetWonderActivityAward(body);
                break;
        }
    }
}
