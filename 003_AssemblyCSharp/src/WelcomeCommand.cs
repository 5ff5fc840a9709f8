/*
 * PureMVC command that looks up WelcomeProxy when constructed; Execute does nothing with its
 * notification.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class WelcomeCommand: SimpleCommand {
	
	private WelcomeProxy proxy;
	
	public WelcomeCommand() {
		proxy = Facade.RetrieveProxy(WelcomeProxy.NAME) as WelcomeProxy;
	}
	
	public override void Execute(INotification notification) {
	}
}
