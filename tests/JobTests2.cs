using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Player jobs driven as the player does: the window opened through "menuOpen", the request its
// proxy sends answered on the loopback link, and what the window then shows or sends.
public class JobTests2
{
	// The shop asks for its goods and shows them.
	[Fact]
	public void TheShopShowsItsGoodsReply()
	{
		LanUtil.setData("106700=Drugs\n100307=Total:"); // a loaded table: keys with no text stand for themselves, as ButtonList needs
		Config("npc_shop", "101", new Dictionary<string, object>());
		Config("item", "2010001", new Dictionary<string, object> { { "name", "Red potion" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Open("shop");
			var (_, type, body) = link.Read(11401601);
			Assert.Equal(101, (MsgUtil.unSerialize(body, typeof(Proto11401601)) as Proto11401601).shop_type);
			Proto51401601 r = new Proto51401601();
			r.shop_type = 101;
			r.item_list = new List<ProtoShopItem>();
			ProtoShopItem i = new ProtoShopItem();
			i.item_id = 2010001;
			i.money_type = 3;
			i.cur_money = 50;
			i.need_item = new List<ProtoPairObj>();
			r.item_list.Add(i);
			link.Write(51401601, 0, r);
			ShopWindow w = ModuleConfig.getInstance().getModule("shop", false) as ShopWindow;
			link.PollUntil(() => Shows(w, "Red potion"));
			Assert.True(Shows(w, "50"));

			// Buying it: the goods open their detail, its buy button the amount dialog, whose button asks
			// to confirm.
			ShopListItem goods = w.GetComponentsInChildren<ShopListItem>(true)[0];
			UIEventListener.Get(goods.gameObject).onClick(goods.gameObject);
			PlayerLoop.RunFrames(5);
			Press(ModuleConfig.getInstance().getModule("itemDetail", false), b => b.name == "onShopBuyBtn");
			ShopBuyWindow dialog = ShopBuyWindow.getInstance();
			link.PollUntil(() => Shows(dialog, "Total:50"));
			Press(dialog, b => b.label != null && b.label.text == LanUtil.getValue("100310"));
			PlayerLoop.RunFrames(5);
			Press(MyAlert.getInstance(), b => b.label != null && b.label.text == MyAlert.OK_STR);
			(_, type, body) = link.Read(11401602);
			Proto11401602 buy = MsgUtil.unSerialize(body, typeof(Proto11401602)) as Proto11401602;
			Assert.Equal(101, buy.shop_type);
			Assert.Equal(2010001, buy.item_id);
			Assert.Equal(1, buy.buy_amount);
		}
	}

	// The mall asks for its goods and shows them.
	[Fact]
	public void TheMallShowsItsGoodsReply()
	{
		LanUtil.setData("100911=Now\n100222=[{0}]{1}[-]");
		Config("item", "2010002", new Dictionary<string, object> { { "name", "Blue potion" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Open("Mall");
			var (_, type, body) = link.Read(10100021);
			Assert.Equal(1, (MsgUtil.unSerialize(body, typeof(Proto10100021)) as Proto10100021).shop_type); // the first tab, mallLimit
			Proto50100021 r = new Proto50100021();
			r.mall_list = new List<ProtoMallList>();
			ProtoMallList tab = new ProtoMallList();
			tab.shop_type = 1;
			tab.item_list = new List<ProtoMallItem>();
			ProtoMallItem i = new ProtoMallItem();
			i.item_id = 2010002;
			i.money_type = 3;
			i.cur_price = 88;
			i.item_type_list = new List<int>();
			tab.item_list.Add(i);
			r.mall_list.Add(tab);
			link.Write(50100021, 0, r);
			MallWindow w = ModuleConfig.getInstance().getModule("Mall", false) as MallWindow;
			link.PollUntil(() => Shows(w, "Now    88"));
			Assert.Contains(w.GetComponentsInChildren<UILabel>(true), l => l.text.Contains("Blue potion"));
		}
	}

	// The faction list shows the factions the server lists, and its button asks to join one; the crystal war's
	// list shows its factions too.
	[Fact]
	public void TheFactionListShowsItsReplyAndAsksToJoin()
	{
		using (ConnectionTests.Link link = Start())
		{
			Open("factionListWindow");
			var (_, type, body) = link.Read(10100601);
			Assert.Equal(1, (MsgUtil.unSerialize(body, typeof(Proto10100601)) as Proto10100601).page_index);
			Proto50100601 r = new Proto50100601();
			r.page_index = 1;
			r.total_page = 1;
			r.league_set = new List<ProtoLeagueItem>();
			ProtoLeagueItem f = new ProtoLeagueItem();
			f.league_index = 4242;
			f.league_name = "Wolves";
			f.league_leader = "Ann";
			f.league_lvl = 1;
			f.rank_index = 1;
			r.league_set.Add(f);
			link.Write(50100601, 0, r);
			FactionListWindow w = ModuleConfig.getInstance().getModule("factionListWindow", false) as FactionListWindow;
			link.PollUntil(() => Shows(w, "Wolves"));
			Assert.True(Shows(w, "Ann"));

			Button join = w.GetComponentsInChildren<Button>(true).First(b => b.name == "inBtn");
			UICamera.Notify(join.gameObject, "OnPress", true); // a Button acts on the press
			UICamera.Notify(join.gameObject, "OnPress", false);
			UICamera.Notify(join.gameObject, "OnClick", null);
			(_, type, body) = link.Read(10100604);
			Assert.Equal(new List<long> { 4242 }, (MsgUtil.unSerialize(body, typeof(Proto10100604)) as Proto10100604).apply_set);

			// The crystal war's list of factions (its rows are the same faction items).
			Open("factionListPopup");
			link.Read(10100633);
			Proto50100633 c = new Proto50100633();
			c.page_index = 1;
			c.total_page = 1;
			c.league_set = new List<ProtoLeagueItem> { f, new ProtoLeagueItem { league_index = 7, league_name = "Bears", rank_index = 2 } };
			link.Write(50100633, 0, c);
			Window popup = ModuleConfig.getInstance().getModule("factionListPopup", false) as Window;
			link.PollUntil(() => Shows(popup, "Wolves") && Shows(popup, "Bears"));

			// The treasure map's puzzle: a map already solved, then a new one to solve lays out its own tiles only.
			link.Write(51400113, 0, new Proto51400113 { map_index = 1, map_count = 4, state = 2, coord_x = 10, coord_y = 20 });
			FieldInfo shown = typeof(TreasureMapWindow).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
			link.PollUntil(() => { Frame(); return shown.GetValue(null) != null; });
			TreasureMapWindow map = shown.GetValue(null) as TreasureMapWindow;
			link.PollUntil(() => { Frame(); return map.GetComponentsInChildren<Image>(true).Count(i => i.Url.Contains("/low/1/")) == 4; });
			link.Write(51400113, 0, new Proto51400113 { map_index = 2, map_count = 4, state = 1, coord_x = 30, coord_y = 40 });
			link.PollUntil(() => { Frame(); return map.GetComponentsInChildren<Image>(true).Count(i => i.Url.Contains("/low/2/")) == 4; });
			Assert.DoesNotContain(map.GetComponentsInChildren<Image>(true), i => i.Url.Contains("/low/1/")); // the solved map's tiles are gone
		}
	}

	// The dungeon list shows the dungeons left to enter.
	[Fact]
	public void TheDungeonListShowsItsReply()
	{
		Cdn(); // the window draws from its own atlas
		LanUtil.setData("102312=Left:");
		Dictionary<string, object> stage = new Dictionary<string, object>();
		stage["lvl1"] = 1L;
		stage["type"] = LanUtil.getValue("110539"); // the single-player tab
		stage["left"] = 0L;
		stage["power"] = new List<object> { 500L };
		stage["award"] = new List<object> { new List<object>() };
		Config("fuben", "20100", stage);
		using (ConnectionTests.Link link = Start())
		{
			Open("fuBenList");
			FuBenListWindow w = ModuleConfig.getInstance().getModule("fuBenList", false) as FuBenListWindow;
			// The list is asked for once the atlas has come in.
			Sent(link, 10400918);
			Proto50400918 r = new Proto50400918();
			r.script_list = new List<ProtoScriptInfo>();
			ProtoScriptInfo i = new ProtoScriptInfo();
			i.script_sort = 20100;
			i.is_open = 1;
			i.left_times = 2;
			r.script_list.Add(i);
			link.Write(50400918, 0, r);
			link.PollUntil(() => Shows(w, "Left:2"));
		}
	}

	// The HUD's part in the team job: MainWinMediaor hands "sShowIcon" to MainPanel.showIcon, which
	// puts it on the IconPanel.
	class Hud : PureMVC.Patterns.Mediator
	{
		public GameObject root = new GameObject("hud");
		IconPanel icons;
		public Hud() : base("hud", null) { icons = new IconPanel(root); }
		public override IList<string> ListNotificationInterests() { return new List<string> { "sShowIcon" }; }
		public override void HandleNotification(PureMVC.Interfaces.INotification n) { icons.setData(n.Body as IconVo); }
	}

	// A team invitation is shown and the player's answer goes to the server.
	[Fact]
	public void ATeamInviteShowsAndItsAnswerIsSent()
	{
		TeamUtil.iconList.Clear();
		using (ConnectionTests.Link link = Start())
		{
			Hud hud = new Hud();
			AppFacade.getInstance().RegisterMediator(hud);
			Proto80400309 invite = new Proto80400309();
			invite.oper_type = 0; // an invitation
			invite.role_id = 99;
			invite.role_name = "Bob";
			invite.role_level = 40;
			link.Write(80400309, 0, invite);
			link.PollUntil(() => hud.root.GetComponentsInChildren<CustomInlayButton>(true).Length == 1);

			GameObject icon = hud.root.GetComponentsInChildren<CustomInlayButton>(true)[0].gameObject;
			UICamera.Notify(icon, "OnPress", true);
			UICamera.Notify(icon, "OnPress", false);
			UICamera.Notify(icon, "OnClick", null);
			PlayerLoop.RunFrames(3);
			TeamAlert alert = TeamAlert.getInstance();
			Assert.True(Shows(alert, "Bob"));

			Button answer = alert.GetComponentsInChildren<Button>(true).First(b => b.name == "1");
			UICamera.Notify(answer.gameObject, "OnPress", true);
			var (_, type, body) = link.Read(10100309);
			Proto10100309 sent = MsgUtil.unSerialize(body, typeof(Proto10100309)) as Proto10100309;
			Assert.Equal(1, sent.respone_type);
			Assert.Equal(new List<long> { 99 }, sent.role_id);
		}
	}
}
