/*
 * Forwards the add, replace and remove jewel notifications to InlayProxy.sInlayEquip, which reads
 * the same Hashtable for all three; the proxy is looked up once when the command is built.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using AssemblyCSharp;


public class InlayCommand: SimpleCommand
{
	private InlayProxy proxy;
	public InlayCommand()
	{
		proxy = Facade.RetrieveProxy(InlayProxy.NAME) as InlayProxy;
	}
	public override void  Execute(INotification notification)
	{
		System.Object body = notification.Body;
		string type = notification.Name;
		switch(type)
		{
		case "sAddJewel":
		case "sReplaceJewel":
		case "sRemoveJewel":
			proxy.sInlayEquip(body);
			break;
		}
	}
}
