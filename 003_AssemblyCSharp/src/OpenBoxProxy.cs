using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Proxy for the lucky-chest (open-box) activity, ids 114021xx; the activity's state goes into
/// OpenBoxData.
/// </summary>
public class OpenBoxProxy : Proxy
{
	public static string NAME = "OpenBoxProxy";
	private IConnection con;
	// Draw type of the single draw waiting for its reply.
	private int drawType = -1;
	private int activityId;

	public OpenBoxProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51402101", rInfo);
		MsgUtil.addEventListener("51402102", rReward);
		MsgUtil.addEventListener("51402103", rReward2);
		MsgUtil.addEventListener("51402104", rMultiReward);
	}

	public void sInfo(int activity_id)
	{
		activityId = activity_id;
		Proto11402101 msg = new Proto11402101();
		msg.activity_id = activity_id;
		con.sendMsg(msg);
	}

	private void rInfo(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto51402101 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51402101)) as Proto51402101;
			OpenBoxData data = OpenBoxData.getInstance();
			data.begin_tick = msg.begin_tick;
			data.end_tick = msg.end_tick;
			data.state = msg.state;
			data.rank = msg.rank;
			data.score = msg.score;
			data.used_gold = msg.used_gold;
			data.attend_score = msg.attend_score;
			data.per_gold = msg.per_gold;
			data.gold_times = msg.gold_times;
			data.left_free_tick = msg.left_free_tick;
			data.left_activity_tick = msg.left_activity_tick;
			data.prize_pool = msg.prize_pool;
			data.item_list = msg.item_list;
			SendNotification("R_OPENBOX_INFO");
		}
	}

	/// <summary>One draw: type 1 is the free draw, 0 a gold draw.</summary>
	public void sReward(int activity_id, int type)
	{
		drawType = type;
		Proto11402102 msg = new Proto11402102();
		msg.activity_id = activity_id;
		msg.type = type;
		con.sendMsg(msg);
	}

	/// <summary>A failed draw leaves click_type at -1, so the window only re-enables its buttons.</summary>
	private void rReward(object bc)
	{
		OpenBoxData data = OpenBoxData.getInstance();
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto51402102 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51402102)) as Proto51402102;
			data.award_index = msg.award_index;
			data.click_type = drawType;
		}
		drawType = -1;
		SendNotification("R_OPENBOX_REWARD");
	}

	/// <summary>Reports that the drawn item was shown (after the roll, or when the window closes first).</summary>
	public void sReward2(int activity_id, int buy_type)
	{
		OpenBoxData.getInstance().click_type = -1;
		Proto11402103 msg = new Proto11402103();
		msg.activity_id = activity_id;
		msg.buy_type = buy_type;
		con.sendMsg(msg);
	}

	/// <summary>The draw is booked: the counts, timers and pool are asked for again.</summary>
	private void rReward2(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			sInfo(activityId);
		}
	}

	public void sMultiReward(int activity_id, int draw_times)
	{
		Proto11402104 msg = new Proto11402104();
		msg.activity_id = activity_id;
		msg.draw_times = draw_times;
		con.sendMsg(msg);
	}

	/// <summary>A failed multi-draw sends a null body, so the window re-enables its buttons.</summary>
	private void rMultiReward(object bc)
	{
		Proto51402104 msg = null;
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51402104)) as Proto51402104;
		}
		SendNotification("R_OPENBOX_MULTIREWARD", msg);
		if (msg != null) sInfo(activityId);
	}

	//请求宝箱排行榜 (the rows come through RankingProxy as "R_OPENBOX_RANK")
	public void sRankStart()
	{
		con.sendMsg(new BaseCmd(11402105));
	}

	//离开宝箱排行榜
	public void sRankClear()
	{
		con.sendMsg(new BaseCmd(11402106));
	}
}
