/*
 * A PureMVC mediator that listens only for "rFactionProtectWinInfo" and passes that notification's
 * body, cast to a Hashtable, to rInfo on the FactionProtectWindow it wraps.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System.Collections;
using System;

namespace AssemblyCSharp
{
    public class FactionProtectMediaor : Mediator
    {
        public const string NAME = "FactionProtectMediaor";

        public FactionProtectMediaor(object viewComponent)
            : base(NAME, viewComponent)
        {

        }
        public FactionProtectWindow getView()
        {
            // The as cast gives null when the view component is not a FactionProtectWindow, so
            // callers get null rather than an exception here.
            return this.ViewComponent as FactionProtectWindow;
        }

        public override IList<string> ListNotificationInterests()
        {
            IList<string> list = new List<string>();

            list.Add("rFactionProtectWinInfo");

            return list;
        }

        public override void HandleNotification(INotification notification)
        {
            String type = notification.Name;
            Object body = notification.Body;
            switch (type)
            {
                case "rFactionProtectWinInfo":
                    getView().rInfo((Hashtable)body);
                    break;
            }
        }
    }
}
