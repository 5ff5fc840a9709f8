/*
 * Routes sworn notifications from the facade to the matching SwornProxy method. The proxy is
 * fetched once on first use, each body is cast to the type that method takes, and unknown names
 * are ignored.
 */
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class SwornCommand : SimpleCommand{
	
	private SwornProxy proxy;
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		String name = notification.Name;
		object body = notification.Body;
		if(proxy == null){
			proxy = Facade.RetrieveProxy(SwornProxy.NAME) as SwornProxy;
		}
		switch (name) {
		case "sSworn":
			proxy.sSworn((bool)body);
			break;
		case "sOpenSwornPanel":
			proxy.sOpenSwornPanel();
			break;
		case "sChangeOath":
			proxy.sChangeOath((string)body);
			break;
		case "sGiveWine":
			proxy.sGiveWine(body);
			break;
		case "sPartCompany":
			proxy.sPartCompany();
			break;
		case "sEasyFormTeam":
			proxy.sEasyFormTeam();
			break;
		case "sOpenSwornMissionPanel":
			proxy.sOpenSwornMissionPanel();
			break;
		case "sDrawSwornMissionAward":
			// The body must be a boxed int, such as the chest index SwornChestPreview sends; any
			// other type throws when unboxed.
			proxy.sDrawSwornMissionAward((int)body);
			break;
		default:
			break;
		}
	}
}
