/*
 * Routes wing requests to WingProxy: the constructor looks the proxy up once, and Execute picks
 * the send method by notification name and passes the body on.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
    public class WingCommand: SimpleCommand
    {
        private WingProxy proxy;
        public WingCommand()
        {
            proxy = Facade.RetrieveProxy(WingProxy.NAME) as WingProxy;
        }

        public override void Execute(INotification notification)
        {
            object data = notification.Body;
            string type = notification.Name;
            switch (type)
            {
                case "S_GetWingInfo":
                    proxy.sGetWingInfo();
                    break;
                case "S_LvlUpWing":
                    proxy.sLvlUpWing(data);
                    break;
                case "S_ChangeWing":
                    // The body must be a boxed int here; any other type makes the cast throw.
                    proxy.sChangeWing((int)data);
                    break;
            }
        }
    }
}
