using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the recharge reward requests to DayRechargeProxy: "DRSGetReward" carries the tier index
/// of the daily top-up, "sAccrualRecharge" the row index of the accrual reward.
/// </summary>
public class DayRechargeCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		DayRechargeProxy proxy = Facade.RetrieveProxy(DayRechargeProxy.NAME) as DayRechargeProxy;
		switch (notification.Name)
		{
			case "DRSGetRewardInfo":
				proxy.sGetRewardInfo();
				break;
			case "DRSGetReward":
				proxy.sGetReward(System.Convert.ToInt32(notification.Body));
				break;
			case "sAccrualRecharge":
				proxy.sAccrualRecharge(System.Convert.ToInt32(notification.Body));
				break;
		}
	}
}
