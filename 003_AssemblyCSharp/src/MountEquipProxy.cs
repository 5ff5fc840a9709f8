/*
 * Sends mount equipment requests over the "default" connection and turns server replies into
 * PureMVC notifications. The constructor registers one handler per reply code, and each handler
 * returns early when the ByteCode carries a nonzero error code. Put-on and get-off replies send
 * the "sMountEquipPanelInfo" notification. The panel reply is unserialized and passed on as
 * "rMountEquipPanelInfo", which the mediator hands to the window.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

public class MountEquipProxy : Proxy
{
    public static new string NAME = "MountEquipProxy";

    private IConnection con;

    public MountEquipProxy() : base(NAME)
    {
        con = ConnectionManager.getConnection("default");
        MsgUtil.addEventListener("51400411", rEquipCompound);
        MsgUtil.addEventListener("51400412", rPutOnEquip);
        MsgUtil.addEventListener("51400413", rGetOffEquip);
        MsgUtil.addEventListener("51400414", rMountEquipPanelInfo);
    }

    private void rEquipCompound(object bc)
    {
        // The cast throws if bc is not a ByteCode; the error check runs before anything is
        // unserialized.
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        Proto51400411 result = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400411)) as Proto51400411;
        // Only result_id from the reply is passed on.
        AppFacade.getInstance().SendNotification("rEquipCompound", result.result_id);
    }

    private void rPutOnEquip(object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        AppFacade.getInstance().SendNotification("sMountEquipPanelInfo");
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MountEquip", 1, 1, null));
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("MECompound", 1, 2, null));
    }

    private void rGetOffEquip(object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        AppFacade.getInstance().SendNotification("sMountEquipPanelInfo");
    }

    private void rMountEquipPanelInfo(object bc)
    {
        if (((ByteCode)bc).getErrorCode() != 0)
            return;
        Proto51400414 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51400414)) as Proto51400414;
        AppFacade.getInstance().SendNotification("rMountEquipPanelInfo", msg);
    }

    // 代理发送信息
    internal void sMountEquipPanelInfo()
    {
        BaseCmd cmd = new BaseCmd(11400414);
        con.sendMsg<BaseCmd>(cmd);
    }

    internal void sPutOnEquip(object body)
    {
        Proto11400412 cmd = new Proto11400412();
        // The body must be a boxed int; any other type throws InvalidCastException at this
        // unboxing cast.
        cmd.item_index = (int)body;
        con.sendMsg<Proto11400412>(cmd);
    }

    internal void sGetOffEquip(object body)
    {
        Proto11400413 cmd = new Proto11400413();
        // Same rule as sPutOnEquip: the body must be a boxed int part number.
        cmd.part = (int)body;
        con.sendMsg<Proto11400413>(cmd);
    }

    internal void sEquipCompound(object body)
    {
        Proto11400411 cmd = new Proto11400411();
        // The as cast leaves pck_index null when the body is not a List<int>.
        cmd.pck_index = body as List<int>;
        con.sendMsg<Proto11400411>(cmd);
    }
}
