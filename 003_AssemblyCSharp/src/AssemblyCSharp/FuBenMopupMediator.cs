/*
 * Mediator that subscribes its FuBenMopupWindow to three notification names and passes the
 * rFubenMopupInfo body to the window's setData.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp {
    public class FuBenMopupMediator : Mediator {
        public new const string NAME = "FuBenMopupMediator";


        public FuBenMopupMediator(string mediatorName = null, Component viewComponent = null) : base(mediatorName, viewComponent) {

        }

        /// <summary>
        /// Casts the registered view component with as, so it is null if the component is not a
        /// FuBenMopupWindow.
        /// </summary>
        public new FuBenMopupWindow view {
            get { return ViewComponent as FuBenMopupWindow; }
        }

        public override IList<string> ListNotificationInterests() {
            var notificationList = new List<string> {
                    "rFubenMopupInfo", "rFubenMopup","rMopupLeftTimes"
                };
            return notificationList;
        }

        /// <summary>
        /// Only rFubenMopupInfo has a case; the other two subscribed names match nothing and are
        /// ignored here.
        /// </summary>
        public override void HandleNotification(INotification notification) {
            var notificationName = notification.Name;
            var notificationParam = notification.Body;

            switch (notificationName) {
                case "rFubenMopupInfo":
                    view.setData(notificationParam as Proto51401201);
                    break;
            }
        }
    }
}
