/*
 * Routes the proxy's wealth notifications to the WealthyFromSkyWindow it wraps. It subscribes to
 * "r_GetWealthyInfo" and "r_NewWealthyInfo" and calls rSetData or rNewData on the view.
 * Notification bodies are not passed on, because both view methods take no arguments. A view
 * component of another type makes getView return null, and handling a notification would then
 * throw.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
public class WealthyFromSkyMediator:Mediator {
    public new const string NAME = "WealthyFromSkyMediator";

    public WealthyFromSkyMediator(object viewComponent) : base(NAME, viewComponent)
    {
       

    }

    public WealthyFromSkyWindow getView()
    {
        return ViewComponent as WealthyFromSkyWindow;
    }


    public override IList<string> ListNotificationInterests()
    {
        List<string> hashtable = new List<string>();
        hashtable.Add("r_GetWealthyInfo");
        hashtable.Add("r_NewWealthyInfo");
        return hashtable;
    }

    public override void HandleNotification(INotification notification)
    {
        // The notification body is read here but never handed to the view.
        string nocificationName = notification.Name;
        object data = notification.Body;

        switch (nocificationName)
        {
            case "r_GetWealthyInfo":
                getView().rSetData();
                break;
            case "r_NewWealthyInfo":
                getView().rNewData();
                break;
                    
        }
    }
}
