/*
 * Routes the "s_ResolveEquip" notification body to EquipResolveProxy.sResolveEquip. The proxy is
 * fetched once, at construction, so it must already be registered.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace AssemblyCSharp
{
	public class EquipResolveCommand : SimpleCommand
	{
		private EquipResolveProxy proxy;
		
		public EquipResolveCommand()
		{
			proxy = Facade.RetrieveProxy(EquipResolveProxy.NAME) as EquipResolveProxy;
		}
		
		public override void Execute(INotification notification)
		{
			object obj = notification.Body;
			
			switch (notification.Name)
			{
			case "s_ResolveEquip":  //装备分解请求
				proxy.sResolveEquip(obj);
				break;
			}
		}
		
	}
}
