/*
 * Connects the daily-task window to PureMVC. On "LRefreshDailyTaskInfo" it rebuilds the window's
 * list, and on "LJumpOtherWindowFromDailyTask" it passes the int task id from the body to the
 * window's jump method.
 */
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using UnityEngine;

public class DailyTaskMediator : Mediator
{
    public const string NAME = "DailyTaskMediator";

    public DailyTaskMediator(object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    /// <summary>
    /// Returns null if the view component is not a DailyTaskWindow, and both notification handlers
    /// would then fail when they call it.
    /// </summary>
    public DailyTaskWindow getView()
    {
        return this.ViewComponent as DailyTaskWindow;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("LRefreshDailyTaskInfo");
        list.Add("LJumpOtherWindowFromDailyTask");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object obj = notification.Body;
        switch (name)
        {
            case "LRefreshDailyTaskInfo":
                getView().SetListData();
                break;
            case "LJumpOtherWindowFromDailyTask":
                getView().JumpToOtherWindow((int)obj);
                break;
        }
    }
}
