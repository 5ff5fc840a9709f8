/*
 * A PureMVC mediator bound to FERankWindow that lists no notification interests, so PureMVC routes
 * it nothing; HandleNotification only reads the name and body and acts on neither.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Proto;

public class FERankMediator : Mediator
{
    public const string NAME = "FERankMediator";
    public FERankMediator(object viewComponent) :base(NAME,viewComponent)
    {

    }

    public FERankWindow GetView()
    {
        return this.ViewComponent as FERankWindow;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string type = notification.Name;
        object body = notification.Body;
    }
}
