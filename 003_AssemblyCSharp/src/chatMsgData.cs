using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Chat state shared by the chat window, the mini chat, the private chat tabs and ChatProxy.
/// </summary>
public class chatMsgData
{
	public static bool isOpenChatWindow;
	/// <summary>
	/// Channel tab shown in the chat window (0 is the world channel).
	/// </summary>
	public static int currentChannel;

	/// <summary>
	/// Private chat: the partner whose tab is shown (-1: none), the open tabs by partner id and
	/// the unread counts by partner id.
	/// </summary>
	public static long currentChatPerson = -1;
	public static int currentPrivateChatNumber;
	public static int maxPrivateChatNumber = 5;
	public static Dictionary<string, GameObject> FriendImageDic = new Dictionary<string, GameObject>();
	public static Dictionary<string, int> newMessageGuys = new Dictionary<string, int>();

	/// <summary>
	/// Voice messages: clips sent and waiting for their id, and a cache of at most
	/// voiceListMaxValue clips by id with the ids in arrival order.
	/// </summary>
	public static List<VoiceMsgVO> tempVoice = new List<VoiceMsgVO>();
	public static Dictionary<long, VoiceMsgVO> voiceDic = new Dictionary<long, VoiceMsgVO>();
	public static List<long> saveVoiceList = new List<long>();
	public static int voiceListMaxValue = 20;

	/// <summary>
	/// Tokens drawn as pictures in chat text: an emoticon "/" and two digits (sprite
	/// chatEmoticonNN) and a VIP badge "vip" and three digits of level.
	/// </summary>
	public static string getRegExp()
	{
		return @"vip\d{3}|/\d{2}";
	}

	/// <summary>
	/// Shout texts by shout id (the NewRadio config).
	/// </summary>
	public static Dictionary<string, object> getConfig()
	{
		return ConfigManager.getInstance().getMiniJson("NewRadio") as Dictionary<string, object>;
	}
}
