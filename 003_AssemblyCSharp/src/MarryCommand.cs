/*
 * Dispatches marriage notifications to MarryProxy, which is looked up once at construction. Each
 * body is unpacked into the proxy method's arguments, and unlisted names are ignored.
 */
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class MarryCommand : SimpleCommand
{
	private MarryProxy proxy;
	
	public MarryCommand()
	{
		proxy = Facade.RetrieveProxy(MarryProxy.NAME) as MarryProxy;
	}

	public override void Execute(INotification notification)
	{
		System.Object obj = notification.Body;
		switch (notification.Name)
		{
		    case "sGiveFlower":
			    // Expects at least three numeric strings, parsed as long, int and int; a
			    // non-numeric entry makes Parse throw.
			    List<string> info = obj as List<string>;
			    proxy.giveFlower(long.Parse(info[0]), int.Parse(info[1]), int.Parse(info[2]));
			    break;
			case "sRequestMarry":
				proxy.requestMarry();
				break;
		    case "sRequestPrayer":
			    proxy.sRequestPrayer();
			    break;
			case "sMemoryInfo":
				proxy.sMemoryInfo();
				break;
			case "sWishInfo":
				// The body must be a boxed long; unboxing a boxed int this way throws.
				proxy.sWishInfo((long)obj);
				break;
			case "sEditWish":
				proxy.sEditWish(obj as Hashtable);
				break;
            case "sResponseMarry":
			    proxy.responeMarry(int.Parse(obj.ToString()));
			    break;
            case "sRequestMarryType":
			    proxy.sRequestMarryType((int)obj);
			    break;
		}
	}
}
