/*
 * PureMVC mediator that relays mount replies to the mount window. It subscribes to the listed
 * notifications and hands each body to the matching MountWindow method. The two view accessors
 * cast the same ViewComponent, so each returns null unless the component is of its type.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MountMediator : Mediator
{
    public new const string NAME = "MountMediator";
    public MountMediator(System.Object viewComponent)
        : base(NAME, viewComponent)
    {

    }

    public MountWindow getView()
    {
        return ViewComponent as MountWindow;
    }

	public MountIllusionWindow mountIllusionWindow
	{
		get{
			return ViewComponent as MountIllusionWindow;
		}
	}

    public override IList<string> ListNotificationInterests()
    {
        // Only names listed here reach HandleNotification, so a case added below also needs its
        // name added here.
        IList<string> list = new List<string>();
        list.Add("rGetMountInfo");
        list.Add("rSitonMount");
        list.Add("rGetOffMount");
        list.Add("rChooseMount");
        list.Add("rMountEvolution");
        list.Add("UpdateMoney");
        list.Add("R_PANEL_MONEY");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        System.Object data = notification.Body;

        switch (name)
        {
            case "rGetMountInfo":
                // Bodies are cast with as, so a body of another type reaches the panel as null.
                getView().mountPanel.setData(data as MountInfoVO);
                break;
			case "rSitonMount":
                getView().mountPanel.rSitOnMount();
                break;
            case "rGetOffMount":
                 getView().mountPanel.rGetOffMount();
                break;
            case "rChooseMount":
                // Shows a localized alert before the shape view is refreshed.
                OperateAlert.getInstance().show(LanUtil.getValue("104900"));
                getView().mountPanel.rHuanxing();
                break;
            case "rMountEvolution":
                getView().mountPanel.returnEvolution(data as Proto.Proto51400402);
                break;
            case "UpdateMoney":
                getView().mountPanel.setMoneyLabel();
                break;
            case "R_PANEL_MONEY":
                getView().setPanelMoney(data as Proto.Proto51400152);
                break;
        }
    }
}
