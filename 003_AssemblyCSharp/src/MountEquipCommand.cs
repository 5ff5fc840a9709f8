/*
 * Routes mount-equipment notifications to the matching MountEquipProxy request, passing each
 * notification body on unchanged.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

class MountEquipCommand : SimpleCommand
{
    private MountEquipProxy proxy;
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        string name = notification.Name;
        Object body = notification.Body;
        // The proxy is fetched from the facade once and cached for later notifications.
        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(MountEquipProxy.NAME) as MountEquipProxy;
        }
        switch (name)
        {
            case "sMountEquipPanelInfo":
                proxy.sMountEquipPanelInfo();
                break;
            // The "sPutUpEquip" notification is routed to sPutOnEquip.
            case "sPutUpEquip":
                proxy.sPutOnEquip(body);
                break;
            case "sGetOffEquip":
                proxy.sGetOffEquip(body);
                break;
            case "sEquipCompound":
                proxy.sEquipCompound(body);
                break;
            // Notifications with other names are ignored.
            default: break;
        }
    }
}
