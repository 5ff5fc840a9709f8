using PureMVC.Patterns;
using AssemblyCSharp;

using Proto;

public class DailyTaskProxy : Proxy
{
    public static string NAME = "DailyTaskProxy";

    IConnection connection;

    public DailyTaskProxy()
        : base(NAME)
    {
        connection = ConnectionManager.getConnection("default");

        // Any reply on this message with error code 0 asks the view to rebuild the list from the
        // data already stored.
        MsgUtil.addEventListener("81401407", rDailyTaskInfo);
    }

    public void rDailyTaskInfo(object data)
    {
        if (((ByteCode)data).getErrorCode() == 0)
        {
            AppFacade.getInstance().SendNotification("LRefreshDailyTaskInfo");
        }
    }

    public void sGetDailyTaskInfo()
    {
        // A request with no body; the task states come back through the listener above.
        BaseCmd info = new BaseCmd(11401460);
        connection.sendMsg(info);
    }

    public void sGetDailyTaskReward(int id)
    {
        Proto11401461 info = new Proto11401461();
        info.id = id;
        connection.sendMsg(info);
    }
}
