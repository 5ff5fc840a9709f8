/*
 * Connects a PeakVSWindow to PureMVC notifications. It forwards team info, division, scheme-list
 * and other-player info replies to the window, and destroys the window when the scene changes.
 */
using System;
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;

public class PeakVSMediator : Mediator
{
    public new const string NAME = "PeakVSMediator";

    public PeakVSMediator(System.Object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    /// <summary>
    /// Returns null when the view component is not a PeakVSWindow, and every handler would then
    /// throw.
    /// </summary>
    public PeakVSWindow view
    {
        get
        {
            return ViewComponent as PeakVSWindow;
        }
    }

    override public IList<string> ListNotificationInterests()
    {
        // Only these five names reach HandleNotification; any other name sent is never delivered
        // here.
        IList<string> lst = new List<string>();
        lst.Add("rPeakMyTeamInfo");
        lst.Add("rPeakDivisionInfo");
        lst.Add("rPeakVsSchemeList");
        lst.Add("rSceneChanged");
        lst.Add("rGetOtherInfo");
        
        return lst;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object data = notification.Body;
        switch (name)
        {            
            case "rPeakMyTeamInfo":
                // Each body is cast with "as", so a body of the wrong type reaches the window as
                // null.
                view.setTeamInfo(data as Proto50101501);
                break;
            case "rPeakDivisionInfo":
                view.setOtherTeam(data as Proto50101509);
                break;
            case "rPeakVsSchemeList":
                view.setSchemeList(data as Proto50101516);
                break;
            case "rGetOtherInfo":
                view.setModelInfo(data as Proto50100156);
                break;
            case "rSceneChanged":
                view.destroy();
                break;
        }
    }
}
