/*
 * Connects a MountEquipWindow to PureMVC notifications. "rMountEquipPanelInfo" passes the panel
 * message to view.setdata, and "updateMountEquipList" makes the view redraw its slots from
 * MountEquipUtil. The window registers this mediator on start and removes it by NAME on destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;

public class MountEquipMediator : Mediator
{
    public new const string NAME = "MountEquipMediator";
    public MountEquipMediator(object viewComponent) : base(NAME, viewComponent) { }

    public MountEquipWindow view
    {
        get
        {
            return ViewComponent as MountEquipWindow;
        }
    }

    public override IList<String> ListNotificationInterests()
    {
        List<String> list = new List<String>();
        // Listed as an interest but not handled by the switch, so it arrives and is ignored.
        list.Add("rMountEquipInfo");
        list.Add("rMountEquipPanelInfo");
        list.Add("updateMountEquipList");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        switch (name)
        {
            case "rMountEquipPanelInfo":
                view.setdata(body as Proto51400414);
                break;
            case "updateMountEquipList":
                view.refreshMountEquip();
                break;
        }
    }
}
