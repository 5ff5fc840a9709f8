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

// Jobs that stopped short, driven as the player does: chat, team, divination, ShuShan, quenching.
public class JobTests12
{
	// J1: after a private line, the mini chat opens the private channel, where the line typed and sent goes to its
	// sender; on the world channel chosen from the channel list the line goes out on channel 1, and the window lists
	// the world's lines.
	[Fact]
	public void TheChatWindowSendsTheTypedLineToTheChannelShown()
	{
		LanUtil.setData("110239=Horn,World,Team,Faction\n110243=Send");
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
				GameObject main = new GameObject("topMiddle");
				ChatUtil.initChatPrefab(main.transform);
				PlayerLoop.RunFrames(2);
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

	// J38: the HUD's team tab asks for the team and, with none, creates one; a member's line of the team then pushed
	// opens the leader's menu, whose kick asks to put that member out.
	[Fact]
	public void TheTeamTabCreatesATeamAndItsMemberLineOpensTheLeadersMenu()
	{
		using (ConnectionTests.Link link = Start())
		{
			GameObject hud = new GameObject("mainPanel");
			new TaskAndTeamPanel(hud);
			PlayerLoop.RunFrames(2);
			Click(hud.GetComponentsInChildren<UISprite>(true).First(s => s.spriteName == "team_btn_icon").gameObject);
			link.Read(10100301);
			PlayerLoop.RunFrames(2);
			Press(TeamPanel.content.transform, b => b.name == "btnCreate");
			link.Read(10100302);
			Proto80400306 team = new Proto80400306();
			team.leader_id = 7;
			team.teamer_set = new List<ProtoTeamer> { new ProtoTeamer { role_id = 7, role_name = "hero", role_level = 30 }, new ProtoTeamer { role_id = 42, role_name = "Ann", role_level = 31 } };
			link.Write(80400306, 0, team);
			link.PollUntil(() => Shows(TeamPanel.content.transform, "Ann  31"));
			Click(TeamPanel.content.GetComponentsInChildren<UILabel>().First(l => l.text == "Ann  31").gameObject);
			PlayerLoop.RunFrames(3);
			Press(MenuPopUpList.instance, b => b.name == MenuPopUpList.T_LEAGER_TEAM[0]); // put out of the team
			Assert.Equal(42L, (MsgUtil.unSerialize(link.Read(10100304).body, typeof(Proto10100304)) as Proto10100304).role_id);
		}
	}

	// J35: the divination window asks for the latest records and lists them, as the record window then does; its PK
	// button opens the PK, and the PK's board is asked for.
	[Fact]
	public void TheDivineWindowListsTheRecordsAndOpensThePk()
	{
		Config("item", "2010004", new Dictionary<string, object> { { "name", "Jade" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Open("divine");
			link.Read(11401708);
			Proto51401708 r = new Proto51401708();
			r.record_list = new List<ProtoDivineRecord> { new ProtoDivineRecord { role_name = "Ann", item_id = 2010004, item_amount = 1 },
				new ProtoDivineRecord { role_name = "Bob", item_id = 2010004, item_amount = 2 } };
			link.Write(51401708, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("divine", false);
			link.PollUntil(() => Shows(w, "Ann Jade*1\nBob Jade*2\n"));
			Open("divinenotice");
			Assert.True(Shows(ModuleConfig.getInstance().getModule("divinenotice", false), "Ann Jade*1\nBob Jade*2\n"));

			Press(w, b => b.name == "btnPk");
			link.Read(11401704);
			link.Write(51401704, 0, null);
			Sent(link, 11401709);
		}
	}

	// J33: the ShuShan window asks for the bosses and shows the first floor's boss, its state and its last killer from
	// the boss list the server then pushes, and the second floor's tab shows that floor's boss.
	[Fact]
	public void TheShuShanWindowShowsTheBossesOfEachFloor()
	{
		LanUtil.setData("106101=Alive\n106102=Killer:");
		Config("robot", "101", new Dictionary<string, object> { { "name", "Fire ox" }, { "exp", "500" } });
		Config("robot", "201", new Dictionary<string, object> { { "name", "Ice wolf" }, { "exp", "800" } });
		Config("shushan", "1", new Dictionary<string, object> { { "level", 1L }, { "101", new Dictionary<string, object> { { "award", new List<object> { new Dictionary<string, object> { { "id", "2" }, { "count", 5L } } } } } } });
		Config("shushan", "2", new Dictionary<string, object> { { "level", 1L }, { "201", new Dictionary<string, object> { { "award", new List<object>() } } } });
		using (ConnectionTests.Link link = Start())
		{
			Open("shuShan");
			link.Read(10401102);
			Proto80401101 r = new Proto80401101();
			r.boss_info = new List<ProtoShusanBoss> { new ProtoShusanBoss { boss_id = 1, boss_sort = 101, floor = 1, last_role_id = 42, last_role_name = "Ann" },
				new ProtoShusanBoss { boss_id = 2, boss_sort = 201, floor = 2, born_time = 0 } };
			link.Write(80401101, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("shuShan", false);
			link.PollUntil(() => Shows(w, "Fire ox") && Shows(w, "Alive") && Shows(w, "Killer:Ann[-]"));
			Click(w.GetComponentsInChildren<UISprite>(true).First(s => s.name == "1" && s.spriteName == "buttonListNormal").gameObject); // the second floor
			Assert.True(Shows(w, "Ice wolf"));
		}
	}

	// J18: the forge group's quenching tab opens the quenching window; one key puts four like pieces of the bag in, and
	// its button asks to quench them.
	[Fact]
	public void TheForgeGroupsQuenchingTabQuenchesFourLikePieces()
	{
		LanUtil.setData("100222=[{0}]{1}[-]");
		Config("equipProperty", "1", new Dictionary<string, object> { { "refine_process", new List<object> { 10L, 20L } }, { "refine_result", new List<object>() },
			{ "refine_attr_type", 1L }, { "cost_perfect_item", new List<object> { new List<object>(), new List<object>() } } });
		Config("item", "1010301", new Dictionary<string, object> { { "name", "Bronze sword" }, { "color", 4L }, { "use_lvl", 20L }, { "part", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			PlayerInfoUtil.equipList.Clear();
			PackListUtil.getInstance().setDataProvides(20, Enumerable.Range(1, 4).Select(i => new PackUpdateVO(2, i, "1010301", 1) { equipData = new PackEquipUpdateVO() }).ToList());
			MainWinUtil.OpenFunction("EquipQuenching", true); // as the opened modules of the login name it
			Open("equipintensify");
			Popup forge = ModuleConfig.getInstance().getModule("equipintensify", false);
			while (Time.realtimeSinceStartup - MainWinUtil.lastClickTime <= 0.5f)
				Thread.Sleep(10); // the tabs take a click half a second after the last
			Press(forge, b => b.name == "EquipQuenching");
			PlayerLoop.RunFrames(3);
			Popup w = ModuleConfig.getInstance().getModule("EquipQuenching", false);
			Press(w, b => b.name == "oneKeyBtn");
			Press(w, b => b.name == "handleBtn");
			Proto11400618 ask = MsgUtil.unSerialize(link.Read(11400618).body, typeof(Proto11400618)) as Proto11400618;
			Assert.Equal((4, 20, 4), (ask.color, ask.level, ask.item_list.Count));
			Assert.Equal(new[] { 1, 2, 3, 4 }, ask.item_list.Select(i => i.item_index).OrderBy(i => i));
			w.destroy(); // closed, which lets the equipment list refresh again for the next windows
		}
	}
}
