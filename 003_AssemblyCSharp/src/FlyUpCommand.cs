/*
 * Maps sFlyUpInfo and sFlyUp notifications to the matching FlyUpProxy requests; other names do
 * nothing. The proxy is looked up in the constructor, so FlyUpProxy must be registered before this
 * command is created.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;

public class FlyUpCommand : SimpleCommand
{
	private FlyUpProxy proxy;
	public FlyUpCommand():base()
	{
		proxy = Facade.RetrieveProxy(FlyUpProxy.NAME) as FlyUpProxy;
	}
	
	public override void Execute (INotification notification)
	{
		object body = notification.Body;
		string name = notification.Name;
		
		switch(name)
		{
			case "sFlyUpInfo":
				proxy.getFlyUpInfo();
				break;
			case "sFlyUp":
				proxy.flyUp();
				break;
		}
	}
}
