using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;

/// <summary>
/// Routes the main-window notifications to MainWinProxy; the body of sClickTipIcon is the boxed
/// int module id of TipsIconVo.
/// </summary>
public class MainWinCommand : SimpleCommand
{
	private MainWinProxy proxy;
	public override void Execute(INotification notification)
	{
		if (proxy == null) proxy = Facade.RetrieveProxy(MainWinProxy.NAME) as MainWinProxy;
		switch (notification.Name)
		{
			case "sGetOpenedModules":
				proxy.sGetOpenedModules();
				break;
			case "sTipIconinfo":
				proxy.sTipIconinfo();
				break;
			case "sClickTipIcon":
				proxy.sClickTipIcon((int)notification.Body);
				break;
			case "ignoreTipsItem":
				proxy.ignoreTipsItem();
				break;
			case "sResourceRewardState":
				proxy.sResourceRewardState();
				break;
			case "sResourceRewardGet":
				proxy.sResourceRewardGet();
				break;
			case "s_buff":
				proxy.sBuff();
				break;
			case "DRLIconHandle":
				//每日充值图标
				if (MainPanel.Instance != null) MainPanel.Instance.UpdateDayRechargeIcon();
				break;
		}
	}
}
