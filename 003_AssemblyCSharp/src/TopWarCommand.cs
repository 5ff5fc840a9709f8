/*
 * Forwards top-war request notifications by name to TopWarProxy, which the constructor looks up
 * once; unknown names are ignored, and "sGetTopWarRank" needs an int body because the body is cast
 * directly.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using Proto;

public class TopWarCommand:SimpleCommand
{
	private TopWarProxy proxy;

	public TopWarCommand()
	{
		proxy = Facade.RetrieveProxy(TopWarProxy.NAME) as TopWarProxy;
	}

	public override void Execute(INotification notification)
	{
		object data = notification.Body;
		string msgName=notification.Name;

		switch(msgName)
		{
		case "sEnterTopWar":
			proxy.sEnterTopWar();
			break;
		case "sGetTopWarInfo":
			proxy.sGetTopWarInfo();
			break;
		case "sGetTopWarRank":
			proxy.sGetTopWarRank((int)data);
			break;
		case "sExitTopWar":
			proxy.sExitTopWar();
			break;
		}
	}
}
