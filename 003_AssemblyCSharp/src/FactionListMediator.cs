/*
 * Mediator for FactionListPopup: it listens only for rCrystal_FactionList and hands the body, cast
 * to Proto50100633, to the popup's setData. The popup registers it in OnStart and removes it in
 * destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class FactionListMediator : Mediator
{
    public new const string NAME = "FactionListMediator";

    public FactionListMediator(System.Object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    public FactionListPopup getView()
    {
        return ViewComponent as FactionListPopup;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("rCrystal_FactionList");
        return list;
    }


    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {        
            case "rCrystal_FactionList":
                // A body of another type arrives as null, and setData would then throw on its
                // page_index.
                getView().setData(notification.Body as Proto50100633);
                break;
        }
    }
}
