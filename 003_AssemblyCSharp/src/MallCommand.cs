using System;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes mall notifications to MallProxy: a shop type for the list, the Hashtable MallBuyWindow
/// or MallGivePresentWindow builds for a purchase or gift, an item id for a fashion.
/// </summary>
public class MallCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		object data = notification.Body;
		MallProxy proxy = Facade.RetrieveProxy(MallProxy.NAME) as MallProxy;
		switch (notification.Name)
		{
			case "sGetMallInfo":
				proxy.sGetMallInfo(Convert.ToInt32(data));
				break;
			case "sMallBuy":
				proxy.sMallBuy(data as Hashtable);
				break;
			case "sMallPresent":
				proxy.sMallPresent(data as Hashtable);
				break;
			case "sBuyFashionDirectly":
				proxy.sBuyFashionDirectly(Convert.ToInt32(data));
				break;
		}
	}
}
