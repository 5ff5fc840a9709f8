/*
 * Connects PureMVC notifications to the background resource download window. It subscribes to two
 * notification names and forwards each one to the wrapped window: one passes the body on as an int
 * reward state, and the other asks the window to redraw its download state.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using System.Collections;
using System.Collections.Generic;


namespace AssemblyCSharp
{
    public class UpdateReBgMediaor : Mediator
    {
        public const string NAME = "UpdateReBgMediaor";
        //背景资源下载
        public UpdateReBgMediaor(object viewComponent )
        : base(UpdateReBgMediaor.NAME, viewComponent)
        {

        }

        public UpdateReBgWindow getView()
        {
            // Gives null when the view component is not an UpdateReBgWindow.
            return ViewComponent as UpdateReBgWindow;
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> button = new List<string>();
            button.Add("rResourceRewardState");
            button.Add("RupdateState");
            return button;

        }

        public override void HandleNotification(INotification notification)
        {

            string note = notification.Name;
            

            object param = notification.Body;


            switch (note)
            {
                case MsgType.rResourceRewardState:
                     
                    // The body is unboxed directly to int, so the sender must post a boxed int;
                    // rInfo treats 1 as meaning a reward is available.
                    getView().rInfo((int)param);
                    break;
                case MsgType.RupdateState:
                    getView().refreshState();
                    break;
            }
        }

    }
}
