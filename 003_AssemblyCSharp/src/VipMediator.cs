/*
 * Connects VipWindow to the VIP notifications: it registers eight names and passes each to a
 * window method, using the int body for changeVipType and the raw body for rGetFashion and
 * rGetVipPrice. rBuyVipCard is registered but does nothing. Names starting with "s" go to
 * VipCommand; this mediator takes the "r" names and changeVipType, which VipItem sends on a cell
 * click.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
public class VipMediator : Mediator
{
    public const string NAME = "VipMediator";
    public VipMediator(object viewComponent) : base(NAME, viewComponent) { }
    /// <summary>
    /// Every handler calls through getView, so the view component must be a VipWindow.
    /// </summary>
    public VipWindow getView() { return (ViewComponent as VipWindow); }
    public override IList<string> ListNotificationInterests()
    {
        List<string> notification = new List<string>();
        notification.Add("rVipInfo");
        notification.Add("rGetGifts");
        notification.Add("changeVipType");
        notification.Add("rBuyVipCard");
        notification.Add("rGetFashion");
        notification.Add("rUseFashion");
        notification.Add("rGetVipPrice");
            notification.Add("rGetGiftsError");
        return notification;
    }
    /// <summary>
    /// 处理事件消息
    /// </summary>
    /// <param name="notification">接受到的通知事件</param>
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        object data = notification.Body;
        switch (name)
        {
                case "rVipInfo":
                    getView().setVipInfo();
                    break;
                case "rGetGifts":
                    getView().flyImage();
                    break;
                case "rGetGiftsError":
                    getView().flyImage2();
                    break;
                case "rBuyVipCard":
                    break;
                case "changeVipType":
                    // The body must be a boxed int, as VipItem.onAllClick sends it; false is
                    // passed as changeInfo's second argument.
                    getView().changeInfo((int)data ,false);
                    break;
                case "rGetFashion":
                    getView().rGetFashion(data);
                    break;
                case "rUseFashion":
                    getView().rUseFashion();
                    break;
                case "rGetVipPrice":
                    getView().buyHandler(data);
                    break;
        }
    }
}
