using AssemblyCSharp;
using UnityEngine;

/// <summary>The chat window ("chatwindow2" of ChatUtil.initChatPrefab).</summary>
public class ChatWindow : MonoBehaviour
{
	/// <summary>Private chat (channel 5): the conversations' tabs and lists.</summary>
	public PrivateChatHandler privateChat;

	/// <summary>
	/// Opens the window on channel `channel` (1 world, 2 team, 3 faction, 5 private ...), which
	/// becomes the current channel; the private chat shows on channel 5 only.
	/// </summary>
	public void OpenOtherChatWindow(int channel)
	{
		chatMsgData.currentChannel = channel;
		privateChat.gameObject.SetActive(channel == 5);
		show(true);
	}

	/// <summary>Opens or shuts the window ("chatOpenClose": 1 opens, 0 shuts).</summary>
	public void show(bool open)
	{
		chatMsgData.isOpenChatWindow = open;
		gameObject.SetActive(open);
	}
}
