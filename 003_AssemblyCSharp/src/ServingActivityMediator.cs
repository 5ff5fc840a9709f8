/*
 * Connects a ServingActivityBaseWindow view to activity notifications. It registers interest in
 * four names and passes panel-info and award replies to the view after casting them to their proto
 * types. The switch has no case for rOpenActivity or closeServingActivity, so those names arrive
 * without any action.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;

/// <summary>
/// 活动系统总界面MEDIATOR
/// </summary>
public class ServingActivityMediator : Mediator
{
    public new const string NAME = "ServingActivityMediator";
    public ServingActivityMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public ServingActivityBaseWindow getView()
    {
        // With the as cast, a view of another type yields null.
        return ViewComponent as ServingActivityBaseWindow;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rGetActivityPanelInfo");
        list.Add("rOpenActivity");
        list.Add("rGetActivityAward");
        list.Add("closeServingActivity");
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string notiName = notification.Name;
        object notiBody = notification.Body;
        switch (notiName)
        {
            case "rGetActivityPanelInfo":
                getView().setActivityButtonsInfo(notiBody as Proto51400009);
                break;
            case "rGetActivityAward":
                getView().rDrawActivityAward(notiBody as Proto51400008);
                break;
        }
    }
}
