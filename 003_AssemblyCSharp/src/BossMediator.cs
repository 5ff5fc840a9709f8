/*
 * Connects BossMainWindow to PureMVC notifications. It registers interest in six names and
 * forwards each to the window method that handles it, unboxing the body to the type that method
 * expects.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;

public class BossMediator : Mediator
{
    public new const string NAME = "BossMediator";
    public BossMediator(object viewComponent) : base(BossMediator.NAME, viewComponent)
    {
   
    }

    /// <summary>
    /// Null if the view component passed to the constructor is not a BossMainWindow.
    /// </summary>
    public BossMainWindow view { get { return ViewComponent as BossMainWindow; } }
    // override this method to specify your interest list
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rMemberManager");
        list.Add("rBossData");
        list.Add("rEnterBossPage");
        list.Add("rEnterOtherPage");
        list.Add("rRefreshPage");
        list.Add("showBossModel");
        return list;
    }
    // handle notification by yourself here
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        switch(name)
        {
            case "rMemberManager":
                view.rMemberList((Hashtable)body);
                break;
            case "rBossData":
                view.rBossData((int)body);
                break;
            case "rEnterBossPage":
                view.rEnterBossPage((Hashtable)body);
                break;
            // rEnterOtherPage shares the rEnterBossPage handler, so its body must also be a
            // Hashtable with an int "floor".
            case "rEnterOtherPage":
                view.rEnterBossPage((Hashtable)body);
                break;
            case "rRefreshPage":
                view.rRefreshPage((Hashtable)body);
                break;
            case "showBossModel":
                view.showBossModel();
                break;
           
        }
    }
}
