/*
 * Routes three delivery notifications to DeliveryProxy request methods, passing the start
 * notification's body on as the int car tier. The proxy is looked up once, when the command is
 * built.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class DeliveryCommand:SimpleCommand {
	private DeliveryProxy proxy;
	
	public DeliveryCommand()
	{
		proxy = Facade.RetrieveProxy(DeliveryProxy.NAME) as DeliveryProxy;
	}
	
	public override void Execute(INotification notification)
	{
		object body = notification.Body;
		string name = notification.Name;
		switch (name) {
		case "sEnterSelfDelivery":
			proxy.sEnterSelfDelivery();
			break;
		case "s_StartDelivery":
			proxy.sStartDelivery((int)body);
			break;
		case "s_OpenCarChooseWin":
			proxy.sOpenCarChoose();
			break;
		}
	}
}
