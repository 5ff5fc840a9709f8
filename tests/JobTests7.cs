using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests7
{

	// Windows are kept between tests: each test starts with fresh ones and closes them at its end, as the player does.
	static void Fresh(params string[] modules)
	{
		foreach (string m in modules)
			ModuleConfig.getInstance().removeModule(m);
	}

	static void Close(params string[] modules)
	{
		foreach (string m in modules)
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(m, -1));
	}


	// The ranking window asks for the first board and lists the players the server ranks.
	[Fact]
	public void TheRankingWindowListsTheRankedPlayers()
	{
		Config("rankHang", "type", new List<object> { 1L });
		Config("rankHang", "1", new Dictionary<string, object> { { "name", "power" }, { "proName", "Power" } });
		using (ConnectionTests.Link link = Start())
		{
			Fresh("ranking");
			Open("ranking");
			Proto10100701 ask = MsgUtil.unSerialize(link.Read(10100701).body, typeof(Proto10100701)) as Proto10100701;
			Assert.Equal(1, ask.rank_type);
			Proto50100701 r = new Proto50100701();
			r.rank_type = 1;
			r.rank_record_list = new List<ProtoRankRecord>();
			ProtoRankRecord p = new ProtoRankRecord();
			p.cur_rank = 1;
			p.display_content = "Ann";
			p.rank_value = 9876;
			r.rank_record_list.Add(p);
			r.my_rank_record = new ProtoRankRecord();
			link.Write(50100701, 0, r);
			RankingWindow w = ModuleConfig.getInstance().getModule("ranking", false) as RankingWindow;
			link.PollUntil(() => Shows(w, "Ann") && Shows(w, "9876"));
			Close("ranking");
		}
	}

	// Entering the dragon road (as the dungeon list does) opens the pet choice, whose start button asks to begin.
	[Fact]
	public void TheDragonRoadOpensThePetChoiceAndItsStartButtonBegins()
	{
		LanUtil.setData("102722=Pick a pet\n102723=Start");
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			Fresh("fubenDragonRoad");
			AppFacade.getInstance().SendNotification("sEnterDragonRoad"); // FuBenListWindow's dragon road entry
			link.Read(11401511);
			Proto51401511 r = new Proto51401511();
			r.game_status = 1; // not begun: the pets to choose from
			link.Write(51401511, 0, r);
			Popup w = null;
			link.PollUntil(() => (w = ModuleConfig.getInstance().getModule("fubenDragonRoad", false)) != null && Shows(w, "Pick a pet"));
			CustomInlayButton start = w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "beginBtn");
			link.PollUntil(() => Shows(w, "Start") && start.GetComponent<UIEventListener>() != null); // takes clicks once its art is in
			UICamera.Notify(start.gameObject, "OnClick", null);
			Proto11401514 begin = MsgUtil.unSerialize(link.Read(11401514).body, typeof(Proto11401514)) as Proto11401514;
			Assert.Equal(1, begin.request_type);
			Close("fubenDragonRoad");
		}
	}

	// Entering the cornucopia (as the dungeon list does) offers the bowls the server prices; OK takes the chosen one.
	// After a game played to its end, a second game starts anew: its first goods do not end it.
	[Fact]
	public void TheCornucopiaOffersItsBowlsAndOkTakesTheChosenOne()
	{
		LanUtil.setData("101508=Silver bowl\n101506=Durability {0}");
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			Fresh("fubenCornucopia");
			AppFacade.getInstance().SendNotification("sEnterGameCor"); // FuBenListWindow's cornucopia entry
			link.Read(11401504);
			Proto51401504 r = new Proto51401504();
			r.bowl_hp_list = new List<int> { 10, 20, 30 };
			r.bowl_cost_list = new List<int> { 0, 50, 100 };
			link.Write(51401504, 0, r); // no bowl yet, not over
			Popup w = null;
			link.PollUntil(() => (w = ModuleConfig.getInstance().getModule("fubenCornucopia", false)) != null
				&& Shows(w, "Silver bowl") && Shows(w, "Durability 20"));
			CustomInlayButton ok = w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "enter");
			link.PollUntil(() => { Frame(); return ok.GetComponent<UIEventListener>() != null; }); // takes clicks once its art is in
			UICamera.Notify(ok.gameObject, "OnClick", null);
			Assert.Equal(1, (MsgUtil.unSerialize(link.Read(11401501).body, typeof(Proto11401501)) as Proto11401501).bowl_type); // the copper bowl, chosen first

			// Catching a coin: its light (the effect greenPoint) flies from the bowl.
			Proto51401501 chosen = new Proto51401501();
			chosen.bowl_type = 1;
			chosen.goods_speed = new List<ProtoCBowlItemType> { new ProtoCBowlItemType { id = 1101, speed = 3000, value = 5 } };
			link.Write(51401501, 0, chosen);
			Sent(link, 11401502); // the game panel asks for a round
			bool lit = false; // a coin caught before the effect has loaded flies no light
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("greenPoint", "sceneEffect"), delegate { lit = true; });
			link.PollUntil(() => { Frame(); return lit; });
			Proto51401502 round = new Proto51401502();
			round.goods_info = new List<ProtoCopperBowlItem> { new ProtoCopperBowlItem { box_x = 10, goods_type = 1101 } }; // over the bowl
			link.Write(51401502, 0, round);
			Assert.Equal(new List<int> { 0 }, (MsgUtil.unSerialize(Sent(link, 11401503), typeof(Proto11401503)) as Proto11401503).catch_index_list);
			link.PollUntil(() => { Frame(); return w.GetComponentsInChildren<Transform>().Any(t => t.name == "effectGo"); });

			// The catch ends the game: the rewards are asked for and shown, and the cornucopia closes.
			link.Write(51401503, 0, new Proto51401503 { round_over = 1, game_over = 1 });
			Sent(link, 11401505);
			link.Write(51401505, 0, new Proto51401505());
			CustomInlayButton shut = null;
			link.PollUntil(() => { Frame(); shut = GameObject.Find("RewardCorWindow")?.GetComponentsInChildren<CustomInlayButton>(true).FirstOrDefault(b => b.name == "closeBtn"); return shut != null && shut.GetComponent<UIEventListener>() != null; });
			UICamera.Notify(shut.gameObject, "OnClick", null);

			// A game resumed (a bowl chosen, not over): its panel asks for a round and shows the state 0.5 s later, before the
			// round has come; the last game's end does not end it.
			Proto51401504 resumed = new Proto51401504();
			resumed.bowl_type = 1;
			resumed.bowl_hp = 10;
			resumed.goods_speed = chosen.goods_speed;
			link.Write(51401504, 0, resumed);
			Sent(link, 11401502);
			List<int> asked = new List<int>();
			float shown = Time.time + 1f;
			link.PollUntil(() => { Frame(); while (link.server.Available > 0) asked.Add(link.Read().type); return Time.time > shown; });
			Assert.DoesNotContain(11401505, asked);
			link.Write(51401502, 0, round);
			Sent(link, 11401503);
			Close("fubenCornucopia", "fuBenList");

			// A second game: entered again and a bowl chosen, its first goods fall and are caught; it is not over at once.
			AppFacade.getInstance().SendNotification("sEnterGameCor");
			link.Read(11401504);
			link.Write(51401504, 0, r);
			link.PollUntil(() => (w = ModuleConfig.getInstance().getModule("fubenCornucopia", false)) != null && w.isShow && Shows(w, "Silver bowl"));
			ok = w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "enter");
			link.PollUntil(() => { Frame(); return ok.GetComponent<UIEventListener>() != null; });
			UICamera.Notify(ok.gameObject, "OnClick", null);
			link.Read(11401501);
			link.Write(51401501, 0, chosen);
			Sent(link, 11401502);
			link.Write(51401502, 0, round);
			List<int> sent = new List<int>();
			link.PollUntil(() => { Frame(); while (link.server.Available > 0) sent.Add(link.Read().type); return sent.Contains(11401503) || sent.Contains(11401505); });
			Assert.DoesNotContain(11401505, sent);
			Close("fubenCornucopia");
		}
	}

	// The welfare window lists the server's entries; its gift-code entry shows the gift packs on offer.
	[Fact]
	public void TheWelfareWindowShowsTheGiftPacksOnOffer()
	{
		Config("welfare", "activity_code", new Dictionary<string, object> { { "name", "Gift code" } });
		using (ConnectionTests.Link link = Start())
		{
			Fresh("welfare");
			Open("welfare");
			link.Read(11401401);
			Proto51401401 r = new Proto51401401();
			r.item_list = new List<string> { "activity_code" };
			link.Write(51401401, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("welfare", false);
			link.PollUntil(() => Shows(w, "Gift code"));
			link.Read(11401431); // the entry's panel, opened as the first, asks for its packs
			Proto51401431 packs = new Proto51401431();
			packs.gift_list = new List<ProtoMediaGiftDef>();
			ProtoMediaGiftDef p = new ProtoMediaGiftDef();
			p.id = 5;
			p.name = "Starter pack";
			p.items = new List<ProtoItem>();
			packs.gift_list.Add(p);
			link.Write(51401431, 0, packs);
			link.PollUntil(() => Shows(w, "Starter pack"));
			Close("welfare");
		}
	}

	// The settings window's announcement tab shows the announcement the server sends.
	[Fact]
	public void TheSettingsAnnouncementTabShowsTheAnnouncement()
	{
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			Fresh("SettingWindow");
			Open("SettingWindow");
			Popup w = ModuleConfig.getInstance().getModule("SettingWindow", false);
			CustomInlayButton tab = null;
			link.PollUntil(() => { Frame(); tab = w.GetComponentsInChildren<CustomInlayButton>(true).FirstOrDefault(b => b.name == "2"); return tab != null && tab.GetComponent<UIEventListener>() != null; });
			UICamera.Notify(tab.gameObject, "OnClick", null);
			Frame(); // the tab's panel starts
			link.Read(11400003);
			Proto51400003 r = new Proto51400003();
			r.title = "Maintenance";
			r.content = "Tonight at ten";
			link.Write(51400003, 0, r);
			link.PollUntil(() => Shows(w, "Maintenance"));
			Close("SettingWindow");
		}
	}

	// On the world map, a city's transfer button asks to be moved to the city's revive point.
	[Fact]
	public void TheWorldMapTransfersToTheChosenCity()
	{
		Config("scene", "10200", new Dictionary<string, object> { { "name", "Forest" }, { "relive", new Dictionary<string, object> { { "posX", 1200L }, { "posY", 800L } } } });
		WorldMapUtil.config = ConfigManager.getInstance().getMiniJson("scene") as Dictionary<string, object>; // the scene table as loaded
		NoMoreTipsWindow.tipsDic2["worldMiniMap"] = true; // the player ticked "don't ask again"
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			Fresh("mapWorld");
			Open("mapWorld");
			Popup w = ModuleConfig.getInstance().getModule("mapWorld", false);
			UICamera.Notify(w.GetComponentsInChildren<TabButton>(true).First(t => t.name == "tab1").gameObject, "OnPress", true); // the world map tab
			CustomInlayButton city = null, transfer = null;
			link.PollUntil(() => { Frame(); city = w.GetComponentsInChildren<CustomInlayButton>(true).FirstOrDefault(b => b.name == "0_mapIcon"); return city != null && city.GetComponent<UIEventListener>() != null; });
			UICamera.Notify(city.gameObject, "OnClick", null); // scene 10200
			link.PollUntil(() => { Frame(); transfer = w.GetComponentsInChildren<CustomInlayButton>(true).FirstOrDefault(b => b.name == "transferBtn"); return transfer != null && transfer.GetComponent<UIEventListener>() != null; });
			UICamera.Notify(transfer.gameObject, "OnClick", null);
			Proto10400118 go = MsgUtil.unSerialize(link.Read(10400118).body, typeof(Proto10400118)) as Proto10400118;
			Assert.Equal(10200, go.scene_id);
			Assert.Equal(1200, go.pixel_x);
			Assert.Equal(800, go.pixel_y);
			Close("mapWorld");
		}
		NoMoreTipsWindow.tipsDic2.Remove("worldMiniMap");
	}

	// The server's answer to joining the world boss activity (as the activity window's join asks) sends the role into the world boss.
	[Fact]
	public void JoiningTheWorldBossActivityEntersTheWorldBoss()
	{
		using (ConnectionTests.Link link = Start())
		{
			Proto50100203 joined = new Proto50100203();
			joined.activity_id = 100000001;
			link.Write(50100203, 0, joined);
			Sent(link, 10401010);
		}
	}

	// The faction war's ranking button in the activity window, once the war is over, opens its ranking, which asks for the factions' ranks
	// and lists the factions the server sends.
	[Fact]
	public void TheFactionWarRankingButtonListsTheRanking()
	{
		LanUtil.setData("101123=Ranking");
		Config("activity", "100000002", new Dictionary<string, object> { { "activity_id", 100000002L }, { "display_lvl_low", 1L },
			{ "display_lvl_top", 100L }, { "activityType", 3L }, { "openDayText", "Sundays" }, { "finish_times", 1L }, { "infoType", 0L },
			{ "infoDesc", "Seize the relic" }, { "actDesc", "" }, { "condition", new List<object> { new Dictionary<string, object> { { "type", "level" } } } } });
		using (ConnectionTests.Link link = Start())
		{
			Fresh("activity", "factionWarWindow");
			Open("activity");
			link.Read(10100201);
			Proto50100201 r = new Proto50100201();
			r.activity_info_list = new List<ProtoActivityInfo> { new ProtoActivityInfo { activity_id = 100000002, activity_state = 3 } }; // over
			link.Write(50100201, 0, r);
			ActivityWindow w = ActivityWindow.instance;
			link.PollUntil(() => Shows(w, "Sundays"));
			UICamera.Notify(w.GetComponentsInChildren<ActivityListCell>(true).First(c => c.index == 100000002).gameObject, "OnClick", null);
			Assert.True(Shows(w, "Seize the relic"));
			Press(w, b => b.label != null && b.label.text == "Ranking");
			Sent(link, 10403003);
			Popup ranking = ModuleConfig.getInstance().getModule("factionWarWindow", false);
			Proto50403003 ranks = new Proto50403003();
			ranks.rank_list = new List<ProtoLWarItem> {
				new ProtoLWarItem { item_rank = 1, item_name = "Azure Clan", item_resource = 720 },
				new ProtoLWarItem { item_rank = 2, item_name = "Red Clan", item_resource = 510 } };
			link.Write(50403003, 0, ranks);
			link.PollUntil(() => Shows(ranking, "Azure Clan") && Shows(ranking, "Red Clan"));
			Assert.True(Shows(ranking, "720") && Shows(ranking, "510"));
			Close("activity", "factionWarWindow");
		}
	}
}
