/*
 * Turns dragon-road request notifications into server requests: each name is matched to one
 * DragonRoadProxy send method, with the body unboxed to an int where the request needs a value,
 * and names with no case do nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;

namespace AssemblyCSharp
{
    public class DragonRoadCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            object Bodys = notification.Body;
            string name = notification.Name;
            // The proxy must already be registered under DragonRoadProxy.NAME before any of these
            // notifications is sent.
            DragonRoadProxy proxy = Facade.RetrieveProxy(DragonRoadProxy.NAME) as DragonRoadProxy;
            switch (name)
            {
                //准备大富翁
                case "sBeginDragonRoad":
                    proxy.sBeingDragon((int)Bodys);
                    break;
                //进入大富翁
                case "sEnterDragonRoad":
                    proxy.sEnterDragonRoad();
                    break;
                case "sDragonBoatDice":
                    proxy.sDice((int)Bodys);
                    break;
                case "sGetWardDragonroad":
                    proxy.sGetReward();
                    break;
                case "sClearCoolTimeRoad":
                    proxy.sClearTime();
                    break;

            }
        }
    }
}
