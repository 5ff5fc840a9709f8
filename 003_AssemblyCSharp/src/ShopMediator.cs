/*
 * Connects ShopWindow to facade notifications. ListNotificationInterests names the notifications
 * it wants, and HandleNotification forwards each one to the matching ShopWindow method, passing
 * the body where the method needs it. List replies from ShopProxy and bag and money events all
 * reach the window through this path.
 */
using AssemblyCSharp;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ShopMediator : Mediator
{
    public const string NAME = "ShopMediator";

    public ShopMediator(object viewComponent) : base("ShopMediator", viewComponent)
    {
    }

    /// <summary>
    /// Only notifications named here are delivered to HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("rGetShopInfo");
        list.Add("rBuybackList");
        list.Add("rBuybackOtherList");
        list.Add("UpdateMoney");
        list.Add("rPackSort");
        list.Add("RefreshPackItem");
        list.Add("UpdateMoney");
        list.Add("onBagSelected");
        list.Add("packListItemInitFinish");
        list.Add("rBuyNpcShopItem");
        return list;
    }

    /// <summary>
    /// "rGetShopInfo" and "rBuybackOtherList" both only replace the list, while "rBuybackList" also
    /// switches the window to the buyback tab. Names that match no branch are ignored.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        string notificationName = name;
        if (notificationName != null)
        {
            if (!(notificationName == "rGetShopInfo"))
            {
                if (notificationName == "rBuybackList")
                {
                    this.view.rBuyBackList(body);
                    return;
                }
                if (notificationName == "rBuybackOtherList")
                {
                    this.view.setListData(body);
                    return;
                }
                if (notificationName == "UpdateMoney")
                {
                    this.view.setMoney();
                    return;
                }
                if (notificationName == "rGetPackInfo")
                {
                    this.view.rGetPackInfo();
                    return;
                }
                if (notificationName == "rPackSort")
                {
                    this.view.rPackSort();
                    return;
                }
                if (notificationName == "RefreshPackItem")
                {
                    this.view.updateItems(body as UpdateVO);
                    return;
                }
                if (notificationName == "onBagSelected")
                {
                    // The body is unboxed to int; any other body type throws.
                    this.view.updateSale((int)body);
                    return;
                }
                if (notificationName == "packListItemInitFinish")
                {
                    this.view.listItemInitOver();
                    return;
                }
                if (!(notificationName == "rBuyNpcShopItem"))
                {
                    return;
                }
                this.view.UpdateShopItem(body);
            }
            else
            {
                this.view.setListData(body);
            }
        }
    }

    /// <summary>
    /// Resolved from the view component on each access; null if the component is not a ShopWindow.
    /// </summary>
    public ShopWindow view
    {
        get
        {
            return (base.ViewComponent as ShopWindow);
        }
    }
}
