/*
 * Connects a PointsShopWindow to the facade: it subscribes to "rBuybackOtherList" and
 * "UpdateMoney" and either hands the list payload to view.setListData or asks the view to re-read
 * the score.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

public class PointsShopMediator : PureMVC.Patterns.Mediator
{
    public new const string NAME = "PointsShopMediator";
    public PointsShopMediator(object viewComponent)
        : base(PointsShopMediator.NAME, viewComponent)
    {


    }

    public PointsShopWindow view
    {
        get
        {
            // Null when the view component is not a PointsShopWindow, in which case
            // HandleNotification throws on either notification.
            return ViewComponent as PointsShopWindow;
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rBuybackOtherList");
        list.Add("UpdateMoney");

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string note = notification.Name;
        object body = notification.Body;
        switch (note)
        {
            case "rBuybackOtherList":
                view.setListData(body);
                break;
            case "UpdateMoney":
                view.setMoney();
                break;
        }
    }
}
