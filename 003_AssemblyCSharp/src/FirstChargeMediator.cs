/*
 * Forwards first-charge notifications to its FirstChargeWindow view. Charge info is passed to
 * SetData, an award reply calls rGetAward, and "updateGold" refreshes the gold display.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Description： 首次充值模块      核心控制器
/// </summary>
public class FirstChargeMediator : Mediator
{
    public const string NAME = "FirstChargeMediator";

    public FirstChargeMediator(object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    public FirstChargeWindow getView()
    {
        // The as-cast returns null if the view component is not a FirstChargeWindow, and the
        // handlers below would then throw.
        return ViewComponent as FirstChargeWindow;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rGetChargeInfo");
        // The capital R is deliberate: names are matched case-sensitively, and FirstChargeProxy
        // sends exactly "RGetChargeAward".
        list.Add("RGetChargeAward");
        list.Add("ChargeStatue");
        list.Add("HasChargeAward");
        list.Add("updateGold");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string evt = notification.Name;
        object param = notification.Body;
        switch (evt)
        {
            case "rGetChargeInfo":
                getView().SetData(param);
                break;
            case "RGetChargeAward":
                getView().rGetAward();
                break;
            case "updateGold":
                getView().updateGold();
                break;
            default:
                break;
        }
    }
}
