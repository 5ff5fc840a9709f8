using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Jobs that stopped short, driven as the player does: team, divination, ShuShan, quenching.
public class JobTests12
{
	// The HUD's team tab asks for the team and, with none, creates one; a member's line of the team then pushed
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

	// A member's team dungeon window shows the team's names and turns the dungeon list a page at a drag.
	[Fact]
	public void TheTeamDungeonWindowShowsTheMembersAndTurnsItsListAtADrag()
	{
		Config("fuben", "28100", new Dictionary<string, object> { { "name", "Cave" }, { "type", LanUtil.getValue("102620") }, { "lvl1", 1L } });
		Config("fuben", "30100", new Dictionary<string, object> { { "name", "Tower" }, { "type", LanUtil.getValue("102620") }, { "lvl1", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Cdn(); // the member cells' atlas
			Proto80400306 team = new Proto80400306();
			team.leader_id = 42;
			team.teamer_set = new List<ProtoTeamer> { new ProtoTeamer { role_id = 42, role_name = "Ann", role_level = 31 }, new ProtoTeamer { role_id = 7, role_name = "hero", role_level = 30 } };
			link.Write(80400306, 0, team);
			link.PollUntil(() => { Frame(); return PlayerData.getInstance().data.teamVo.hasTeam; });
			Open("fuBenTeam");
			FuBenTeamWindow w = ModuleConfig.getInstance().getModule("fuBenTeam", false) as FuBenTeamWindow;
			link.PollUntil(() => Shows(w, "Ann"));
			FuBenListDrag list = w.GetComponentInChildren<FuBenListDrag>();
			link.PollUntil(() => Shows(list, "Tower"));
			UICamera.Notify(list.dragPanel.gameObject, "OnPress", true);
			UICamera.Notify(list.dragPanel.gameObject, "OnDrag", new Vector2(-300, 0));
			UICamera.Notify(list.dragPanel.gameObject, "OnPress", false);
			Assert.Equal(1, list.SelectedIndex); // the second dungeon
		}
	}

	// The team dungeon's recruit window lists a player asking to join the team.
	[Fact]
	public void TheRecruitWindowListsAPlayerAskingToJoin()
	{
		using (ConnectionTests.Link link = Start())
		{
			Open("fuBenRecruit");
			FuBenRecruitWindow w = ModuleConfig.getInstance().getModule("fuBenRecruit", false) as FuBenRecruitWindow;
			Proto80100402 ask = new Proto80100402();
			ask.applicant = new ProtoTeamer { role_id = 21, role_name = "Cid", role_level = 40, role_force = 700 };
			link.Write(80100402, 0, ask);
			link.PollUntil(() => Shows(w, "Cid"));
		}
	}

	// The divination window asks for the latest records and lists them, as the record window then does; its PK
	// button opens the PK, and the PK's board, asked for, replaces the board of a draw already made.
	[Fact]
	public void TheDivineWindowListsTheRecordsAndOpensThePk()
	{
		Config("item", "2010004", new Dictionary<string, object> { { "name", "Jade" }, { "color", 1L } });
		Config("item", "2010005", new Dictionary<string, object> { { "name", "Amber" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Open("divine");
			Proto51401701 board = new Proto51401701();
			board.item_list = new List<ProtoItem> { new ProtoItem { id = 2010004, index = 3, amount = 1 } };
			board.own_list = new List<ProtoItem> { new ProtoItem { id = 2010004, index = 3, amount = 1 } };
			board.left_times = 4; // one draw made
			board.once_cost = board.all_cost = new ProtoPairObj();
			link.Write(51401701, 0, board);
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
			Proto51401709 pk = new Proto51401709();
			pk.item_list = new List<ProtoItem> { new ProtoItem { id = 2010005, index = 3, amount = 1 } };
			pk.own_list = new List<ProtoItem> { new ProtoItem { id = 2010005, index = 3, amount = 1 } };
			link.Write(51401709, 0, pk);
			ProductPanel product = w.GetComponentInChildren<ProductPanel>();
			link.PollUntil(() => { Frame(); return product.GetComponentsInChildren<DivineCellItem>(true).Where(c => c._data != null)
				.Select(c => c._data.id).SequenceEqual(new[] { "2010005", "2010005" }); });
		}
	}

	// The ShuShan window asks for the bosses and shows the first floor's boss, its state and its last killer from
	// the boss list the server then pushes, and the second and third floors' tabs show those floors' bosses.
	[Fact]
	public void TheShuShanWindowShowsTheBossesOfEachFloor()
	{
		LanUtil.setData("106101=Alive\n106102=Killer:");
		Config("robot", "101", new Dictionary<string, object> { { "name", "Fire ox" }, { "exp", "500" } });
		Config("robot", "201", new Dictionary<string, object> { { "name", "Ice wolf" }, { "exp", "800" } });
		Config("robot", "301", new Dictionary<string, object> { { "name", "Thunder hawk" }, { "exp", "900" } });
		Config("shushan", "1", new Dictionary<string, object> { { "level", 1L }, { "101", new Dictionary<string, object> { { "award", new List<object> { new Dictionary<string, object> { { "id", "2" }, { "count", 5L } } } } } } });
		Config("shushan", "2", new Dictionary<string, object> { { "level", 1L }, { "201", new Dictionary<string, object> { { "award", new List<object>() } } } });
		Config("shushan", "3", new Dictionary<string, object> { { "level", 1L }, { "301", new Dictionary<string, object> { { "award", new List<object>() } } } });
		using (ConnectionTests.Link link = Start())
		{
			Open("shuShan");
			link.Read(10401102);
			Proto80401101 r = new Proto80401101();
			r.boss_info = new List<ProtoShusanBoss> { new ProtoShusanBoss { boss_id = 1, boss_sort = 101, floor = 1, last_role_id = 42, last_role_name = "Ann" },
				new ProtoShusanBoss { boss_id = 2, boss_sort = 201, floor = 2, born_time = 0 }, new ProtoShusanBoss { boss_id = 3, boss_sort = 301, floor = 3 } };
			link.Write(80401101, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("shuShan", false);
			link.PollUntil(() => Shows(w, "Fire ox") && Shows(w, "Alive") && Shows(w, "Killer:Ann[-]"));
			Click(w.GetComponentsInChildren<UISprite>(true).First(s => s.name == "1" && s.spriteName == "buttonListNormal").gameObject); // the second floor
			Assert.True(Shows(w, "Ice wolf"));
			Click(w.GetComponentsInChildren<UISprite>(true).First(s => s.name == "2" && s.spriteName == "buttonListNormal").gameObject); // the third floor
			Assert.True(Shows(w, "Thunder hawk"));
		}
	}

	// A floor the server lists no boss for yet shows none, and the floors still switch: back on the first floor its
	// boss shows, and the empty floor opens again without the first floor's fire.
	[Fact]
	public void TheShuShanWindowSwitchesThroughAFloorWithNoBoss()
	{
		Config("robot", "101", new Dictionary<string, object> { { "name", "Fire ox" }, { "exp", "500" } });
		Config("shushan", "1", new Dictionary<string, object> { { "level", 1L }, { "101", new Dictionary<string, object> { { "award", new List<object>() } } } });
		using (ConnectionTests.Link link = Start())
		{
			Open("shuShan");
			link.Read(10401102);
			Proto80401101 r = new Proto80401101();
			r.boss_info = new List<ProtoShusanBoss> { new ProtoShusanBoss { boss_id = 1, boss_sort = 101, floor = 1 } };
			link.Write(80401101, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("shuShan", false);
			link.PollUntil(() => Shows(w, "Fire ox"));
			Func<string, UISprite> tab = name => w.GetComponentsInChildren<UISprite>(true).First(s => s.name == name && s.spriteName.StartsWith("buttonList"));
			Click(tab("1").gameObject); // the second floor, no boss
			Click(tab("0").gameObject);
			Assert.True(Shows(w, "Fire ox"));
			Click(tab("1").gameObject);
			Assert.DoesNotContain(w.GetComponentsInChildren<SimpleBg>(), b => b.Url.EndsWith("shushanWinBgFire.png"));
		}
	}

	// The forge group's quenching tab opens the quenching window; one key puts four like pieces of the bag in, and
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
