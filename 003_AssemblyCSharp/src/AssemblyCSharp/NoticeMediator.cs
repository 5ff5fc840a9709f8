/*
 * Mediator for NoticeWindow that declares interest in updateSingleItem and exposes the view cast
 * to NoticeWindow; its handler takes no action for any notification.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


namespace AssemblyCSharp
{
	public class NoticeMediator : Mediator
	{
		public new const string NAME = "NoticeMediator";
		//窗口组件
		public NoticeMediator (object ViewComponent)
			: base (NoticeMediator.NAME, ViewComponent)
		{
			
		}
		//获取窗口
		public NoticeWindow getView ()
		{ 
			// Yields null when the view component is not a NoticeWindow.
			return ViewComponent as NoticeWindow;
		}

		//返回关心的消息
		override public IList<string> ListNotificationInterests ()
		{
			List<string> list = new List<string> ();
			list.Add ("updateSingleItem");
			return list;
		}

		//处理消息
		override public void HandleNotification (INotification notification)
		{
			string message = notification.Name;
			object param = notification.Body;
			switch (message) {
			case "rUpdateFashionTime":
				break;
			}
		}

	}
}
