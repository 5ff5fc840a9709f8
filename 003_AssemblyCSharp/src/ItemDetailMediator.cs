/*
 * Mediator for the item detail window, registered under "ItemDetailMediator" and exposing its view
 * component as an ItemDetailWindow. It subscribes to fifteen auction, shop, mail, pack, equip and
 * mall notifications. Each case in HandleNotification ends in break, so none of them changes the
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ItemDetailMediator : Mediator
{
    /// <summary>
    /// Declared with new to hide the base Mediator's NAME; the constructor passes it to the base,
    /// so the mediator is registered under this value.
    /// </summary>
    public new const string NAME = "ItemDetailMediator";

    public ItemDetailMediator(object viewComponent):base(NAME,viewComponent)
    {
    }

    /// <summary>
    /// Yields null when the view component is not an ItemDetailWindow.
    /// </summary>
    public ItemDetailWindow view{
        get{
            return ViewComponent as ItemDetailWindow;
        }
    }

    /// <summary>
    /// A notification missing from this list never reaches HandleNotification, so a new case below
    /// also needs its name added here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        var notifyList = new List<string>();
        notifyList.Add("rAuctionOnSale");
        notifyList.Add("rAuctionOnBuy");
        notifyList.Add("rContinueAuctionItem");
        notifyList.Add("rGetBackAuctionItem");
        notifyList.Add("rSellItem");
        notifyList.Add("rShopBuy");
        notifyList.Add("rBuyback");
        notifyList.Add("rDropPackItem");
        notifyList.Add("rGetonEquip");
        notifyList.Add("rGetoffEquip");
        notifyList.Add("sPutItemInMail");
        notifyList.Add("rExUpgradeEquip");        
        notifyList.Add("rUsePackItem");
        notifyList.Add("rMallPresent");
        notifyList.Add("rMallBuy");
        return notifyList;
    }
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        var body = notification.Body;
        switch(name){
            case "rAuctionOnSale":
                break;
            case "rAuctionOnBuy":
                break;
            case "rContinueAuctionItem":
                break;
            case "rGetBackAuctionItem":
                break;
            case "rSellItem":
                break;
            case "rShopBuy":
                break;
            case "rBuyback":
                break;
            case "rDropPackItem":
                break;
            case "rGetonEquip":
                break;
            case "rGetoffEquip":
                break;
            case "rExUpgradeEquip":
                break;
            case "rUsePackItem":
                break;
            case "sPutItemInMail":
                break;
            case "rMallPresent":
                break;
			case "rMallBuy":
                break;
        }
    }
}
