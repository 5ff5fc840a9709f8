/*
 * Handles the network side of daily tasks. Two methods send requests on the default connection.
 * rDailyTaskInfo handles the server's task-state message by storing the sorted list in the
 * DailyTaskUtil singleton and announcing a refresh.
 */
using System.Collections.Generic;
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

        // The task states the server pushes; with error code 0 they replace the stored list and the
        // view rebuilds from it.
        MsgUtil.addEventListener("81401407", rDailyTaskInfo);
    }

    public void rDailyTaskInfo(object data)
    {
        if (((ByteCode)data).getErrorCode() == 0)
        {
            Proto81401407 msg = MsgUtil.unSerialize(((ByteCode)data).getBody(), typeof(Proto81401407)) as Proto81401407;
            // Each record becomes a DailyTaskVO. The list is sorted before being stored as
            // objects, so readers of voList see claimable tasks first and expired ones last.
            List<DailyTaskVO> list = msg.record_list.ConvertAll(DailyTaskUtil.CreateObjectWithProtoDailyRecord);
            DailyTaskUtil.SortList(list);
            DailyTaskUtil.GetInstance().voList = list.ConvertAll(vo => (object)vo);
            AppFacade.getInstance().SendNotification("LRefreshDailyTaskInfo");
        }
    }

    public void sGetDailyTaskInfo()
    {
        // The info request carries only its command number and no body.
        BaseCmd info = new BaseCmd(11401460);
        connection.sendMsg(info);
    }

    public void sGetDailyTaskReward(int id)
    {
        // The claim request carries the task id whose reward is wanted.
        Proto11401461 info = new Proto11401461();
        info.id = id;
        connection.sendMsg(info);
    }
}
