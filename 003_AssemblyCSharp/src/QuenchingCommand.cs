/*
 * Routes each "sQuenchingItem" notification body to QuenchingProxy.sQuenchingItem; the proxy is
 * looked up once in the constructor, and other names are ignored.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class QuenchingCommand : SimpleCommand
{
	private QuenchingProxy proxy;
	
	public QuenchingCommand()
	{
		proxy = Facade.RetrieveProxy(QuenchingProxy.NAME) as QuenchingProxy;
	}
	
	override public void Execute(INotification notification)
	{
		object sendObj = notification.Body;
		string sendName = notification.Name;
		switch (sendName)
		{
		case "sQuenchingItem":
			proxy.sQuenchingItem(sendObj);
			break;
		}
	}
}
