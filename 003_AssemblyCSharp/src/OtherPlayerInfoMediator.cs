/*
 * Forwards the two server replies about another player to the info window. The pet/mount reply and
 * the player info reply are cast to their message types and handed to the matching setter on the
 * view. The window registers this mediator when it shows with its tabs built, and removes it by
 * NAME when destroyed.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

using Proto;

public class OtherPlayerInfoMediator : Mediator
{
    public new const string NAME = "OtherPetMountMediator";
    public OtherPlayerInfoMediator(System.Object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public OtherPlayerInfoWinodw getView()
    {
        return ViewComponent as OtherPlayerInfoWinodw;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("rOtherPetMountInfo");
        list.Add("rGetOtherInfo");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string notificationName = notification.Name;
        object notificationBody = notification.Body;

        switch (notificationName)
        {
            case "rOtherPetMountInfo":
                getView().setPetMountData(notificationBody as Proto50100031);
                break;
            case "rGetOtherInfo":
                getView().setPlayerData(notificationBody as Proto50100156);
                break;
        }
    }

}
