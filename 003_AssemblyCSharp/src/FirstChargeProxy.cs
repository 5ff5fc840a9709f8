/*
 * Talks to the server for the first-charge module. Two request methods send info and award
 * requests. Their replies, plus three further codes that no method here requests, are turned into
 * facade notifications or UI actions. Every handler acts only when the error code is zero.
 */
using System.Collections;
using AssemblyCSharp;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Description： 首次充值模块   数据代理
/// </summary>
public class FirstChargeProxy : Proxy
{
    public static string NAME = "FirstChargeProxy";

    private IConnection con;

    public FirstChargeProxy()
        : base(NAME)
    {
        con = ConnectionManager.getConnection();

        // The 514... codes answer the 114... requests below. The 814... codes are not requested
        // anywhere in this class.
        MsgUtil.addEventListener("51401801", rGetChargeInfo);
        MsgUtil.addEventListener("51401802", rGetChargeAward);
        MsgUtil.addEventListener("81401801", GetIconStatue);
        MsgUtil.addEventListener("81401802", GetAwardStatue);
        MsgUtil.addEventListener("81401806", rOpenFirstChargeWindow);
    }

    /// <summary>
    /// 领取信息
    /// </summary>
    public void sGetChargeInfo()
    {
        BaseCmd bc = new BaseCmd(11401801);
        con.sendMsg(bc);
    }

    private void rGetChargeInfo(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto51401801 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51401801)) as Proto51401801;
            // Repackages the reply into a Hashtable keyed "weapon", "hasAward" and "award".
            // FirstChargeMediator passes this table unchanged to FirstChargeWindow.SetData.
            Hashtable hash = new Hashtable();
            hash["weapon"] = data.display_item;
            hash["hasAward"] = data.has_awards;
            hash["award"] = data.awards_item;
            AppFacade.getInstance().SendNotification("rGetChargeInfo", hash);
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void sGetChargeAward()
    {
        BaseCmd bc = new BaseCmd(11401802);
        con.sendMsg(bc);
    }

    private void rGetChargeAward(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            AppFacade.getInstance().SendNotification("RGetChargeAward");
        }
    }

    private void GetIconStatue(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto81401801 data = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto81401801)) as Proto81401801;
            // A non-zero is_start turns the "FirstCharge" entry on, and zero turns it off. The raw
            // value is also forwarded as "ChargeStatue".
            MainWinUtil.OpenFunction("FirstCharge", data.is_start != 0 ? true : false);
            AppFacade.getInstance().SendNotification("ChargeStatue", data.is_start);
        }
    }

    private void rOpenFirstChargeWindow(object evt)
    {
        // The window is opened only while NewBieOpenIconWindow is not showing, so it does not
        // stack on top of that window.
        if (((ByteCode)evt).getErrorCode() == 0 && !NewBieOpenIconWindow.isShow)
        {
            AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("FirstCharge", 0, 0, null));
        }
    }

    private void GetAwardStatue(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            AppFacade.getInstance().SendNotification("HasChargeAward");
        }
    }


}
