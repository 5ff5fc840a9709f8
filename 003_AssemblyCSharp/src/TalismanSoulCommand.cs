/*
 * Routes four request notifications to the matching TalismanSoulProxy method and passes the body
 * through. "sActivityTalismanSoul" needs an int body because of the unboxing cast. Any other
 * notification name does nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;	

public class TalismanSoulCommand : PureMVC.Patterns.SimpleCommand 
{
	public override void Execute (INotification notification)
	{
		object obj = notification.Body;
		string name = notification.Name;
		
		TalismanSoulProxy proxy = Facade.RetrieveProxy(TalismanSoulProxy.NAME) as TalismanSoulProxy;
		
		switch(name)
		{
			case "sGetTalismanSoulInfo":
				proxy.sGetTalismanInfo();
				break;
			case "sActivityTalismanSoul":
				proxy.sActivityTalisman((int)obj);
				break;
			case "sSoulTalisman":
				proxy.sSoulTailsman(obj);
				break;
			case "sChangeTalisman":
				proxy.sChangeTalisman(obj);
				break;
		}
	}

}
