/*
 * Command that looks up TestProxy on each notification; its switch has only an empty case, so no
 * notification changes anything.
 */
using UnityEngine;
using Proto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace AssemblyCSharp{
	public class TestCommand : SimpleCommand{
		public override void Execute (INotification notification)
		{
			object data = notification.Body;
			string name = notification.Name;
			TestProxy obj_TestProxy      =  Facade.RetrieveProxy(TestProxy.NAME) as TestProxy;
			switch (name){
				case "":break;
			}
		}
	}
}
