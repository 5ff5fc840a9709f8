using System.Collections.Generic;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using Proto;
using UnityEngine;

/// <summary>
/// Chat text helpers and the chat views' object trees.
/// </summary>
public class ChatUtil
{
	/// <summary>Emoticons drawn per message; later ones stay as text.</summary>
	public static int maxChatFace = 5;
	/// <summary>Unread messages of the team and faction channels.</summary>
	public static Dictionary<string, int> chatNumDic = new Dictionary<string, int> { { "team", 0 }, { "faction", 0 } };
	/// <summary>True while the horn (row 0 of the channel list) is chosen.</summary>
	public static bool isHorn = false;
	/// <summary>Items shown in chat; a "getItemDetail,i" link names entry i.</summary>
	public static List<FlauntVO> itemDetailArr = new List<FlauntVO>();
	/// <summary>Text colour of channels 0 (system) to 6 (peak match).</summary>
	private static Color[] channelColors = new Color[] { new Color(1f, 0.85f, 0.2f), Color.white, new Color(0.4f, 0.8f, 1f), new Color(0.4f, 1f, 0.4f), new Color(1f, 0.6f, 0.2f), new Color(1f, 0.5f, 0.9f), new Color(1f, 0.6f, 0.2f) };

	/// <summary>
	/// Text of a message. The chat window's lists (UnifChatContainer) show the sender on a label
	/// of its own, cut off before the "♈" mark; the one-line views ("mini") put the channel name
	/// (text 110239: horn, world, team, faction) and the sender first.
	/// </summary>
	public static string getMsgTitlel(ProtoChatInfo info, string type)
	{
		if (type != "mini")
			return info.name + "♈" + info.content;
		string title = "";
		string[] names = LanUtil.getValue(110239).Split(',');
		if (info.channel > 0 && info.channel < names.Length)
			title = "[" + names[info.channel] + "]";
		if (!string.IsNullOrEmpty(info.name))
			title += info.name + ":";
		return title + info.content;
	}

	/// <summary>Colours a message label by its channel; the view type and colour arguments are not needed for that.</summary>
	public static void chatColor(UILabel label, int channel, string type, string color)
	{
		if (label != null && channel >= 0 && channel < channelColors.Length)
			label.color = channelColors[channel];
	}

	/// <summary>Removes colour markup ("[rrggbb]", "[-]") from typed text.</summary>
	public static string filterColor(string str)
	{
		return str == null ? "" : Regex.Replace(str, @"\[[0-9a-fA-F]{6}\]|\[-\]", "");
	}

	public static bool checkStringIsNum(string str)
	{
		return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^[0-9]+$");
	}

	/// <summary>Input check: no character more once the text has maxChars.</summary>
	public static char CheckInput(int maxChars, string text, char nextChar)
	{
		if (maxChars > 0 && text != null && text.Length >= maxChars)
			return '\0';
		return nextChar;
	}

	/// <summary>
	/// The main view's chat: "chatwindow2" (the window, shut, holding the private chat, the
	/// other channels' lines, and at its foot the channel list, five levels down as ChannelChange
	/// finds the window, the typed line and the send button) beside the MiniChat line, whose
	/// "miniPanel" holds the "shadowBG" background and the "NewChat" button, and the horn banner;
	/// ChatMediator hands them the chat notifications.
	/// </summary>
	public static GameObject initChatPrefab(Transform parent)
	{
		GameObject root = UICreate.createGameObject(parent.gameObject, 0, 0, 0);
		root.name = "chatPrefab";
		GameObject window = UICreate.createGameObject(root, 0, 0, 0);
		window.name = "chatwindow2";
		window.SetActive(false);
		GameObject priv = UICreate.createGameObject(window, 0, 0, 0);
		priv.name = "privateChat";
		UICreate.createGameObject(priv, 0, 0, 0).name = "ContantPanel";
		UICreate.createGameObject(priv, 0, 0, 0).name = "ImagePanel";
		UICreate.createLabel(priv, "", -210, -200, 400, 30, 20).name = "noticeMsg";
		ChatWindow chatWindow = window.AddComponent<ChatWindow>();
		chatWindow.privateChat = priv.AddComponent<PrivateChatHandler>();
		GameObject unif = initPrivateContainer(window.transform);
		unif.name = "unifChat";
		unif.transform.FindChild("closeBtn").gameObject.SetActive(false);
		chatWindow.unifChat = unif.GetComponent<UnifChatContainer>();
		GameObject bottom = UICreate.createGameObject(window, 0, -230, 0);
		bottom.name = "bottomPanel";
		GameObject bar = UICreate.createGameObject(bottom, 0, 0, 0);
		bar.name = "inputPanel";
		GameObject channels = UICreate.createGameObject(bar, -480, 0, 0);
		channels.name = "channelPanel";
		GameObject channelBg = UICreate.createGameObject(channels, 0, 0, 0);
		channelBg.name = "channelBg";
		UISlicedSprite channel = UICreate.createSlicedSprite(channelBg, "buttonListNormal", MyUISettings.atlas, 0, 0, 0, 0);
		channel.name = "channel";
		channel.SetDimensions(80, 50);
		channel.gameObject.AddComponent<ChannelChange>();
		chatWindow.input = UICreate.createInput(bar, -380, 20, 600, 40);
		chatWindow.input.name = "chatInput";
		Button send = UICreate.createButton(bar, LanUtil.getValue(110243), 300, 0, 125, 60, 24);
		send.name = "sendBtn";
		send.onClick = chatWindow.send;
		GameObject mini = UICreate.createGameObject(root, 0, 0, 0);
		mini.name = "miniChat";
		GameObject panel = UICreate.createGameObject(mini, 0, 0, 0);
		panel.name = "miniPanel";
		UISlicedSprite bg = UICreate.createSlicedSprite(panel, "shadowBG", MyUISettings.atlas, 0, 0, 0, 0);
		bg.name = "shadowBG";
		bg.pivot = UIWidget.Pivot.TopLeft;
		bg.SetDimensions(360, 40);
		UISprite chat = UICreate.createUISprite(panel, "chatPopNormal", -26, -5);
		chat.name = "NewChat";
		UIEventListener.Get(chat.gameObject);
		mini.AddComponent<BoxCollider>();
		// The parts MiniChat's Start finds, handed over now: a line pushed before that Start shows too.
		MiniChat miniChat = mini.AddComponent<MiniChat>();
		miniChat.miniPanel = panel;
		miniChat.backGround = bg;
		miniChat.chatSprite = chat;
		miniChat.msgSP = chat;
		miniChat.GoTemplate = initGoTemplate(window.transform).transform;
		UICreate.createGameObject(root, 0, 0, 0).AddComponent<ShowHorn>();
		AppFacade.getInstance().RegisterMediator(new ChatMediator(root));
		return root;
	}

	/// <summary>Hidden templates the chat views copy: "chatLabel", "chatSprite" (emoticon) and "chatPop" (the bubble, sliced as UnifChatContainer sizes it).</summary>
	public static GameObject initGoTemplate(Transform parent)
	{
		GameObject go = UICreate.createGameObject(parent.gameObject, 0, 0, 0);
		go.name = "GoTemplate2";
		UICreate.createLabel(go, "", 0, 0, 400, 30, 20).name = "chatLabel";
		UICreate.createUISprite(go, "chatSprite", 0, 0).name = "chatSprite";
		UICreate.createSlicedSprite(go, "chatPop", MyUISettings.atlas, 0, 0, 0).name = "chatPop";
		go.SetActive(false);
		return go;
	}

	/// <summary>One private conversation: its scrolled message list, the "dialogueLab" heading and the "closeBtn".</summary>
	public static GameObject initPrivateContainer(Transform parent)
	{
		GameObject go = UICreate.createGameObject(parent.gameObject, 0, 0, 0);
		go.name = "privateContainer";
		GameObject drag = UICreate.createGameObject(go, 0, 0, 0);
		drag.name = "DragPanel";
		drag.AddComponent<UIPanel>();
		drag.AddComponent<BoxCollider>();
		drag.AddComponent<UIDraggablePanel>();
		UICreate.createLabel(go, "", -210, 175, 400, 30, 20).name = "dialogueLab";
		UISprite close = UICreate.createUISprite(go, "closeBtn", 230, 175);
		close.name = "closeBtn";
		close.gameObject.AddComponent<BoxCollider>();
		UnifChatContainer c = go.AddComponent<UnifChatContainer>();
		c.DragPanel = drag;
		c.GoTemplate = initGoTemplate(go.transform).transform;
		return go;
	}

	/// <summary>The tab of a private conversation, named after the other role's id.</summary>
	public static GameObject initPrivateChat(GameObject parent, string roleId, float x, float y, float z)
	{
		GameObject go = UICreate.createGameObject(parent, x, y, z);
		go.name = roleId;
		UISprite bg = UICreate.createUISprite(go, "buttonListNormal", -15, 0);
		bg.name = "backGround";
		bg.SetDimensions(85, 45);
		UICreate.createLabel(go, "", 0, 0, 80, 30, 20).name = "Label";
		UISprite mark = UICreate.createUISprite(go, "tipsIcon", 25, 15);
		mark.name = "messageMark";
		mark.gameObject.SetActive(false);
		go.AddComponent<BoxCollider>().size = new Vector3(100, 45, 0);
		go.AddComponent<PrivateChatTabPre>();
		return go;
	}
}
