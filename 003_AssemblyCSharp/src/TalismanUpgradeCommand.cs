/*
 * Routes talisman notifications by name to the upgrade proxy: the info request, activation with
 * the body unboxed as an int id, upgrade and equip change with the body passed through. Unmatched
 * names do nothing; the default label before the last case does not change matching.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TalismanUpgradeCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        object body = notification.Body;

        String name = notification.Name;
        TalismanUpgradeProxy mProxy = Facade.RetrieveProxy(TalismanUpgradeProxy.NAME) as TalismanUpgradeProxy;
        switch (name)
        {
            case "sGetTalismanUpgradeInfo":
                mProxy.sGetTalismanInfo();
                break;
            case "sActivityTalismanUpgrade":
                mProxy.sActivityTalisman((int)body);
                break;
            case "sUpgradeTalisman":
                mProxy.sUpgradeTalisman(body);
                break;
            default:
                break;
            case "sChangeTalisman":
                mProxy.sChangeTalisman(body);
                break;
        }
    }
}
