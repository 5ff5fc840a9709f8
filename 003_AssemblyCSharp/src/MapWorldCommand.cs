using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using AssemblyCSharp;
/// <summary>
/// Routes scene changes and transfers to MapWorldProxy: a scene id, or a BaseVo with the scene
/// and the pixel position.
/// </summary>
public class MapWorldCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		object data = notification.Body;
		MapWorldProxy proxy = Facade.RetrieveProxy(MapWorldProxy.NAME) as MapWorldProxy;
		switch (notification.Name)
		{
			case "sSceneChange":
				proxy.sSceneChange(Convert.ToInt32(data));
				break;
			case "sTransferToSpecialPosition":
				proxy.sTransferToSpecialPosition(data as BaseVo);
				break;
			case "sTransferNewBie":
				proxy.sTransferNewBie(data as BaseVo);
				break;
			case "sEnterMainCity":
				proxy.sEnterMainCity();
				break;
		}
	}
}
