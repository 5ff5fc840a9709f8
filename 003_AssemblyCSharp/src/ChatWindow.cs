using AssemblyCSharp;
using UnityEngine;

/// <summary>The chat window ("chatwindow2" of ChatUtil.initChatPrefab).</summary>
public class ChatWindow : MonoBehaviour
{
	/// <summary>Private chat (channel 5): the conversations' tabs and lists.</summary>
	public PrivateChatHandler privateChat;
	/// <summary>The lines of the other channels (chatMsgNormal).</summary>
	public UnifChatContainer unifChat;
	/// <summary>The line typed for the current channel, sent by the send button.</summary>
	public TextInput input;

	/// <summary>
	/// Opens the window on channel `channel` (1 world, 2 team, 3 faction, 5 private ...), which
	/// becomes the current channel; the private chat shows on channel 5 only.
	/// </summary>
	public void OpenOtherChatWindow(int channel)
	{
		chatMsgData.currentChannel = channel;
		privateChat.gameObject.SetActive(channel == 5);
		unifChat.gameObject.SetActive(channel != 5);
		show(true);
	}

	/// <summary>Opens or shuts the window ("chatOpenClose": 1 opens, 0 shuts).</summary>
	public void show(bool open)
	{
		chatMsgData.isOpenChatWindow = open;
		gameObject.SetActive(open);
	}

	/// <summary>
	/// Sends the typed line: on the private channel to the partner shown, with the horn chosen as a
	/// shout, otherwise to the current channel.
	/// </summary>
	public void send(GameObject go)
	{
		string text = input.getText();
		if (text == "") return;
		ChatSendVO vo = new ChatSendVO();
		vo.chatType = 1;
		vo.wcontent = text;
		if (chatMsgData.currentChannel == 5)
		{
			vo.roleid = chatMsgData.currentChatPerson;
			AppFacade.getInstance().SendNotification("sSendMsgPrivate", vo);
		}
		else if (ChatUtil.isHorn)
		{
			AppFacade.getInstance().SendNotification("sSendHorn", text);
		}
		else
		{
			// The server numbers world 1, faction 2 and team 3, as the item flaunt sends them.
			vo.channel = chatMsgData.currentChannel == 0 ? 1 : chatMsgData.currentChannel;
			if (vo.channel == 2) vo.channel = 3;
			else if (vo.channel == 3) vo.channel = 2;
			AppFacade.getInstance().SendNotification("sSendMsgPublic", vo);
		}
		input.Value = "";
	}
}
