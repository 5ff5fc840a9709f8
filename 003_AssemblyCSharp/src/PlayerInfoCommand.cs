using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes character-info notifications to PlayerInfoProxy: wearing and removing equipment (the
/// Hashtable packType, index, id), the worn-equipment lists PackProxy builds, the battle mode,
/// the kill value and a random role name.
/// </summary>
public class PlayerInfoCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		object data = notification.Body;
		PlayerInfoProxy proxy = Facade.RetrieveProxy(PlayerInfoProxy.NAME) as PlayerInfoProxy;
		switch (notification.Name)
		{
			case "sGetPlayerPropertyInfo":
				proxy.sGetPlayerPropertyInfo();
				break;
			case "sGetonEquip":
				proxy.sGetonEquip(data as Hashtable);
				break;
			case "sGetoffEquip":
				proxy.sGetoffEquip(data as Hashtable);
				break;
			case "UpdateBodyEquipList":
				proxy.updateBodyEquipList(data as Hashtable);
				break;
			case "UpdateBodyEquip":
				proxy.updateBodyEquip(data as UpdateVO);
				break;
			case "sBattleMode":
				proxy.sBattleMode((int)(BattleModeEnum)data);
				break;
			case "sGetPlayerRandomName":
				proxy.sGetPlayerRandomName();
				break;
			case "sSlaughter":
				proxy.sSlaughter();
				break;
		}
	}
}
