/*
 * Binds a DivineWindow to facade notifications. ListNotificationInterests names the eleven it
 * receives, and HandleNotification forwards each one to a single window method. DivineProxy raises
 * most of them after server replies, such as divineOpenMode after the info reply and
 * disableDivineButtons when a draw is sent. Only showOwnItemEffect passes the notification body
 * on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    public class DivineMediator : Mediator
    {
        public new const String NAME = "DivineMediator";

        public DivineMediator(System.Object viewComponent)
            : base(NAME, viewComponent)
        {

        }

        public DivineWindow getView
        {
            // This is null when the mediator was built with anything other than a DivineWindow,
            // and every case in HandleNotification would then throw.
            get { return ViewComponent as DivineWindow; }
        }

        /// <summary>
        /// Only names in this list reach HandleNotification, so a new case there also needs its
        /// name added here.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            IList<String> list = new List<String>();
            list.Add("refreshPanelList");
            list.Add("refreshPanelCost");
            list.Add("divineOpenMode");
            list.Add("refreshChallengeList");
            list.Add("refreshMessageList");
            list.Add("refreshUnusualList");
            list.Add("showOwnItemEffect");
            list.Add("showOwnItemEffectFirstTime");
            list.Add("disableDivineButtons");
            list.Add("enableDivineButtons");
            list.Add("UpdateMoney");
            return list;
        }

        public override void HandleNotification(INotification notification)
        {
            string name = notification.Name;
            object body = notification.Body;
            switch (name)
            {
                case "divineOpenMode":
                    getView.InitUIByMode();
                    break;
                case "refreshPanelList":
                    getView.setPanelData();
                    break;
                case "refreshPanelCost":
                // UpdateMoney shares the cost refresh, so any money change redraws the cost
                // display.
                case "UpdateMoney":
                    getView.setPanelCostData();
                    break;
                case "refreshChallengeList":
                    getView.setChallengeData();
                    break;
                case "refreshMessageList":
                    getView.refreshMessageList();
                    break;
                case "refreshUnusualList":
                    getView.setUnusualPanelData();
                    break;
                case "showOwnItemEffect":
                    // The body must be a boxed int; any other type makes this cast throw.
                    getView.showOwnItemEffect((int)body);
                    break;
                case "showOwnItemEffectFirstTime":
                    getView.showOwnItemEffectFirstTime();
                    break;
                case "disableDivineButtons":
                    getView.disableDivineButtons();
                    break;
                case "enableDivineButtons":
                    getView.enableDivineButtons();
                    break;
            }
        }
    }
}
