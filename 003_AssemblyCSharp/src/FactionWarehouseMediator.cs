/*
 * Connects the FactionWarehouse view to PureMVC notifications. It declares the names it listens
 * for and forwards each handled name, with its body cast where needed, to the matching view
 * method.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 仓库界面中介
/// </summary>
public class FactionWarehouseMediator : Mediator
{
    public FactionWarehouseMediator(object viewComponent) : base(NAME, viewComponent) { }

    /// <summary>
    /// Only names returned here reach HandleNotification; listed names without a case there have no
    /// effect.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add("warehouseItemInitFinish");
        list.Add("packListItemInitFinish");
        list.Add("rSortWarehouse");
        list.Add("rGetPackInfo");
        list.Add("sortTreasureStock");
        list.Add("RefreshPackItem");
        list.Add("rGetFactionWarehouseInfo");
        list.Add("rTakeOutFactionWarehouse");
        return list;
    }


    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        switch (name)
        {
            case "rGetFactionWarehouseInfo":
                // The body is cast with as, so a body of any other type arrives as null.
                view.rGetFactionWarehouseInfo(body as Proto.Proto50100801);
                break;
            
            case "warehouseItemInitFinish":
                view.FactionWarehouseInitFinish();
                break;
            case "packListItemInitFinish":
                view.PackInitFinsh();
                break;
            case "rGetPackInfo":
                view.sortPack();
                break;
            case "RefreshPackItem":
                view.updateItems(body as UpdateVO);
                break;
            case "rTakeOutFactionWarehouse":
                view.refreshLeftTimes();
                break;
        }
    }

    /// <summary>
    /// 视图
    /// </summary>
    public FactionWarehouse view
    {
        // Cast on each access; yields null if the component is not a FactionWarehouse.
        get { return ViewComponent as FactionWarehouse; }
    }

    /// <summary>
    /// Registration name passed to the base constructor, hiding the base NAME.
    /// </summary>
    public new const string NAME = "FactionWarehouseMediator";
}
