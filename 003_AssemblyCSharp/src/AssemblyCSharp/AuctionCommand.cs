/*
 * Routes outgoing auction requests to the shared AuctionProxy: each listed notification name is
 * handed, with its body, to the proxy's send method of the same name. The proxy is looked up from
 * the facade in the constructor, so it must be registered before this command is built. Names not
 * listed fall through the switch and are ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class AuctionCommand : SimpleCommand
    {
        private AuctionProxy proxy;
        public AuctionCommand() : base()
        {
            proxy = Facade.RetrieveProxy(AuctionProxy.NAME) as AuctionProxy;
        }
        public override void Execute(INotification notification)
        {
            object data = notification.Body;

            switch (notification.Name)
            {
                ////////////////////////////刷新拍卖数据
                case "sAuctionSearchInfo":
                    proxy.sAuctionSearchInfo(data);
                    break;
                //////////////////拍卖物品
                case "sAuctionOnSale":
                    proxy.sAuctionOnSale(data);
                    break;
                //////////////////竞拍物品
                case "sAuctionOnBuy":
                    proxy.sAuctionOnBuy(data);
                    break;
               ///////////////////获取自已的拍卖物品
                case "sMyAuctionInfo":
                    // Unboxing cast: the body must be a boxed int, here the page index; a null
                    // body throws NullReferenceException and any other type throws
                    // InvalidCastException.
                    proxy.sMyAuctionInfo((int)data);
                    break;
                ///////////////////撤回自己的拍卖品
                case "sGetBackAuctionItem":
                    // Same unboxing rule; the int is the market_index of the listing to take back.
                    proxy.sGetBackAuctionItem((int)data);
                    break;
                ///////////////////续拍
                case "sContinueAuctionItem":
                    proxy.sContinueAuctionItem(data);
                    break;
                case "sGetLastAuctionPrice":
                    proxy.sGetLastAuctionPrice(data);
                    break;
				case "sGetBackAllAuctionItem":
					// Takes no body; the notification's payload is ignored.
					proxy.sGetBackAllAuctionItem();
					break;
            }
        }
    }
}
