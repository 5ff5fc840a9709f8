/*
 * Switches the map to the player's current scene by passing PlayerData's sceneId to the registered
 * MapProxy.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;

namespace AssemblyCSharp
{
internal class SceneEnterCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
        base.Execute(notification);
        int newId = PlayerData.getInstance().data.sceneId;
        MapProxy mapProxy = Facade.RetrieveProxy(MapProxy.NAME) as MapProxy;
		mapProxy.sceneLineChange(newId);
	}
}
}
