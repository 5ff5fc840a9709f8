/*
 * Passes the three login-gift send notifications to LoginGiftProxy, which is fetched from the
 * facade on first use and cached. sGetLoginGift expects its body to be the int day to claim.
 */
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

 public class LoginGiftCommand:SimpleCommand
	{
		LoginGiftProxy proxy;
		public override void Execute (INotification notification)
		{
			object obj=notification.Body;
			if(proxy==null)
			{
				proxy=Facade.RetrieveProxy(LoginGiftProxy.NAME) as LoginGiftProxy;
			}
			switch (notification.Name) {
			case "sIsHaveLoginGift":
				proxy.sIsHaveLoginGift();
				break;
			case "sObtainLoginGift":
				proxy.sObtainLoginGift();
				break;
			case "sGetLoginGift":
				proxy.sGetLoginGift((int)obj);
				break;
			default:break;
			}
	}
}
