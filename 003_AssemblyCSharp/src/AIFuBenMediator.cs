/*
 * Binds an AIFuBenWindow to PureMVC notifications. R_AIFUBEN_INFO makes the window refresh itself
 * through setData, "rSceneChanged" makes it destroy itself, and other names are ignored.
 */
using System;
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections;
public class AIFuBenMediator : Mediator
{
    public new const string NAME = "AIFuBenMediator";

    public AIFuBenMediator(System.Object viewComponent)
        : base(NAME, viewComponent)
    {
    }
    #region 属性

    /// <summary>
    /// Uses an `as` cast, so this is null when the view component is not an AIFuBenWindow. Both
    /// notification cases would then throw.
    /// </summary>
    public AIFuBenWindow view
    {
        get { return (ViewComponent as AIFuBenWindow); }
    }

    #endregion
    public override IList<String> ListNotificationInterests()
    {
        List<String> list = new List<String>();
        list.Add(AIFuBenProxy.R_AIFUBEN_INFO);
        list.Add("rSceneChanged");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        String name = notification.Name;
        System.Object body = notification.Body;
        switch (name)
        {
            case AIFuBenProxy.R_AIFUBEN_INFO:
                
                view.setData();
                break;
            case "rSceneChanged":
                view.destroy();
                break;
            default:
                break;
        }
    }
}
