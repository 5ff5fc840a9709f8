/*
 * Connects WingWindow to wing replies. It registers for the wing notification names, and
 * HandleNotification calls the matching view method, passing the WingInfo body on level-ups. The
 * view is read from ViewComponent on every access, so it is null when that component is not a
 * WingWindow.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace AssemblyCSharp
{
    public class WingMediator : Mediator
    {
        public const string NAME = "ActivityMediator";

        public WingMediator(object viewComponent) : base(NAME, viewComponent)
        {
        }

        public WingWindow view
        {
            get { return ViewComponent as WingWindow; }
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> list = new List<string>();
            list.Add("R_GetWingInfo");
            list.Add("R_LvlUpWing");
            list.Add("R_ChangeWing");
            list.Add("UpdateWing");
            return list;
        }

        public override void HandleNotification(INotification notification)
        {
            string type = notification.Name;
            object data = notification.Body;
            switch (type)
            {
                case "R_GetWingInfo":
                    view.SetData();
                    break;
                case "R_LvlUpWing":
                    // The cast relies on WingProxy sending a WingInfo as the body of
                    // "R_LvlUpWing".
                    view.rLvlUpWing((WingInfo)data);
                    break;
                case "R_ChangeWing":
                    view.rChangeWing();
                    break;
            }
        }
    }
}
