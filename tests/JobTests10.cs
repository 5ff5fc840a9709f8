using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests10
{
	// The siege store asks for its gift-shop goods and shows the goods the server sends; buying one goes
	// to the siege store (10101607), not to the NPC shop.
	[Fact]
	public void TheSiegeStoreShowsItsGoodsReplyAndBuysThere()
	{
		LanUtil.setData("100307=Total:");
		Config("item", "2010003", new Dictionary<string, object> { { "name", "Siege banner" }, { "color", 1L } });
		Config("item", "2010004", new Dictionary<string, object> { { "name", "Siege drum" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Open("factionsiegestore");
			Proto10101606 ask = MsgUtil.unSerialize(link.Read(10101606).body, typeof(Proto10101606)) as Proto10101606;
			Assert.Equal(1, ask.type);
			Proto50101606 r = new Proto50101606();
			r.type = 1;
			r.item_list = new List<ProtoShopItem>();
			foreach (int id in new[] { 2010003, 2010004 })
			{
				ProtoShopItem i = new ProtoShopItem();
				i.item_id = id;
				i.money_type = 3;
				i.cur_money = id == 2010003 ? 120 : 80;
				i.total_amount = 1;
				i.need_item = new List<ProtoPairObj>();
				r.item_list.Add(i);
			}
			link.Write(50101606, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("factionsiegestore", false);
			link.PollUntil(() => Shows(w, "Siege banner") && Shows(w, "Siege drum"));
			Assert.True(Shows(w, "120"));

			// The drum's buy button opens the amount dialog, whose button asks to confirm.
			FactionSiegeStoreListCell drum = w.GetComponentsInChildren<FactionSiegeStoreListCell>(true).First(c => c.itemcell.id == "2010004");
			Press(drum, b => b.name == "buyBtn");
			ShopBuyWindow dialog = ShopBuyWindow.getInstance();
			link.PollUntil(() => Shows(dialog, "Total:80"));
			Press(dialog, b => b.label != null && b.label.text == LanUtil.getValue("100310"));
			PlayerLoop.RunFrames(5);
			Press(MyAlert.getInstance(), b => b.label != null && b.label.text == MyAlert.OK_STR);
			Proto10101607 buy = MsgUtil.unSerialize(Sent(link, 10101607), typeof(Proto10101607)) as Proto10101607;
			Assert.Equal(1, buy.type);
			Assert.Equal(2010004, buy.item_id);
			Assert.Equal(1, buy.item_amount);
		}
	}

	// The other player's yes opens the trade window on their name; locking and closing it go to the server, an item is not used meanwhile.
	[Fact]
	public void AnAcceptedTradeOpensTheTradeWindowAndLocks()
	{
		LanUtil.setData("110100=Trading with {0}\n110103=Lock");
		using (ConnectionTests.Link link = Start())
		{
			Proto80400242 yes = new Proto80400242();
			yes.respone_type = 1;
			yes.role_id = 99;
			yes.role_name = "Bob";
			link.Write(80400242, 0, yes);
			link.PollUntil(() => ModuleConfig.getInstance().getModule("Trade", false) != null);
			Popup w = ModuleConfig.getInstance().getModule("Trade", false);
			link.PollUntil(() => Shows(w, "Trading with Bob"));
			Press(w, b => b.label != null && b.label.text == "Lock");
			link.Read(11402405);
			Config("item", "2010004", new Dictionary<string, object> { { "name", "Herb" }, { "color", 1L } });
			PackUtil.getInstance().useThing(MoreUtil.PackVo("2010004")); // no item is used while trading
			w.destroy(); // closing it calls the trade off
			int type;
			while ((type = link.Read().type) != 11402407)
				Assert.NotEqual(11400106, type);
		}
	}

	// The sworn window asks for the bond and shows the oath and the bond's level the server sends.
	[Fact]
	public void TheSwornWindowShowsTheBondReply()
	{
		LanUtil.setData("101411=Name");
		Config("brother", "need", new List<object> { 100L, 200L });
		using (ConnectionTests.Link link = Start())
		{
			SwornUtil.isSworned = true;
			SwornUtil.openIndex = 0;
			TipsIconVo.tipsStatue = new Dictionary<int, int> { { 1045, 0 } }; // the world's tip push: the sworn tip unlit
			Open("Sworn");
			link.Read(10101702);
			Proto50101702 r = new Proto50101702();
			r.level = 1;
			r.promise = "Together forever";
			r.total_emotion = 30;
			r.brother_list = new List<ProtoBrotherInfo>();
			ProtoBrotherInfo b = new ProtoBrotherInfo();
			b.role_id = 42;
			b.role_name = "Lily";
			b.role_level = 35;
			b.role_career = 1;
			b.emotion = 12;
			r.brother_list.Add(b);
			link.Write(50101702, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("Sworn", false);
			link.PollUntil(() => Shows(w, "Together forever"));
			Assert.True(Shows(w, "1\n30\n100"));
		}
	}


	// The keepsake tab asks for the marriage and shows the partner; a confirmed divorce goes to the server and its reply closes the window.
	[Fact]
	public void TheKeepsakeTabShowsThePartnerAndSendsTheDivorce()
	{
		Cdn();
		LanUtil.setData("107905={0} wed {1}\n110386=Divorce");
		Config("marryconsumetool", "titles", new List<object>());
		Config("marryconsumetool", "2", new Dictionary<string, object> { { "id", "2010006" }, { "num", 1L }, { "copper", 100L } });
		Config("marryconsumetool", "10", new Dictionary<string, object> { { "id", "2010006" }, { "num", 9L }, { "copper", 900L } });
		Config("item", "2010005", new Dictionary<string, object> { { "name", "Jade ring" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			MarryUtil.isMarried = true;
			Open("marriage");
			Popup w = ModuleConfig.getInstance().getModule("marriage", false);
			Sent(link, 10101407);
			Proto50101407 r = new Proto50101407();
			r.partner_name = "Lily";
			r.keepsake_id = 2010005;
			r.keepsake_level = 1;
			r.intimacy = 520;
			link.Write(50101407, 0, r);
			link.PollUntil(() => Shows(w, "Jade ring") && w.GetComponentsInChildren<UILabel>(true).Any(l => l.text.EndsWith(" wed Lily")));
			// At the top level (10) the keepsake shows no upgrade cost and no progress.
			r.keepsake_level = 10;
			link.Write(50101407, 0, r);
			link.PollUntil(() => Shows(w, "+10"));
			Assert.False(w.GetComponentsInChildren<ProgressBar>(true).First(b => b.name == "progressbar").gameObject.activeSelf);
			Press(w, b => b.label != null && b.label.text == "Divorce");
			PlayerLoop.RunFrames(5);
			Press(MyAlert.getInstance(), b => b.label != null && b.label.text == MyAlert.OK_STR);
			link.Read(10101404);
			link.Write(50101404, 0, null);
			link.PollUntil(() => ModuleConfig.getInstance().getModule("marriage", false) == null);
			Assert.False(MarryUtil.isMarried);
		}
	}

	// The server's welcome push opens the welcome window with the time the player was away.
	[Fact]
	public void TheWelcomePushShowsTheTimeAway()
	{
		using (ConnectionTests.Link link = Start())
		{
			Proto80400109 away = new Proto80400109();
			away.last = 90061;
			link.Write(80400109, 0, away);
			link.PollUntil(() => ModuleConfig.getInstance().getModule("WelcomeWindow", false) != null);
			Popup w = ModuleConfig.getInstance().getModule("WelcomeWindow", false);
			link.PollUntil(() => Shows(w, "1d 1h 1m"));
		}
	}

	// The training window asks for its state and shows the spirit the server sends.
	[Fact]
	public void TheTrainingWindowShowsTheSpiritReply()
	{
		LanUtil.setData("108010=Spirit {0}\n108011=Immortal {0}");
		using (ConnectionTests.Link link = Start())
		{
			Open("Training");
			link.Read(11402205);
			Proto51402205 r = new Proto51402205();
			r.nimbus_num = 77;
			r.god_num = 5;
			r.cloud_type_vc = new List<int>();
			r.cloud_vc = new List<int>();
			link.Write(51402205, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("Training", false);
			link.PollUntil(() => Shows(w, "Spirit 77"));
			Assert.True(Shows(w, "Immortal 5"));
		}
	}

	// The faction warehouse opens, asks for its goods and shows them with the requests left; asking for one
	// takes it out (10100805) and the reply shows one request less; the take-out button lists the requests and
	// the records.
	[Fact]
	public void TheFactionWarehouseShowsItsGoodsAndAsksForOne()
	{
		LanUtil.setData("110047={0} requests left");
		Config("item", "2010006", new Dictionary<string, object> { { "name", "Iron ore" }, { "color", 1L } });
		Config("item", "2010007", new Dictionary<string, object> { { "name", "Jade" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Open("FactionWarehouse");
			link.Read(10100808);
			link.Read(10100801);
			Proto50100801 goods = new Proto50100801();
			goods.item_list = new List<ProtoItem> { new ProtoItem { id = 2010006, index = 0, amount = 1 }, new ProtoItem { id = 2010007, index = 1, amount = 5 } };
			goods.left_times = 4;
			goods.total_times = 5;
			goods.pack_size = 20;
			link.Write(50100801, 0, goods);
			Popup w = ModuleConfig.getInstance().getModule("FactionWarehouse", false);
			FactionWarehouseContainer store = w.GetComponentsInChildren<FactionWarehouseContainer>(true)[0];
			link.PollUntil(() => Shows(w, "4 requests left") && store.getCellValueByID("2010006") != null && store.getCellValueByID("2010007") != null);

			// The ore's cell opens its detail, whose button asks for it.
			Click(store.getCellValueByID("2010006").gameObject);
			link.PollUntil(() => { Frame(); return ModuleConfig.getInstance().getModule("itemDetail", false) != null; });
			PlayerLoop.RunFrames(5);
			Press(ModuleConfig.getInstance().getModule("itemDetail", false), b => b.name == "onTakeOut");
			Proto10100805 ask = MsgUtil.unSerialize(Sent(link, 10100805), typeof(Proto10100805)) as Proto10100805;
			Assert.Equal(2010006, ask.item_id);
			Assert.Equal(0, ask.item_index);
			Assert.Equal(1, ask.item_num);
			Proto50100805 r = new Proto50100805();
			r.left_times = 3;
			link.Write(50100805, 0, r);
			link.PollUntil(() => Shows(w, "3 requests left"));

			Press(store, b => b.name == "takeOutBtn");
			PlayerLoop.RunFrames(3);
			Assert.Equal(1, (MsgUtil.unSerialize(Sent(link, 10100802), typeof(Proto10100802)) as Proto10100802).page_index);
			Sent(link, 10100807);
			Proto50100802 asked = new Proto50100802();
			asked.apply_list = new List<ProtoLeagueStoreApply> {
				new ProtoLeagueStoreApply { apply_id = 1L << 40, role_name = "hero", item_id = 2010006, item_num = 1 },
				new ProtoLeagueStoreApply { apply_id = (1L << 40) + 1, role_name = "Ann", item_id = 2010007, item_num = 2 } };
			link.Write(50100802, 0, asked);
			Proto50100807 records = new Proto50100807();
			records.record_list = new List<ProtoLeagueStoreApplyHis> {
				new ProtoLeagueStoreApplyHis { role_name = "Bob", item_id = 2010007, item_num = 3 },
				new ProtoLeagueStoreApplyHis { role_name = "Cid", item_id = 2010006, item_num = 1 } };
			link.Write(50100807, 0, records);
			AskForGoodsWindow list = AskForGoodsWindow.getInstance();
			link.PollUntil(() => Shows(list, "hero  Iron orex1") && Shows(list, "Ann  Jadex2") && Shows(list, "Bob  Jadex3") && Shows(list, "Cid  Iron orex1"));
		}
	}

	// The peak tournament opens on the player's team and shows the team the server sends; its other-teams
	// tab lists the teams of the division.
	[Fact]
	public void ThePeakTournamentShowsMyTeamAndTheOtherTeams()
	{
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			Open("peakVS");
			Popup w = ModuleConfig.getInstance().getModule("peakVS", false);
			Sent(link, 10101501);
			Proto50101501 r = new Proto50101501();
			r.is_create = 1;
			r.team_name = "Tigers";
			r.team_force = 4321;
			r.left_signup_tick = -1;
			r.teamer_info = new List<ProtoRoleInfo>();
			link.Write(50101501, 0, r);
			link.PollUntil(() => Shows(w, "Tigers"));
			Assert.True(Shows(w, "4321"));

			Click(w.GetComponentsInChildren<AtlasButton>(true).First(b => b.name == "OtherTeam").gameObject);
			Assert.Equal(0, (MsgUtil.unSerialize(Sent(link, 10101509), typeof(Proto10101509)) as Proto10101509).data_type);
			Proto50101509 teams = new Proto50101509();
			teams.team_list = new List<ProtoTravelTeam> {
				new ProtoTravelTeam { team_id = 11, team_name = "Lions", leader_name = "Ann", server_name = "S1", team_force = 900, teamer_amount = 3 },
				new ProtoTravelTeam { team_id = 12, team_name = "Bears", leader_name = "Bob", server_name = "S2", team_force = 800, teamer_amount = 2 } };
			link.Write(50101509, 0, teams);
			link.PollUntil(() => Shows(w, "Lions") && Shows(w, "Bears"));
			Assert.True(Shows(w, "Ann") && Shows(w, "S2"));

			// The record window lists the team's matches, one row a match.
			Open("peakVsRecord");
			Sent(link, 10101520);
			Proto50101520 record = new Proto50101520();
			record.military_exploits_list = new List<ProtoMilitaryExploits> {
				new ProtoMilitaryExploits { type = 10003, team_name = "Lions", win_times = 2, loss_times = 1, result = 1 },
				new ProtoMilitaryExploits { type = 2, team_name = "Bears", win_times = 0, loss_times = 2, result = 2 } };
			link.Write(50101520, 0, record);
			Popup rw = ModuleConfig.getInstance().getModule("peakVsRecord", false);
			link.PollUntil(() => Shows(rw, "Lions") && Shows(rw, "Bears"));
			Assert.True(Shows(rw, "2:1") && Shows(rw, "0:2"));

			// The request window's second tab lists the players asking to join, one row a player.
			Open("peakVsRequest");
			Popup q = ModuleConfig.getInstance().getModule("peakVsRequest", false);
			PlayerLoop.RunFrames(3);
			Click(q.GetComponentsInChildren<TabButton>(true)[1].gameObject);
			Sent(link, 10101505);
			Proto50101505 asking = new Proto50101505();
			asking.teamer_list = new List<ProtoTeamer> {
				new ProtoTeamer { role_id = 21, role_name = "Cid", role_level = 40, role_force = 700 },
				new ProtoTeamer { role_id = 22, role_name = "Dee", role_level = 41, role_force = 650 } };
			link.Write(50101505, 0, asking);
			link.PollUntil(() => Shows(q, "Cid") && Shows(q, "Dee"));
		}
	}

	// The talisman table as loaded: talisman 1, its model, one stat by rank and quality (costing nothing), and the item that activates it.
	static void TalismanConfig()
	{
		Dictionary<string, object> info = new Dictionary<string, object> { { "pro", new Dictionary<string, object> { { "attack", new List<object> { 10L, 20L } } } },
			{ "material", new List<object> { new List<object> { 2010007L, 0L } } }, { "copper", new List<object> { 0L } } };
		Config("talisman", "1", new Dictionary<string, object> {
			{ "skillId", 101L }, { "scale", 1L }, { "srcId", new Dictionary<string, object> { { "0", "fabao1" } } },
			{ "location", new Dictionary<string, object> { { "0", new List<object> { 0L, 0L, 0L } } } },
			{ "rankInfo", info }, { "qualityInfo", info },
			{ "activityNeed", new List<object> { new List<object> { "2010007", 1L } } } });
		Config("player_skill", "101", new Dictionary<string, object> { { "reMark", "Strikes {0} {1}" } });
		Config("item", "2010007", new Dictionary<string, object> { { "name", "Spirit jade" }, { "color", 1L } });
	}

	// The talisman upgrade window shows the talismans the server sends; activating one asks the server.
	[Fact]
	public void TheTalismanUpgradeWindowShowsTheTalismansAndActivatesOne()
	{
		LanUtil.setData("108428=Rank {0}\n108431=one\n108409=Activate\n100222=[{0}]{1}[-]");
		TalismanConfig();
		using (ConnectionTests.Link link = Start())
		{
			Open("TalismanUpgrade");
			link.Read(11402501);
			Proto51402501 r = new Proto51402501();
			r.mw_list = new List<ProtoMagicWeapon>();
			ProtoMagicWeapon t = new ProtoMagicWeapon();
			t.magicweapon_id = 1;
			r.mw_list.Add(t);
			link.Write(51402501, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("TalismanUpgrade", false);
			link.PollUntil(() => Shows(w, "Rank one") && w.GetComponentsInChildren<UILabel>(true).Any(l => l.text.Contains("Spirit jade")));
			Press(w, b => b.name == "activityBtn");
			Proto11402502 ask = MsgUtil.unSerialize(link.Read(11402502).body, typeof(Proto11402502)) as Proto11402502;
			Assert.Equal(1, ask.magicweapon_id);
		}
	}

	// The talisman soul window shows an active talisman's soul level; infusing it asks the server.
	[Fact]
	public void TheTalismanSoulWindowShowsTheSoulLevelAndInfuses()
	{
		LanUtil.setData("108421=Soul one\n100222=[{0}]{1}[-]");
		TalismanConfig();
		using (ConnectionTests.Link link = Start())
		{
			Open("TalismanSoul");
			link.Read(11402501);
			Proto51402501 r = new Proto51402501();
			r.mw_list = new List<ProtoMagicWeapon>();
			ProtoMagicWeapon t = new ProtoMagicWeapon();
			t.magicweapon_id = 1;
			t.activate_state = 1;
			t.rank_star_grade = 10;
			r.mw_list.Add(t);
			link.Write(51402501, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("TalismanSoul", false);
			link.PollUntil(() => Shows(w, "Soul one"));
			Press(w, b => b.name == "promoteBtn");
			Press(w, b => b.name == "handleBtn");
			Proto11402504 ask = MsgUtil.unSerialize(link.Read(11402504).body, typeof(Proto11402504)) as Proto11402504;
			Assert.Equal(1, ask.mw_id);
		}
	}

	// The magic tower opens on floor 1 with the power and level the tower table asks; going up shows floor 2.
	[Fact]
	public void TheMagicTowerShowsEachFloorsNeeds()
	{
		Dictionary<string, object> floors(long one, long two) => new Dictionary<string, object> { { "1", new List<object> { one } }, { "2", new List<object> { two } } };
		Config("fuben", "28100", new Dictionary<string, object> { { "power", floors(5000, 9000) }, { "level", floors(40, 55) } });
		MagicInfoControl.Instance.Clean(); // the tower table is read once
		using (ConnectionTests.Link link = Start())
		{
			Open("MagicTower");
			Popup w = ModuleConfig.getInstance().getModule("MagicTower", false);
			link.PollUntil(() => Shows(w, "5000") && Shows(w, "40级"));
			Press(w, b => b.name == "btnUp");
			link.PollUntil(() => Shows(w, "9000") && Shows(w, "55级"));
		}
	}
}
