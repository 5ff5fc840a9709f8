using System.Collections;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Online-time award messages: the award state (11401301) and taking the award (11401302). The
/// state (time left to the next award, awards waiting) comes in the push 81401301 and in the reply
/// to taking one; it goes out as "onlineAwardNoti", the main window's icon and the open window
/// show it.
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
		MsgUtil.addEventListener("81401301", rOnlineAwardState);
	}

	public void sGetOnlineAwardInfo()
	{
		con.sendMsg(new BaseCmd(11401301));
	}

	// The reply has no body (the message assembly has no Proto51401301): the state follows as 81401301.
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
		{
			Proto51401302 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401302)) as Proto51401302;
			SendNotification("rGetOnlineAward");
			onlineAwardNoti(msg.left_time, msg.award_num);
		}
	}

	private void rOnlineAwardState(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto81401301 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto81401301)) as Proto81401301;
			onlineAwardNoti(msg.left_time, msg.award_num);
		}
	}

	// The keys AwardPanel.onlineAwardNoti reads.
	private void onlineAwardNoti(int leftTime, int awardNum)
	{
		Hashtable info = new Hashtable();
		info["left_time"] = leftTime;
		info["award_num"] = awardNum;
		SendNotification("onlineAwardNoti", info);
	}
}
