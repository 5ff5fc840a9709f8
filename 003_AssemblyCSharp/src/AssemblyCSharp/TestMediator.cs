/*
 * Mediator bound to a TestWindow that registers interest in "changeText"; HandleNotification
 * receives that name but takes no action for it.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
namespace AssemblyCSharp{
	public class TestMediator : Mediator{
		public const string NAME = "TestMediator";
		public TestMediator( object viewComponent ):base( NAME, viewComponent ){}
        /// <summary>
        /// getView yields null when the view component is not a TestWindow.
        /// </summary>
        public TestWindow getView() { return (ViewComponent as TestWindow);}
        public override IList<string> ListNotificationInterests(){
			List<string> notification =  new List<string>();
			notification.Add( "changeText"       			);
			return notification;
        }
		/// <summary>
		/// 处理事件消息
		/// </summary>
		/// <param name="notification">接受到的通知事件</param>
		public override void HandleNotification( INotification notification ){
			string name = notification.Name;
			switch ( name ){
				case "changeText":break;
			}
		}
	}
}
