/*
 * Routes two level-award notifications to LevelAwardProxy: "s_GetLvAwardInfo" requests the list,
 * and "s_GetLvAward" claims the level in its int body. The proxy is looked up once in the
 * constructor, so it must already be registered.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class LevelAwardCommand:PureMVC.Patterns.SimpleCommand
{
	private LevelAwardProxy proxy;
	
	public LevelAwardCommand()
	{
		proxy = Facade.RetrieveProxy(LevelAwardProxy.NAME) as LevelAwardProxy;
	}
	
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
		object body = notification.Body;
		string name = notification.Name;
		switch(name)
		{
		case "s_GetLvAwardInfo":
			proxy.sGetLvAwardInfo();
			break;
		case "s_GetLvAward":
			proxy.sGetAward((int)body);
			break;
		}
	}
}
