/*
 * Mediator that routes three notifications to its FuBenOverPopup: rFubenResult goes to setData,
 * rTurnCard to setCardData and rFubenList to onLeftTime, each with its body cast to the matching
 * Proto type.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;
using System.Collections.Generic;
public class FuBenOverMediator : Mediator {
    public new const string NAME = "FuBenOverMediator";


    public FuBenOverMediator(string mediatorName = null, Component viewComponent = null) : base(mediatorName, viewComponent) {

    }

    /// <summary>
    /// Casts the view component with as, so it is null when the component is not a FuBenOverPopup.
    /// </summary>
    public new FuBenOverPopup view {
        get { return ViewComponent as FuBenOverPopup; }
    }

    public override IList<string> ListNotificationInterests() {
        var notificationList = new List<string> {
                "rFubenResult", "rTurnCard","rFubenList"
            };
        return notificationList;
    }

    public override void HandleNotification(INotification notification) {
        var notificationName = notification.Name;
        var notificationParam = notification.Body;

        // Each body is cast with as, so a body of another type reaches the popup as null.
        switch (notificationName) {
            case "rFubenResult":
                view.setData(notificationParam as Proto80400906);
                break;
            case "rTurnCard":
                view.setCardData(notificationParam as Proto50400910);
                break;
            case "rFubenList":
                view.onLeftTime(notificationParam as Proto50400918);
                break;
        }
    }
}
