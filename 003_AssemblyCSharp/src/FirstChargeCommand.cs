/*
 * Routes first-charge request notifications to FirstChargeProxy: "sGetChargeInfo" and
 * "sGetChargeAward" each send one server request, and every other name is ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Description： 首次充值模块   控制器
/// </summary>
public class FirstChargeCommand : SimpleCommand
{
    private FirstChargeProxy proxy;

    public FirstChargeCommand()
    {
        // The proxy is looked up at construction, so FirstChargeProxy must be registered first;
        // otherwise proxy is null and Execute throws.
        proxy = Facade.RetrieveProxy(FirstChargeProxy.NAME) as FirstChargeProxy;
    }

    public override void Execute(INotification notification)
    {
        object param = notification.Body;
        string evt = notification.Name;

        switch (evt)
        {
            case "sGetChargeInfo":
                proxy.sGetChargeInfo();
                break;
            case "sGetChargeAward":
                proxy.sGetChargeAward();
                break;
            default:
                break;
        }
    }
}
