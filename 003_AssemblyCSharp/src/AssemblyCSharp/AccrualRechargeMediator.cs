/*
 * Binds an AccrualRechargeWindow to PureMVC. Its only interest is "updateRechargeState", which
 * makes the window run its update method.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class AccrualRechargeMediator : Mediator
	{
		public new const string NAME = "AccrualRechargeMediator";
		
		public AccrualRechargeMediator(string mediatorName=null,UnityEngine.Component viewComponent=null)
			:base(mediatorName,viewComponent)
		{
		}
		
		//窗口实例
		public AccrualRechargeWindow view
		{
			// The cast yields null when the view component is any other type.
			get { return this.ViewComponent as AccrualRechargeWindow; }
		}	
		
		//注册要监听的事件
		public override IList<string> ListNotificationInterests()
		{
			List<string> list = new List<string>();
            list.Add("updateRechargeState");
            return list;
		}
		
		//处理命令
		public override void HandleNotification(INotification notification)
		{
			string cmd = notification.Name;
			object body = notification.Body;
			switch(cmd){
                case "updateRechargeState":
                    view.update();
                    break;
			}
		}
	}
}
