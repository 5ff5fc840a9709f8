/*
 * Handles the VIP request notifications by forwarding each to VipProxy, casting the body to int as
 * the argument for all but sVipInfo and sGetFashion.
 */
using UnityEngine;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;
public class VipCommand : SimpleCommand
{
    private VipProxy proxy = null;

    public override void Execute(INotification notification)
    {
        object data = notification.Body;
        string name = notification.Name;

        // The proxy is looked up on the first Execute and kept in this instance for later calls.
        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(VipProxy.NAME) as VipProxy;
        }
        switch (name)
        {
            case "sVipInfo":
                proxy.sVipInfo();
                break;
            case "sGetGifts":
                // Sent by VipGiftItem.buyHandler with the VIP level whose gift is claimed.
                proxy.sGetlift((int)data);
                break;
            case "sBuyVipCard":
                proxy.sUseVipCard((int)data);
                break;
            case "sGetFashion":
                // sGetFashion is accepted but does nothing.
                break;
            case "sUseFashion":
                proxy.sUseFashion((int)data);
                break;
            case "sGetVipPrice":
                proxy.sGetVipPrice((int)data);
                break;
        }
    }
}
