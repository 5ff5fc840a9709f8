using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Chat as the player sees it: the chat server's pushes in the main view's chat, and the chat window's lines sent.
public class ChatTests
{
	// A world message the chat server pushes shows in the main view's chat line; the one pushed right after the
	// chat link is made (Chat) shows there and in the chat window's list as well, and the private line pushed after
	// it is in its sender's conversation, with the mini chat's unread tip.
	[Fact]
	public void TheMainViewsChatShowsAWorldMessage()
	{
		Chat(delegate (ConnectionTests.Link link, Socket chat, GameObject main)
		{
			link.PollUntil(() => Shows(main.GetComponentInChildren<MiniChat>(), "[World]Cid:first") && Shows(main.GetComponentsInChildren<ChatWindow>(true)[0], "first"));
			Assert.Contains(main.GetComponentsInChildren<UnifChatContainer>(true), c => c.vo != null && c.vo.roleID == "42" && Shows(c, "psst"));
			Assert.NotNull(main.GetComponentInChildren<MiniChat>().transform.Find("miniPanel/NewChat/tipsSprite"));
			ChatPush(chat, 80200001, new Proto80200001 { content = new List<ProtoChatInfo> { new ProtoChatInfo { channel = 1, name = "Ann", content = "hello all" } } });
			MiniChat mini = main.GetComponentInChildren<MiniChat>();
			link.PollUntil(() => Shows(mini, "[World]Ann:hello all"));
			// A line with the VIP badge of a player of no VIP level.
			ChatPush(chat, 80200001, new Proto80200001 { content = new List<ProtoChatInfo> { new ProtoChatInfo { channel = 1, name = "Bob", content = "vip000 selling swords" } } });
			link.PollUntil(() => Shows(mini, "[World]Bob:      selling swords")); // the badge in place of its code
		});
	}

	// After a private line, the mini chat opens the private channel, where the line typed and sent goes to its
	// sender; on the world channel chosen from the channel list the line goes out on channel 1, and the window lists
	// the world's lines.
	[Fact]
	public void TheChatWindowSendsTheTypedLineToTheChannelShown()
	{
		Chat(delegate (ConnectionTests.Link link, Socket chat, GameObject main)
		{
			ChatPush(chat, 80200003, new Proto80200003 { content = new List<ProtoChatInfo> { new ProtoChatInfo { channel = 5, role_id = 42, name = "Ann", target_id = 7, content = "hi" } } });
			MiniChat mini = main.GetComponentInChildren<MiniChat>();
			ChatWindow window = main.GetComponentsInChildren<ChatWindow>(true)[0];
			link.PollUntil(() => Shows(window, "hi")); // in Ann's conversation
			Click(mini.gameObject);
			PlayerLoop.RunFrames(2);
			Assert.Equal(5, chatMsgData.currentChannel);
			Say(window, "hello Ann");
			Proto10200003 reply = MsgUtil.unSerialize(ChatSent(chat, 10200003), typeof(Proto10200003)) as Proto10200003;
			Assert.Equal((42L, "hello Ann"), (reply.dst_role_id, reply.wcontent));

			Click(window.transform.Find("bottomPanel/inputPanel/channelPanel/channelBg/channel").gameObject); // the channel list
			Click(window.GetComponentsInChildren<UILabel>().First(l => l.text == "World").gameObject);
			Say(window, "hello all");
			Proto10200002 line = MsgUtil.unSerialize(ChatSent(chat, 10200002), typeof(Proto10200002)) as Proto10200002;
			Assert.Equal((1, "hello all"), (line.channel, line.wcontent));
			ChatPush(chat, 80200001, new Proto80200001 { content = new List<ProtoChatInfo> { new ProtoChatInfo { channel = 1, role_id = 43, name = "Bob", content = "hi all" } } });
			link.PollUntil(() => Shows(window, "hi all")); // in the window's list
		});
	}

	// With every private tab taken, the player's own line to Eve waits; closing a tab opens Eve's conversation
	// with the line in it.
	[Fact]
	public void AWaitingConversationOpensWhenATabCloses()
	{
		Chat(delegate (ConnectionTests.Link link, Socket chat, GameObject main)
		{
			ChatWindow window = main.GetComponentsInChildren<ChatWindow>(true)[0];
			for (int id = 43; id < 43 + chatMsgData.maxPrivateChatNumber - 1; id++)
				ChatPush(chat, 80200003, new Proto80200003 { content = new List<ProtoChatInfo> { new ProtoChatInfo { channel = 5, role_id = id, name = "P" + id, target_id = 7, content = "hi " + id } } });
			ChatPush(chat, 80200003, new Proto80200003 { content = new List<ProtoChatInfo> { new ProtoChatInfo { channel = 5, role_id = 7, name = "hero", target_id = 50, content = "see you Eve" } } });
			link.PollUntil(() => Shows(window, "hi 46"));
			Click(main.GetComponentInChildren<MiniChat>().gameObject); // the private channel
			PlayerLoop.RunFrames(2);
			UnifChatContainer c43 = window.GetComponentsInChildren<UnifChatContainer>(true).First(c => c.vo != null && c.vo.roleID == "43");
			Click(chatMsgData.FriendImageDic["43"]); // P43's tab
			Click(c43.transform.Find("43").gameObject);
			Assert.Contains(window.GetComponentsInChildren<UnifChatContainer>(true), c => c.vo != null && c.vo.roleID == "50" && Shows(c, "see you Eve"));
		});
	}

	// The game linked to the test, and the chat server at the chat scene's address of the login's scene list: with
	// the role there, the chat proxy connects to it as at the game's start; the main view's chat is built.
	static void Chat(Action<ConnectionTests.Link, Socket, GameObject> test)
	{
		LanUtil.setData("110239=Horn,World,Team,Faction\n110243=Send");
		// No private tab open yet, as at the game's start.
		chatMsgData.currentChatPerson = -1;
		chatMsgData.currentPrivateChatNumber = 0;
		chatMsgData.FriendImageDic.Clear();
		using (ConnectionTests.Link link = Start())
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			ProtoSceneAddress scene = new ProtoSceneAddress();
			scene.scene_id = PlayerData.getInstance().data.chatScene;
			scene.address = "127.0.0.1";
			scene.port = ((IPEndPoint)listener.LocalEndpoint).Port;
			(ConnectionManager.getConnection("default") as IMainConnection).addScene(scene);
			AppFacade.getInstance().RegisterProxy(new ChatProxy());
			using (Socket chat = listener.AcceptSocket())
			{
				// A world line and Ann's private line pushed right after the chat link is made, heard by the chat
				// link's timer in the frame that builds the main view's chat, before the mini chat's Start.
				ChatPush(chat, 80200001, new Proto80200001 { content = new List<ProtoChatInfo> { new ProtoChatInfo { channel = 1, name = "Cid", content = "first" } } });
				ChatPush(chat, 80200003, new Proto80200003 { content = new List<ProtoChatInfo> { new ProtoChatInfo { channel = 5, role_id = 42, name = "Ann", target_id = 7, content = "psst" } } });
				Thread.Sleep(50);
				PlayerLoop.RunFrame();
				GameObject main = new GameObject("topMiddle");
				ChatUtil.initChatPrefab(main.transform);
				FrameTimerManager.frameHandle();
				PlayerLoop.RunFrames(2);
				test(link, chat, main);
			}
			listener.Stop();
			FrameTimerManager.clear(); // the chat link's timers
		}
	}

	// The chat window's line typed and sent.
	static void Say(ChatWindow window, string text)
	{
		UIInput input = window.transform.Find("bottomPanel/inputPanel/chatInput").GetComponent<UIInput>();
		input.value = "";
		input.Type(text);
		Press(window, b => b.name == "sendBtn");
	}

	static void ChatPush(Socket chat, int type, ProtoMessage msg)
	{
		byte[] body = ProtobufNet.Serialize(msg);
		chat.Send(new[] { 8 + body.Length, type, 0 }.SelectMany(BitConverter.GetBytes).Concat(body).ToArray());
	}

	// The body of the next request of that type on the chat link, running frames (its sends go out on a frame timer).
	static byte[] ChatSent(Socket chat, int type)
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		for (;;)
		{
			while (chat.Available < 4)
			{
				Assert.True(DateTime.Now < end, "not sent: " + type);
				Frame();
				Thread.Sleep(5);
			}
			byte[] head = new byte[4];
			chat.Receive(head);
			byte[] rest = new byte[BitConverter.ToInt32(head, 0)];
			for (int got = 0; got < rest.Length; )
				got += chat.Receive(rest, got, rest.Length - got, SocketFlags.None);
			if (BitConverter.ToInt32(rest, 4) == type)
				return rest[12..];
		}
	}

}
