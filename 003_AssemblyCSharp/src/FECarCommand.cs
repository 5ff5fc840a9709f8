/*
 * Routes four PureMVC notifications to FECarProxy methods, keyed on the notification name. The
 * proxy is looked up once and cached on the first Execute. Names that match no case are ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
public class FECarCommand : SimpleCommand
{
    FECarProxy proxy;

    public override void Execute(INotification notification)
    {
        if (proxy == null)
        {
            proxy= Facade.RetrieveProxy(FECarProxy.NAME) as FECarProxy;
        }

        string notificationName = notification.Name;
        object obj = notification.Body;

        switch (notificationName) {
            case "s_FEChooseCar":
                // The body must be a boxed int here, or the unboxing cast throws.
                proxy.SChooseCar((int)obj);
                break;
            case "s_FECarInfo":
                proxy.SCarLeftTimeInfo();
                break;
            case "s_FECarPositionInfo":
                proxy.sFactionExpressCarInfo();
                break;
            case "s_FactionExpressEnter":
                proxy.SFactionExpressEnter();
                break;
            default:
                break;
        }
    }
}
