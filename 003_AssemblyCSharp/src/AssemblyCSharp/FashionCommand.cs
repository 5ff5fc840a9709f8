/*
 * Routes fashion and title request notifications to FashionProxy: the constructor looks the proxy
 * up once, and Execute casts each notification body to the type the matching proxy method takes.
 */
using UnityEngine;
using PureMVC.Patterns;
using Proto;
namespace AssemblyCSharp{
	public class FashionCommand: SimpleCommand{
		private FashionProxy proxy;
		public FashionCommand(){
			proxy = Facade.RetrieveProxy(FashionProxy.NAME) as FashionProxy;
		}
		/// <summary>
		/// Names without a case are ignored; a body of the wrong type makes the cast throw.
		/// </summary>
		public override void Execute(PureMVC.Interfaces.INotification notification){
			object data  = notification.Body;
			switch(notification.Name){
				case "rFashionInfo":
					proxy.sGetFashionInfo((int)data);
				break;
				
				case "sChangeFashionToForever":
					proxy.sChangeFashionToForever((ToolVO)data);
				break;
				
				case "sSaveFashion":
					proxy.sSaveFashion((ToolVO)data);
				break;
				case "sGetTitleInfo":
					proxy.sGetTitleInfo();
				break;
				
				case "sGetOneTitle":
					proxy.sGetOneTitle((int)data);
				break;
				case "sChooseTitle":
					proxy.sChooseTitle((TitleVo)data);
				break;
				case "sDropTitle":
					proxy.sDropTitle((TitleVo)data);
				break;
				case "sDressOffFashion":
					proxy.sDressOffFashion((ToolVO)data);
				break;
				case "sGetFashionPrice":
					proxy.sGetFashionPrice((int)data);
				break;
			}
		}
	}
}
