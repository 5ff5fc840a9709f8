/*
 * Passes tower notifications to MagicTowerProxy, cached after the first lookup. sGetWindowInfo
 * expects an int floor, sSavePeople a body that converts to long, and sFuBenTeam uses no body.
 */
using System;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

 public class MagicTowerCommand:SimpleCommand
	{
		MagicTowerProxy proxy;
		public override void Execute (INotification notification)
		{
			object obj=notification.Body;
			if(proxy==null)
			{
				proxy=Facade.RetrieveProxy(MagicTowerProxy.NAME) as MagicTowerProxy;
			}
			switch (notification.Name) {
			case "sGetWindowInfo":
				proxy.sGetWindowInfo((int)obj);
				break;
			case "sFuBenTeam":
				proxy.sGetFubenTeam();
				break;
			case "sSavePeople":
				proxy.sSavePeople(System.Convert.ToInt64(obj));
				break;
			default:break;
			}
	}
}
