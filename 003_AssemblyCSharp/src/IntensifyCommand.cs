using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes enhancement notifications to IntensifyProxy; both bodies are the Hashtable
/// IntensifyWindow builds (id, packType, index, and for an enhance autoUse, onekey, usePerfect).
/// </summary>
public class IntensifyCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		IntensifyProxy proxy = Facade.RetrieveProxy(IntensifyProxy.NAME) as IntensifyProxy;
		switch (notification.Name)
		{
			case "sGetIntensifyEquipInfo":
				proxy.sGetIntensifyEquipInfo(notification.Body);
				break;
			case "sIntensifyEquip":
				proxy.sIntensifyEquip(notification.Body);
				break;
		}
	}
}
