/*
 * Connects a PanicBuyingWindow to the PureMVC facade. It listens only for the "rPanicInfo"
 * notification and passes that notification's body, cast to Proto50101301, to the window's
 * setData.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using System.Collections.Generic;
using UnityEngine;
namespace AssemblyCSharp
{
    public class PanicBuyingMediator : Mediator
    {
        /// <summary>
        /// PanicBuyingWindow registers and removes the mediator under this name, so both calls must
        /// use this same constant.
        /// </summary>
        public new const string NAME = "PanicBuyingMediator";

        public PanicBuyingMediator(string mediatorName = null, Component viewComponent = null) : base(mediatorName, viewComponent)
        {
        }

        public PanicBuyingWindow view
        {
            get { return ViewComponent as PanicBuyingWindow; }
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> cmds = new List<string>();
            cmds.Add("rPanicInfo");
            return cmds;
        }

        public override void HandleNotification(INotification notification)
        {
            string name = notification.Name;
            object body = notification.Body;

            switch (name)
            {
                case "rPanicInfo":
                    view.setData(body as Proto50101301);
                    break;
            }
        }
    }
}
