/*
 * Routes four notifications to its FuBenZhanyaoWindow: stage data, the chapter to open, chest
 * award info and a scene change. The scene change destroys the window, and the window's destroy in
 * turn removes this mediator.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using Proto;

namespace AssemblyCSharp
{
	public class FuBenZhanyaoMediator:Mediator
	{
		/// <summary>
		/// The window's destroy removes this mediator by this same string, so the two must stay
		/// equal.
		/// </summary>
		public new const string NAME="FuBenZhanyaoMediator";
		public FuBenZhanyaoMediator (UnityEngine.Component viewComponent = null) : base(NAME, viewComponent)
		{
		
		}
		
		public FuBenZhanyaoWindow view
		{
			// Null when the view component is not a FuBenZhanyaoWindow.
			get { return (ViewComponent as FuBenZhanyaoWindow); }
		}
		
		public override IList<string> ListNotificationInterests ()
		{
			List<string> ary=new List<string>();
			ary.Add("rFubenZhanyao");
			ary.Add("rFubenChapter");
			ary.Add("rZhayaoAwardInfo");
			ary.Add("rSceneChanged");
			return ary;
		}
		
		public override void HandleNotification (INotification notification)
		{
			string name=notification.Name;
			object body=notification.Body;
			switch(name)
			{
				case "rFubenZhanyao":
					view.setData(body as Proto50400909);
				break;
				case "rFubenChapter":
					view.showChapter(Convert.ToInt32(body));
				break;
				case "rZhayaoAwardInfo":
					view.awardInfo(body as Proto50400933);
				break;
				case("rSceneChanged"):
					view.destroy();
				break;
			}
		}
	}
}
