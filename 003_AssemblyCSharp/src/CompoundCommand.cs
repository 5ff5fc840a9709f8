/*
 * Forwards the two compound notifications to the CompoundProxy that was fetched once when the
 * command was built.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
public class CompoundCommand : SimpleCommand
{
	private CompoundProxy proxy;
	
	public CompoundCommand ()
	{
		proxy = Facade.RetrieveProxy (CompoundProxy.NAME) as CompoundProxy;
	}
	
	public override void Execute (INotification notification)
	{
		object obj = notification.Body;
		string nameInfo = notification.Name;
		// Other names do nothing; sGetCompoundInfo throws if its body isn't a boxed int.
		switch (nameInfo)
		{
		case "sGetCompoundInfo":			
			proxy.sGetCompoundInfo ((int)obj);			
			break;
		case "sCompoundItem":
			proxy.sCompoundItem(obj);
			break;
		}
	}
}
