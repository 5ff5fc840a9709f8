/*
 * Routes the boss notifications whose names start with "s" to BossProxy. Execute fetches the proxy
 * once and caches it in a field. It then picks the proxy call by notification name and unboxes the
 * body to the type that call takes: an int, a Hashtable or a bool. Names missing from the switch
 * are ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BossCommand : SimpleCommand
{
    private BossProxy proxy;
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        string name = notification.Name;
        object body = notification.Body;
        if (proxy == null)
            proxy = Facade.RetrieveProxy(BossProxy.NAME) as BossProxy;
        switch (name)
        {
            case "sBossData":
                proxy.sBossData((int) body);
                break;
            case "sEnterBossPage":
                proxy.sEnterBossPage();
                break;
            case "sRefreshPage":
                proxy.TestRefresh();
                break;
            case "sEnterScene":
                proxy.sEnterScene((System.Collections.Hashtable)body);
                break;
            case "sCreatePanel":
                proxy.sCreatePanel((bool)body);
                break;
            case "sOwnerPanel":
                // "sOwnerPanel" goes to sScenePanel, whose bool either shows or removes the scene
                // panel.
                proxy.sScenePanel((bool)body);
                break;
        }
    }
}
