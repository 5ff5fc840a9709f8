/*
 * Connects PackViewWindow to PureMVC. It subscribes to six notification names and forwards each
 * one to the matching window method, passing the body where that method needs it.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class PackViewMediator : Mediator
{
    /// <summary>
    /// The window registers this mediator under this key and later removes it by the same key.
    /// </summary>
    public const string NAME = "PackViewMediator";

    public PackViewMediator(object viewComponent) : base(NAME, viewComponent)
    {

    }

    public PackViewWindow view
    {
        // The cast uses as, so the result is null if the view component is not a PackViewWindow.
        get { return this.ViewComponent as PackViewWindow; }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list1 = new List<string>();
        list1.Add("rGetPackInfo");
        list1.Add("rPackSort");
        list1.Add("RefreshPackItem");
        list1.Add("UpdateMoney");
        list1.Add("onBagSelected");
        list1.Add("packListItemInitFinish");
        return list1;
    }

    public override void HandleNotification(INotification notification)
    {
        string notificationName = notification.Name;
        object notificationBody = notification.Body;
        switch (notificationName)
        {
            case "rGetPackInfo":
                view.rGetPackInfo();
                break;
            case "rPackSort":
                view.rPackSort();
                break;
            case "RefreshPackItem":
                // A body that is not an UpdateVO reaches updateItems as null. onBagSelected
                // unboxes its body and throws unless the body is an int.
                view.updateItems(notificationBody as UpdateVO);
                break;
            case "UpdateMoney":
                view.updateMoney();
                break;
            case "onBagSelected":
                view.updateSale((int)notificationBody);
                break;
            case "packListItemInitFinish":
                view.listItemInitOver();
                break;
        }
    }
}
