/*
 * Routes the rUpdateFashionTime and noticeIconOpen notifications by name to NoticeProxy and
 * ignores others. The proxy is looked up once in the constructor, so it must already be
 * registered.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace AssemblyCSharp
{ 
	public class NoticeCommand:SimpleCommand
	{
		NoticeProxy proxy;
		public NoticeCommand ()
		{
			proxy=Facade.RetrieveProxy(NoticeProxy.NAME) as NoticeProxy;
		}
		override public void Execute (INotification notification)
		{
			object param=notification.Body;
			string message=notification.Name;
			switch(message){
			case "rUpdateFashionTime":
				proxy.rUpdateFashionTime(param);
				break;
			case "noticeIconOpen":
				proxy.noticeIconOpen(param);
				break;
			}
			 
		}
	}
}
