/*
 * Routes the two AIFuBen request notifications to AIFuBenProxy. The proxy is looked up on first
 * use and cached in a field. The notification body must be a boxed int, or the cast throws.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class AIFuBenCommand:SimpleCommand
{

    private AIFuBenProxy proxy = null;
    public override void Execute(INotification notification)
    {
        object body=notification.Body;
        string name=notification.Name;
        if (proxy == null)
        {
            // The `as` cast leaves proxy null if the registered proxy is not an AIFuBenProxy. Each
            // case below would then throw.
            proxy = Facade.RetrieveProxy(AIFuBenProxy.NAME) as AIFuBenProxy;
        }
        switch (name)
        {
            case AIFuBenProxy.S_AIFUBEN_INFO:
                proxy.sGetPanelInfo((int)body);
                break;
            case AIFuBenProxy.S_AIFUBEN_SINGLE:
                proxy.sEnterSigle((int)body);
                break;
            
        }
    }
  
}
