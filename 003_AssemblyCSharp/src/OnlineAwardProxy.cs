using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Online-time award messages: the award state (11401301) and taking the award (11401302).
/// </summary>
public class OnlineAwardProxy : Proxy
{
	public static string NAME = "OnlineAwardProxy";
	private IConnection con;

	public OnlineAwardProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51401301", rGetOnlineAwardInfo);
		MsgUtil.addEventListener("51401302", rGetOnlineAward);
	}

	public void sGetOnlineAwardInfo()
	{
		con.sendMsg(new BaseCmd(11401301));
	}

	private void rGetOnlineAwardInfo(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
			SendNotification("rGetOnlineAwardInfo");
	}

	public void sGetOnlineAward()
	{
		con.sendMsg(new BaseCmd(11401302));
	}

	private void rGetOnlineAward(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
			SendNotification("rGetOnlineAward");
	}
}
