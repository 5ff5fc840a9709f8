/*
 * Connects friend notifications to the FriendWindow it wraps. Only the names returned by
 * ListNotificationInterests reach HandleNotification, and each one becomes a single call on the
 * window. The body is passed on for the push, find and menu-click cases. Seven of these names are
 * sent by the FriendProxy shown here.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class FriendMediator:Mediator
	{
		/// <summary>
		/// 'new' hides the base Mediator NAME, and the constructor registers this mediator under
		/// this string.
		/// </summary>
		public new const string NAME = "FriendMediator";
		
		public FriendMediator (object viewComponent):base(NAME,viewComponent)
		{}
		
		public FriendWindow getView
		{
			get
			{
				return ViewComponent as FriendWindow;
			}
		}
		
		/// <summary>
		/// A name missing from this list never reaches HandleNotification, so any new case below
		/// also needs an entry here.
		/// </summary>
		public override IList<string> ListNotificationInterests()
		{
			List<string> list = new List<string>();
			list.Add("rDelPushFriend");
			list.Add("rFindFriendInfo");
			list.Add("rDelBlackInfo");
			list.Add("rDelFriendInfo");
			list.Add("sClickMainFriendItem");
			list.Add("rGoodFriendInfo");
			list.Add("rNearInfo");
			list.Add("rBlackInfo");
			list.Add("rFoesInfo");
			list.Add("rFriendPushInfo");
			return list;
		}
		
		public override void HandleNotification (INotification notification)
		{
			string name = notification.Name;
			object body = notification.Body;
			switch(name)
			{
			case "rGoodFriendInfo":
				(ViewComponent as FriendWindow).rFriendInfo();
				break;
			case "rNearInfo":
				(ViewComponent as FriendWindow).rNearInfo();
				break;
			case "rBlackInfo":
				(ViewComponent as FriendWindow).rBlackInfo();
				break;
			case "rFoesInfo":
				(ViewComponent as FriendWindow).rFoesInfo();
				break;
			case "rFriendPushInfo":
				(ViewComponent as FriendWindow).rFriendPushInfo(body);
				break;
			case "rFindFriendInfo":
				(ViewComponent as FriendWindow).rFindFriendInfo(body);
				break;
			case "sClickMainFriendItem":
				(ViewComponent as FriendWindow).showFriendMenu(body);
				break;
			case "rDelFriendInfo":
				(ViewComponent as FriendWindow).delFriendInfo();
				break;
			case "rDelBlackInfo":
				(ViewComponent as FriendWindow).delBlackInfo();
				break;
			case "rDelPushFriend":
				(ViewComponent as FriendWindow).delPushFriendInfo();
				break;
			}
			
		}
		
		
	}
}
