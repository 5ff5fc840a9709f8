/*
 * Dispatches shop notifications to ShopProxy by name, casting each body to the type its proxy
 * method takes; unmatched names do nothing. The proxy is fetched once when the command is built,
 * so ShopProxy must already be registered under ShopProxy.NAME.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace AssemblyCSharp
{
    public class ShopCommand : SimpleCommand
    {
        private ShopProxy proxy;

        public ShopCommand()
        {
            proxy = Facade.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
        }
        public override void Execute(INotification notification)
        {
            object body = notification.Body;
            switch (notification.Name)
            {
                case ("sGetShopInfo"):
                    // The (int) casts unbox the body, so senders must pass a boxed int (as
                    // PointsShopWindow does with int.Parse); any other body type throws
                    // InvalidCastException.
                    proxy.sGetShopInfo((int)body);
                    break;
                case ("sShopBuy"):
                    proxy.sShopBuy(body);
                    break;
                case ("sBuyback"):
                    proxy.sBuyback((int)body);
                    break;
                case ("sBuybackList"):
                    proxy.sBuybackList();
                    break;
                case ("sGetNpcShopInfo"):
                    proxy.sGetNpcShopInfo((int)body);
                    break;
                case ("sBuyNpcShopItem"):
                    proxy.sBuyNpcShopItem(body);
                    break;
                case ("sShopItemPrice"):
                    proxy.sMallItemPrice((string)body);
                    break;
                case ("sFactionSiegeBuy"):
                    proxy.sFactionSiegeBuy(body);
                    break;
            }
        }
    }
}
