// Written from its caller (ChannelChange, inside the chat window, switches the channel shown); the window's other parts are not used by the code here.
using AssemblyCSharp;
using UnityEngine;

/// <summary>The chat window ("chatwindow2" of ChatUtil.initChatPrefab).</summary>
public class ChatWindow : MonoBehaviour
{
	/// <summary>
	/// Shows channel `channel` (1 world, 2 team, 3 faction ...): it becomes the current
	/// channel and is asked for as MiniChat asks for it ("chatSelectMenu").
	/// </summary>
	public void OpenOtherChatWindow(int channel)
	{
		chatMsgData.currentChannel = channel;
		AppFacade.getInstance().SendNotification("chatSelectMenu", channel);
	}
}
