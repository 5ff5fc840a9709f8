/*
 * Connects the faction window to faction reply notifications: each of the nine names listed as
 * interests maps to one FactionWindow method, with the body cast to the type that method takes.
 * The interest list and the switch cases hold the same names, so every notification delivered here
 * reaches a handler.
 */
using System.Collections;
using System.Collections.Generic;
using Proto;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
/// <summary>
/// 	文件：			FactionMediator
/// 	描述：		帮派逻辑介质；
/// </summary>
namespace AssemblyCSharp
{
    public class FactionMediator : Mediator
    {
        /// <summary>
        /// Hides the inherited NAME; the constructor passes this value to the base as the
        /// mediator's name.
        /// </summary>
        public new const string NAME = "FactionMediator";

        public FactionMediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }
        public FactionWindow getView()
        {
            // Returns null when the view component is not a FactionWindow, and HandleNotification
            // would then throw on its first call into the view.
            return this.ViewComponent as FactionWindow;
        }
        public override IList<string> ListNotificationInterests()
        {
            // Only names in this list are delivered to HandleNotification, so a case added to the
            // switch must also be added here.
            List<string> list = new List<string>();
            list.Add("rMemberManager");
            list.Add("rMyFactionInfo");
            list.Add("showFactionMenu");
            list.Add("rFactionLog");
            list.Add("rFactionAudit");
            list.Add("rGetFactionFightingState");
            list.Add("rSalaryFaction");
            list.Add("rOperationAudit");
            list.Add("rHideFactionMenu");
            return list;
        }
        public override void HandleNotification(INotification notification)
        {
            FactionWindow view = this.getView();
            string name = notification.Name;
            object body = notification.Body;
            switch (name)
            {
                case "rMemberManager":
                    view.rMemberList((Hashtable)body);
                    break;
                case "rMyFactionInfo":
                    // The body is ignored; the window is only told to refresh.
                    view.rUpdateFactionInfo();
                    break;
                case "showFactionMenu":
                    // Throws InvalidCastException if the body is not a MemberItemVO; the (int)
                    // casts below likewise need a body boxed as int.
                    view.rShowFactionMenu((MemberItemVO)body);
                    break;
                case "rFactionLog":
                    view.rFactionLog((Hashtable)body);
                    break;
                case "rFactionAudit":
                    view.rFactionAudit((Hashtable)body);
                    break;
                case "rGetFactionFightingState":
                    view.rGetFactionFightingState((int)body);
                    break;
                case "rSalaryFaction":
                    view.rSalary((int)body);
                    break;
                case "rOperationAudit":
                    view.rFactionOperationAudit((int)body);
                    break;
                case "rHideFactionMenu":
                    view.hideFactionMenu();
                    break;
            }
        }
    }
}
