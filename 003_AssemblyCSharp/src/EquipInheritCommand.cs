/*
 * Sends the sEquipInherit notification to EquipInheritProxy.sEquipInherit, which builds and sends
 * the request. The proxy is looked up once, in the constructor, by its registered name; other
 * notification names do nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using AssemblyCSharp;

/// <summary>
/// 装备继承Command
/// </summary>
public class EquipInheritCommand : SimpleCommand
{

		#region api
		private EquipInheritProxy proxy;

		public EquipInheritCommand ()
		{
				proxy = Facade.RetrieveProxy (EquipInheritProxy.NAME) as EquipInheritProxy;
		}

		public override void Execute (INotification notification)
		{

				System.Object body = notification.Body;
				string name = notification.Name;

				switch (name) {

				case "sEquipInherit":
						proxy.sEquipInherit (body);
						break;

				}
		}

		#endregion

}
