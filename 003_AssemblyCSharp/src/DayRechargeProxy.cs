using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;

using AssemblyCSharp;
/// <summary>
/// Proxy for the daily top-up rewards (ids 1140182x, kept in DayRechargeUtil) and the accrual
/// top-up rewards (ids 114018xx, kept in AccrualRechargeUtil.data).
/// </summary>
public class DayRechargeProxy : Proxy
{
	public static string NAME = "DayRechargeProxy";
	private IConnection con;

	public DayRechargeProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51401820", rGetRewardInfo);
		MsgUtil.addEventListener("51401821", rGetReward);
		MsgUtil.addEventListener("81401803", rDayRechargeState);
		MsgUtil.addEventListener("81401804", rAccrualRechargeState);
	}

	//每日充值: tiers, today's top-up and the state of each tier's reward
	public void sGetRewardInfo()
	{
		con.sendMsg(new Proto11401820());
	}

	private void rGetRewardInfo(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto51401820 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401820)) as Proto51401820;
			DayRechargeUtil util = DayRechargeUtil.GetInstance();
			util.ingotList = msg.ingot_list;
			util.rewardStates = msg.reward_states;
			util.todayAccount = msg.today_account;
			updated();
		}
	}

	public void sGetReward(int index)
	{
		Proto11401821 msg = new Proto11401821();
		msg.index = index;
		con.sendMsg(msg);
	}

	private void rGetReward(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto51401821 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto51401821)) as Proto51401821;
			DayRechargeUtil.GetInstance().rewardStates = msg.reward_states;
			updated();
		}
	}

	/// <summary>Pushed at login and on each top-up: whether the icon shows, and the states.</summary>
	private void rDayRechargeState(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			Proto81401803 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto81401803)) as Proto81401803;
			DayRechargeUtil util = DayRechargeUtil.GetInstance();
			util.showIcon = msg.show_icon == 1;
			util.rewardStates = msg.reward_states;
			util.todayAccount = msg.today_account;
			updated();
		}
	}

	// The open window redraws; the main window's icon and its red dot follow the states.
	private void updated()
	{
		SendNotification("DRLRefreshProgressBar");
		SendNotification("DRLIconHandle");
	}

	//累计充值领奖
	public void sAccrualRecharge(int index)
	{
		Proto11401804 msg = new Proto11401804();
		msg.index = index;
		con.sendMsg(msg);
	}

	private void rAccrualRechargeState(object bc)
	{
		if ((bc as ByteCode).getErrorCode() == 0)
		{
			AccrualRechargeUtil.data = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto81401804)) as Proto81401804;
			SendNotification("updateRechargeState");
		}
	}
}
