using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes the training requests to TrainingProxy; "sYungong" and "sDirect" carry 0 for copper and
/// 1 for gold, "sXianqiExchange" the amount of nimbus to exchange.
/// </summary>
public class TrainingCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		TrainingProxy proxy = Facade.RetrieveProxy(TrainingProxy.NAME) as TrainingProxy;
		switch (notification.Name)
		{
			case "sYungong":
				proxy.sYungong((int)notification.Body);
				break;
			case "sDirect":
				proxy.sDirect((int)notification.Body);
				break;
			case "sShougong":
				proxy.sShougong();
				break;
			case "sXianqiExchange":
				proxy.sXianqiExchange((int)notification.Body);
				break;
			case "sTrainingInfo":
				proxy.sTrainingInfo();
				break;
		}
	}
}
