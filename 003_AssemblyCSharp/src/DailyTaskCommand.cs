/*
 * Routes daily-task notifications to the proxy. "SGetDailyTaskInfo" requests the task list, and
 * "SGetDailyTaskReward" claims the reward for the int task id in the body; other names are
 * ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class DailyTaskCommand : SimpleCommand
{
    private DailyTaskProxy proxy;
    public override void Execute(INotification notification)
    {
        if (proxy == null)
        {
            // The proxy is looked up on the first Execute and cached for later calls.
            proxy = Facade.RetrieveProxy(DailyTaskProxy.NAME) as DailyTaskProxy;
        }
        string name = notification.Name;
        object obj = notification.Body;
        switch (name)
        {
            case "SGetDailyTaskInfo":
                proxy.sGetDailyTaskInfo();
                break;
            case "SGetDailyTaskReward":
                proxy.sGetDailyTaskReward((int)obj);
                break;
            default:
                break;
        }
    }
}
