/*
 * A PureMVC mediator that forwards two notifications to its FactionDonateWindow: "rFactionDonate"
 * calls refresh() and "rDonateLeft" calls rDonateLeft(). It reads the notification body but does
 * not pass it on.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using AssemblyCSharp;

namespace AssemblyCSharp {
public class FactionDonateMediaor : Mediator {
    public new const string NAME = "FactionDonateMediaor";
    public FactionDonateMediaor(object viewComponent) : base(NAME, viewComponent) {
    }

    /// <summary>
    /// This is an as-cast, so a view component of any other type gives null here.
    /// </summary>
    public FactionDonateWindow getView() {
        return ViewComponent as FactionDonateWindow;
    }

    public override IList<string> ListNotificationInterests() {
        List<string> result = new List<string>( );
        result.Add("rFactionDonate");
        result.Add("rDonateLeft");
        return result;
    }

    public override void HandleNotification(INotification notification) {
        string name = notification.Name;
        object body = notification.Body;
        switch(name) {
            case "rFactionDonate":
                getView().refresh();
                break;
            case "rDonateLeft":
                getView().rDonateLeft();
                break;
        }
    }
}
}
