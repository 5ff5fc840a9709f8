using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the feedback requests to CustomServiceProxy: "sSubmitFb" and "sAssess" carry a
/// Hashtable, "sReadReply" and "sDelReply" a boxed long record id.
/// </summary>
public class CustomServiceCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		CustomServiceProxy proxy = Facade.RetrieveProxy(CustomServiceProxy.NAME) as CustomServiceProxy;
		switch (notification.Name)
		{
			case "sOpenFeedBack":
				proxy.sOpenFeedBack();
				break;
			case "sOpenReply":
				proxy.sOpenReply();
				break;
			case "sSubmitFb":
				proxy.sSubmitFb(notification.Body as Hashtable);
				break;
			case "sReadReply":
				proxy.sReadReply((long)notification.Body);
				break;
			case "sDelReply":
				proxy.sDelReply((long)notification.Body);
				break;
			case "sAssess":
				proxy.sAssess(notification.Body as Hashtable);
				break;
		}
	}
}
