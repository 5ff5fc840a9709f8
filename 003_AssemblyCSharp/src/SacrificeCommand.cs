/*
 * Passes two sacrifice notifications on to SacrificePorxy: a ball-info request carrying an int
 * index, and a sacrifice request carrying a SacrificeSendVO.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class SacrificeCommand : SimpleCommand
{
    private SacrificePorxy proxy;
    public override void Execute(INotification notification)
    {
        if (proxy == null)
        {
            // The proxy is looked up on the first Execute and reused after that.
            proxy = Facade.RetrieveProxy(SacrificePorxy.NAME) as SacrificePorxy;
        }

        string name = notification.Name;
        object body = notification.Body;

        switch (name)
        {
            case "sSacrificeBallInfoReq":
                proxy.sBallInfo((int)body);
                break;

            case "sSacrificeResultInfoReq":
                proxy.sBallSacrifice(body as SacrificeSendVO);
                break;

            default:
                break;

        }
    }

}
