/*
 * Sends the requests for another player's pet/mount data and full info over the default
 * connection, using the role id and query types held in OtherPlayerData. Successful replies are
 * turned into the notifications that the info mediator handles. Replies with a nonzero error code
 * are dropped and raise no notification.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using AssemblyCSharp;
using Proto;

/// <summary>
/// 其他玩家信息 proxy
/// </summary>
public class OtherPlayerInforProxy : Proxy
{

    public static string NAME = "otherPlayerInforProxy";

    private IConnection con;

    public OtherPlayerInforProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        // Listeners are keyed by reply message id; each reply body is deserialized into its
        // matching Proto50100 type.
        MsgUtil.addEventListener("50100031", rOtherPetInfo);
        MsgUtil.addEventListener("50100156", rOtherInfo);
    }

    public void sOtherPetInfo(object data)
    {
        Proto10100031 vo = new Proto10100031();
        vo.role_id = OtherPlayerData.currentWantLookRoleID;
        vo.beast_id = 0;
        vo.query_type = OtherPlayerData.lookType;
        con.sendMsg(vo);
    }

    private void rOtherPetInfo(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto50100031 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100031)) as Proto50100031;
            AppFacade.getInstance().SendNotification("rOtherPetMountInfo", msg);
        }
    }

    public void sOtherInfo()
    {
        Proto10100156 vo = new Proto10100156();
        vo.role_id = OtherPlayerData.currentWantLookRoleID;
        vo.op_type = OtherPlayerData.op_Type;
        con.sendMsg(vo);
    }

    private void rOtherInfo(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto50100156 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50100156)) as Proto50100156;
            AppFacade.getInstance().SendNotification("rGetOtherInfo", msg);
        }
    }
}
