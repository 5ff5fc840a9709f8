/*
 * A PureMVC mediator for FactionProtectRank that listens only for "rFactionProtectRank" and hands
 * its body to setRankingData, which loads the rows into the window's DragList.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System;
namespace AssemblyCSharp
{
    public class FactionProtectRankMediator : Mediator
    {
        public const string NAME = "FactionProtectRankMediator";

        public FactionProtectRankMediator(object viewComponent)
            : base(NAME, viewComponent)
        {

        }
        public FactionProtectRank getView()
        {
            return this.ViewComponent as FactionProtectRank;
        }

        public override IList<string> ListNotificationInterests()
        {
            IList<string> list = new List<string>();

            list.Add("rFactionProtectRank");

            return list;
        }

        public override void HandleNotification(INotification notification)
        {
            String type = notification.Name;
            Object body = notification.Body;
            switch (type)
            {
                case "rFactionProtectRank":

                    // The body must be a List<object> or null; getView returns null when the view
                    // component is not a FactionProtectRank.
                    getView().setRankingData((List<Object>)body);

                    break;
            }
        }
    }
}
