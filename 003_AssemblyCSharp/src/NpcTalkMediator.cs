/*
 * PureMVC mediator for the NPC talk popup. It subscribes only to "rNpcTaskList" and hands that
 * notification's body to the view's setTaskList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using String = System.String;

public class NpcTalkMediator : Mediator
{
    public new const string NAME = "NpcTalkMediator";
    public NpcTalkMediator(string mediatorName = null, Component viewComponent = null) : base(mediatorName, viewComponent)
    {
    }

    public NpcTalkPopup view
    {
        // Null if the view component is not an NpcTalkPopup.
        get { return ViewComponent as NpcTalkPopup; }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add("rNpcTaskList");
        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        String noticeName = notification.Name;
        object obj = notification.Body;
        switch (noticeName)
        {
            case "rNpcTaskList":
                // A body that is not a List<TaskVO> reaches setTaskList as null.
                view.setTaskList(obj as List<TaskVO>);
                break;
        }
    }
}
