/// <summary>
/// PureMVC command that forwards mount requests to MountProxy according to the notification name.
/// It casts the body to the argument that each proxy call expects.
/// </summary>
public class MountCommand : PureMVC.Patterns.SimpleCommand
{
    private MountProxy proxy;

    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        object data = notification.Body;
        string name = notification.Name;

        // The proxy is looked up once and then cached on this command instance.
        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(MountProxy.NAME) as MountProxy;
        }

        // Names that match no case fall through and nothing happens.
        switch (name)
        {
            case "sGetMountInfo":
                proxy.sMountInfo();
                break;
            case "sSitonMount":
                proxy.sSitonMount();
                break;
            case "sGetOffMount":
                proxy.sGetoffMount();
                break;
            case "sChooseMount":
                // The body must be a boxed int here, because unboxing any other type throws
                // InvalidCastException.
                proxy.sChooseMount((int)data);
                break;
            case "sMountEvolution":
                proxy.sMountEvolution((int)data);
                break;
            case "S_PANEL_MONEY":
                proxy.sPanelMoney((Proto.Proto11400152)data);
                break;
			case "sGetMounIllusion":
			proxy.sGetMountIllusionInfo();
				break;
			case "sSelectMountIllusion":
				proxy.sSelectMountIllusion((int)data);
				break;
			case "sRelieveMountIllusion":
				proxy.sRelieveMountIllusion();
				break;
        }

    }
}
