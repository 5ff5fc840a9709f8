/*
 * Connects AuctionWindow to the notification bus. It registers interest in the proxy's reply
 * notifications and two click notifications from the UI, then forwards each one to a method on the
 * window it wraps. Market-list replies go to the browse panel's methods and own-listing replies go
 * to the my-listings methods. A single take-back, a take-back-all and a successful sale all lead
 * to the same refresh of the player's own list.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class AuctionMediator : Mediator
    {
        public new const string NAME = "AuctionMediator";
        /// <summary>
        /// Returns null when the mediator was built with something other than an AuctionWindow, and
        /// every handler below would then throw.
        /// </summary>
        public AuctionWindow view
        {
            get
            {
                return ViewComponent as AuctionWindow;
            }
        }
        public AuctionMediator(object viewComponent)
            : base(NAME, viewComponent)
        {
        }

        /// <summary>
        /// Only names in this list are delivered to HandleNotification. Replies the proxy also
        /// sends, such as rContinueAuctionItem and rGetLastAuctionPrice, never reach this mediator.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            IList<string> list = new List<string>();
            list.Add("rAuctionSearchInfo");
            list.Add("rAuctionOnBuy");
            list.Add("ClickAuctionMainType");
            list.Add("ClickAuctionSubType");
            list.Add("rMyAuctionInfo");
            list.Add("rGetBackAuctionItem");
            list.Add("rAuctionOnSale");
			list.Add("rGetBackAllAuctionItem");
            return list;
        }

        public override void HandleNotification(INotification notification)
        {
			string name = notification.Name;
			object body = notification.Body;

            switch (name)
            {
                //////////////////////刷新拍卖界面数据
                case "rAuctionSearchInfo":
					view.setListData(body);
                    break;
                //////////////////////竞拍商品 
                case "rAuctionOnBuy":
					view.refreshList();
                    break;
                /////////////////////改变拍卖物品的大类型
                case "ClickAuctionMainType":
					view.OnChangeMainType(body);
                    break;
                 /////////////////////改变拍卖物品的小类型
                case "ClickAuctionSubType":
                    view.OnSubTypeClick();
                    break;
                 ///////////////////////设置拍卖信息   
                case "rMyAuctionInfo":
                    view.setMyListData(body);
                    break;
                ///////////////////////往背包里领取卖过的道具   
                case "rGetBackAuctionItem":
				// Stacked labels: these replies carry no body, and each one just refreshes the
				// player's own listing panel.
				case "rGetBackAllAuctionItem":
				case "rAuctionOnSale":

                    view.MyRefreshList();
                    break;

            }
        }


    }
}
