/*
 * Sends friend-related requests to the server through FriendProxy. Execute fetches the registered
 * proxy by name and calls the send method that matches the notification name, passing the body in
 * the form that method takes. Names it does not list are ignored.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class FriendCommand:SimpleCommand
	{
		
		public override void Execute (INotification notification)
		{
			object body = notification.Body;
			string name = notification.Name;
			AssemblyCSharp.FriendProxy fp = Facade.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
			switch(name)
			{
			case "sGoodFriendInfo":
				fp.sGoodFriendInfo();
				break;
			case "sNearInfo":
				fp.sNearInfo();
				break;
			case "sBlackInfo":
				fp.sBlackInfo();
				break;
			case "sFoesInfo":
				fp.sFoesInfo();
				break;
			case "sFriendPushInfo":
				fp.sFriendPushInfo();				
				break;
			case "sDelFriend":
				fp.sDelFriend(body);		
				break;
			case "sAddFriendToList":
				fp.sAddFriendToList(body);
				break;
			case "sFindFriend":
				fp.sFindFriend(body as string);
				break;
			case "sDelBlack":
				fp.sDelBlack(body);
				break;
			case "sFubenApplyToTeam":
				fp.sReplyRequest(body as List<Int64>);
				break;
			case "sFubenInviteToTeam":
				// Parsing body.ToString() lets the id arrive either as a number or as a numeric
				// string; a non-numeric body throws FormatException.
				fp.sInvite(Int64.Parse(body.ToString()));
				break;
			case "sGoToFoe":
				fp.sGoToFoe(Int64.Parse(body.ToString()));
				break;
			}
			
		}
		
	}
}
