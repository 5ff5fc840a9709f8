/*
 * Looks up SettingProxy anew on every notification and calls the request method that matches the
 * name. SettingProxy must already be registered, or a matched case calls on null. A name outside
 * these eight cases does nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the settings, announcement and hook notifications to SettingProxy.
/// </summary>
public class SettingCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		SettingProxy proxy = Facade.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
		switch (notification.Name)
		{
			case "sSettingInfo":
				proxy.sSettingInfo();
				break;
			case "sEditSetting":
				// A body that is not a SettingVO arrives as null.
				proxy.sEditSetting(notification.Body as SettingVO);
				break;
			case "sGetAnnouncement":
				proxy.sGetAnnouncement();
				break;
			case "S_GET_ANNOUNCE_REWARD":
				proxy.sGetAnnounceReward();
				break;
			case "sHookingInfo":
				proxy.sHookingInfo();
				break;
			case "sEditHookingInfo":
				proxy.sEditHookingInfo();
				break;
			case "sStartHooking":
				proxy.sStartHooking();
				break;
			case "sStopHooking":
				proxy.sStopHooking();
				break;
		}
	}
}
