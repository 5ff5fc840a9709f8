/*
 * Routes client activity request notifications by name to ServingActivityProxy. The body is cast
 * per case: an int for opening an activity and for panel info, a Hashtable for award claims, and a
 * ToolVO for panic buys. Names not listed fall through without action.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using AssemblyCSharp;

public class ServingActivityCommand : SimpleCommand
{
    private ServingActivityProxy proxy;
    public ServingActivityCommand()
    {
        // The proxy is retrieved once here, so it has to be registered before this command runs.
        proxy = Facade.RetrieveProxy(ServingActivityProxy.NAME) as ServingActivityProxy;
    }

    override public void Execute(INotification notification)
    {
        string notiName = notification.Name;
        object notiBody = notification.Body;
        switch (notiName)
        {
            case "sOpenActivity":
                proxy.sOpenActivity((int)notiBody);
                break;
            case "sGetActivityAward":
                proxy.sDrawActivityAward(notiBody);
                break;
            case "sGetActivityPanelInfo":
                proxy.sGetAllActivityPanelInfo((int)notiBody);
                break;
            case "sPanicInfo":
                proxy.sPanicInfo();
                break;
            case "sPanicBuy":
                proxy.sPanicBuy(notiBody as ToolVO);
                break;
            case "sGetServerFlag":
                proxy.sGetServerFlag();
                break;
            case "askFlower":
                proxy.askFlower();
                break;
        }
    }
}
