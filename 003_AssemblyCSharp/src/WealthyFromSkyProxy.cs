/*
 * Sends the wealth info, rank and close requests as bare commands over the "default" connection
 * and registers handlers for four server message ids. The info reply, when its error code is 0, is
 * deserialized into WealthyData and announced with "r_GetWealthyInfo", which
 * WealthyFromSkyMediator turns into a view refresh. Replies with a non-zero error code are dropped
 * silently.
 */
using UnityEngine;
using PureMVC.Patterns;
using Proto;
using PureMVC.Interfaces;
using AssemblyCSharp;
public class WealthyFromSkyProxy:Proxy {
    public static string NAME = "WealthyFromSkyProxy";
    IConnection con;
    public WealthyFromSkyProxy() : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener ("50101101", rGetWealthyInfo);
        MsgUtil.addEventListener("80101101", IsShowIcon);
        MsgUtil.addEventListener("80101102", rGetNewInfo);
        MsgUtil.addEventListener("80101201", playEffect);
    }

    public void sGetWealthyInfo()
    {
        BaseCmd cmd = new BaseCmd(10101101);
        con.sendMsg(cmd);
    }
    public void sGetWealthyRank()
    {
        BaseCmd cmd = new BaseCmd(10101102);
        con.sendMsg(cmd);
    }
    public void sCloseWindow()
    {
        BaseCmd cmd = new BaseCmd(10101103);
        con.sendMsg(cmd);

    }
    private void rGetWealthyInfo(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
          Proto50101101 msgInfo= MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50101101)) as Proto50101101;
          // Both fields are replaced outright with the latest reply rather than merged.
          WealthyData.prizerList = msgInfo.rank_list;
          WealthyData.specialPrizerInfo = msgInfo.extra_awarder;
          // SpecialData changes only when an extra awarder is present, so without one it keeps its
          // previous value.
          if (WealthyData.specialPrizerInfo != null)
              WealthyData.SpecialData = WealthyData.specialPrizerInfo.role_shape;

          // The notification carries no body; listeners read WealthyData instead.
          AppFacade.getInstance().SendNotification("r_GetWealthyInfo");
        }
    }
    private void IsShowIcon(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
           
        }
    }
    private void playEffect(object bc)
    {
    }
    private void rGetNewInfo(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80101102 info=MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80101102)) as Proto80101102;
        }
    }
}
