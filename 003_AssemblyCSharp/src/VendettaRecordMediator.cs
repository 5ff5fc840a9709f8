/*
 * Connects VendettaRecordWindow to PureMVC notifications: it listens only for
 * 'rGetVendettaRecordInfo' and passes that notification's body to the window's SetData. The window
 * registers it on start and removes it by NAME in destroy.
 */
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections;
using AssemblyCSharp;

/// <summary>
/// 仇人查看器
/// </summary>
public class VendettaRecordMediator:Mediator
{
    public const string NAME = "VendettaRecordMediator";

    public VendettaRecordMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public VendettaRecordWindow getView()
    {
        return ViewComponent as VendettaRecordWindow;
    }

    public override IList<string> ListNotificationInterests()
    {
        var ret = new List<string>();
        ret.Add("rGetVendettaRecordInfo");
        return ret;
    }

    override public void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        switch (name)
        {
            case "rGetVendettaRecordInfo":
                getView().SetData(body);
                break;
        }
    }
}
