using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Proto;
using UnityEngine;

/// <summary>
/// Mediator of the chat views of the main view (ChatUtil.initChatPrefab): hands the chat
/// notifications to the mini chat line, the horn banner and the chat window.
/// </summary>
public class ChatMediator : Mediator
{
	public const string NAME = "ChatMediator";

	public ChatMediator(object viewComponent)
		: base(NAME, viewComponent)
	{
	}

	/// <summary>The chat's root: the MiniChat line, the horn banner and the chat window.</summary>
	public GameObject view
	{
		get { return ViewComponent as GameObject; }
	}

	/// <summary>One of the chat's views, shown or not.</summary>
	private T find<T>()
	{
		return view.GetComponentsInChildren<T>(true)[0];
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> lstInterests = new List<string>();
		lstInterests.Add("chatMsgNormal");
		lstInterests.Add("chatMsgBroadcast");
		lstInterests.Add("chatMsgHorn");
		lstInterests.Add("chatMsgPrivate");
		lstInterests.Add("chatOpenPrivtae");
		lstInterests.Add("chatSelectMenu");
		lstInterests.Add("chatOpenClose");
		lstInterests.Add("chatNoticeChange");
		lstInterests.Add("hideMiniChat");
		return lstInterests;
	}

	public override void HandleNotification(INotification notification)
	{
		object nBody = notification.Body;
		MiniChat mini = find<MiniChat>();
		ChatWindow window = find<ChatWindow>();
		switch (notification.Name)
		{
			case "chatMsgNormal":
				mini.appendMessage(nBody as ProtoChatInfo);
				window.unifChat.appendMessage(nBody as ProtoChatInfo);
				break;
			case "chatMsgBroadcast":
				// ChatProxy's system lines come as a table of id, channel and content.
				Hashtable hashTb = nBody as Hashtable;
				ProtoChatInfo info = new ProtoChatInfo();
				info.channel = Convert.ToInt32(hashTb["channel"]);
				info.content = hashTb["content"] as string;
				mini.appendMessage(info);
				break;
			case "chatMsgHorn":
				find<ShowHorn>().AddMsg(nBody as ProtoChatInfo);
				break;
			case "chatMsgPrivate":
				// Another's line is unread (newMessageGuys, by sender) until its conversation shows.
				ProtoChatInfo msg = nBody as ProtoChatInfo;
				string guy = msg.role_id.ToString();
				if (msg.role_id != AssemblyCSharp.PlayerData.getInstance().data.roleId)
					chatMsgData.newMessageGuys[guy] = (chatMsgData.newMessageGuys.ContainsKey(guy) ? chatMsgData.newMessageGuys[guy] : 0) + 1;
				window.privateChat.addChatMsg(msg);
				noticeChange(mini);
				break;
			case "chatOpenPrivtae":
				window.OpenOtherChatWindow(5);
				window.privateChat.OpenNewChatWindow(nBody as PrivateChatVO);
				break;
			case "chatSelectMenu":
				window.OpenOtherChatWindow(Convert.ToInt32(nBody));
				noticeChange(mini);
				break;
			case "chatOpenClose":
				window.show(Convert.ToInt32(nBody) == 1);
				break;
			case "chatNoticeChange":
				noticeChange(mini);
				break;
			case "hideMiniChat":
				// SkillIconPanel: 1 when the main view shows again, 2 when it hides.
				mini.gameObject.SetActive(Convert.ToInt32(nBody) == 1);
				break;
		}
	}

	/// <summary>The conversation shown in the open window is read; the mini chat then shows what is left unread.</summary>
	private void noticeChange(MiniChat mini)
	{
		if (chatMsgData.isOpenChatWindow && chatMsgData.currentChannel == 5)
			chatMsgData.newMessageGuys.Remove(chatMsgData.currentChatPerson.ToString());
		mini.checkNewPrivateMsg();
	}
}
