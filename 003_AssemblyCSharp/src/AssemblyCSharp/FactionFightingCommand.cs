/*
 * Maps each faction-fighting notification name to the matching FactionFightingProxy request; any
 * other name is ignored.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	/// <summary>
	/// Routes faction-fighting notifications to FactionFightingProxy; list pages come as int.
	/// </summary>
	public class FactionFightingCommand : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			object data = notification.Body;
			// The proxy is looked up on every notification, so a listed name sent before
			// FactionFightingProxy is registered throws here.
			FactionFightingProxy proxy = Facade.RetrieveProxy(FactionFightingProxy.NAME) as FactionFightingProxy;
			switch (notification.Name)
			{
				case "sRegisterFactionFighting":
					proxy.sRegisterFactionFighting();
					break;
				case "sEnterFactionFighting":
					proxy.sEnterFactionFighting();
					break;
				case "sGetFactionFightingAward":
					proxy.sGetFactionFightingAward();
					break;
				case "sGetFactionFightingPlayerList":
					// Convert.ToInt32 takes any boxed number or numeric string as the page; a null
					// body becomes 0.
					proxy.sGetFactionFightingPlayerList(Convert.ToInt32(data));
					break;
				case "sGetFactionFightingFactionList":
					proxy.sGetFactionFightingFactionList(Convert.ToInt32(data));
					break;
				case "sOpenFactionFightingWindow":
					proxy.sOpenFactionFightingWindow();
					break;
				case "sCloseFactionFightingWindow":
					proxy.sCloseFactionFightingWindow();
					break;
				case "sGetFactionFightingState":
					proxy.sGetFactionFightingState();
					break;
			}
		}
	}
}
