/*
 * Routes PureMVC notifications for the faction shop to a FactionShopWindow.
 * ListNotificationInterests names the eight notifications it handles, and HandleNotification casts
 * each body to the type the matching window method takes, such as a Hashtable for
 * rGetFactionShopInfo, a string id for initFactionShopItem and an int for onBagSelected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class FactionShopMediator : PureMVC.Patterns.Mediator
{
    public new const string NAME = "FactionShopMediator";
    public FactionShopMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public FactionShopWindow view
    {
        // as gives null when the view component is not a FactionShopWindow.
        get { return this.ViewComponent as FactionShopWindow; }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notifyList = new List<string>();
        notifyList.Add("rGetFactionShopInfo");
        notifyList.Add("initFactionShopItem");
        notifyList.Add("rGetPackInfo");
        notifyList.Add("rPackSort");
        notifyList.Add("RefreshPackItem");
        notifyList.Add("UpdateMoney");
        notifyList.Add("onBagSelected");
        notifyList.Add("packListItemInitFinish");
        return notifyList;
    }

    public override void HandleNotification(INotification notification)
    {
        string notifyName = notification.Name;

        object body = notification.Body;

        // A body of the wrong type makes the direct casts throw, while for RefreshPackItem the as
        // cast passes null to updateItems instead.
        switch (notifyName)
        {
            case "rGetFactionShopInfo":
                view.returnLeftCount((Hashtable)body);
                break;
            case "initFactionShopItem":
                view.returnInitItem((String)body);
                break;
            case "rGetPackInfo":
                view.rGetPackInfo();
                break;
            case "rPackSort":
                view.rPackSort();
                break;
            case "RefreshPackItem":
                view.updateItems(body as UpdateVO);
                break;
            case "UpdateMoney":
                view.updateMoney();
                break;
            case "onBagSelected":
                view.updateSale((int)body);
                break;
            case "packListItemInitFinish":
                view.listItemInitOver();
                break;
        }
    }
}
