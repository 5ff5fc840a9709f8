/*
 * Connects the compound window to the notification bus. It subscribes to the list reply, the craft
 * reply and row clicks, and forwards each body to the matching CompoundWindow method.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;
using PureMVC.Interfaces;

/// <summary>
/// 显示列表条目调停者
/// </summary>
public class CompoundMediator : Mediator
{
    /// <summary>
    /// Must match the string that CompoundWindow.destroy passes to RemoveMediator.
    /// </summary>
    public new const string NAME = "CompoundMediator";

    public CompoundMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public new CompoundWindow view
    {
        get
        {
            return ViewComponent as CompoundWindow;
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rGetCompoundInfo");
        list.Add("rCompoundItem");
        list.Add("CompoundItemClick");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        switch (name)
        {
            case "rGetCompoundInfo":
                // The cast matches the Proto51401601 that CompoundProxy.rGetCompoundInfo puts in
                // this notification.
                view.rGetCompoundInfo((Proto51401601)body);
                break;
            case "rCompoundItem":
                view.rCompoundItem(body);
                break;
            case "CompoundItemClick":
                view.UpdateItems(body);
                break;
        }
    }
}
