using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests6
{

	// The world's cooldown and lock managers, which the bag's windows register with (GameWorld makes them).
	static void EnterWorld()
	{
		GlobalVar.coolManager = new CoolDownManager();
		GlobalVar.toolLockManager = new ToolLockManager();
	}

	// ButtonList keys its tab groups by their texts, so they must differ.
	static void TabTexts()
	{
		string keys = "100000 100200 100351 100380 100501 100502 100520 100547 100901 100903 100904 100913 100918 100931 101207 102802 102805 105003 105004 105005 105478 105605 106500 106700 106706"
			+ " 106709 106770 107400 107501 107550 107650 107670 107700 107903 108400 108401 110200 110201 110202 110203 110204 110205 110206 110207 110208 110209 110210 110700 110750 110900";
		LanUtil.setData(string.Join("\n", System.Array.ConvertAll(keys.Split(' '), k => k + "=" + k)));
	}


	static Popup Opened(string module)
	{
		Open(module);
		return ModuleConfig.getInstance().getModule(module, false);
	}

	// The activity calendar lists the server's activities; choosing one and pressing join asks to join it.
	[Fact]
	public void TheActivityWindowListsTheActivitiesAndJoinsOne()
	{
		LanUtil.setData("101122=Join");
		Config("activity", "100000004", new Dictionary<string, object> { { "activity_id", 100000004L }, { "display_lvl_low", 1L },
			{ "display_lvl_top", 100L }, { "activityType", 3L }, { "openDayText", "Saturdays" }, { "finish_times", 1L }, { "infoType", 0L },
			{ "infoDesc", "Defend the hall" }, { "actDesc", "" }, { "condition", new List<object> { new Dictionary<string, object> { { "type", "level" } } } } });
		using (ConnectionTests.Link link = Start())
		{
			ActivityWindow w = Opened("activity") as ActivityWindow;
			link.Read(10100201);
			Proto50100201 r = new Proto50100201();
			r.activity_info_list = new List<ProtoActivityInfo> { new ProtoActivityInfo { activity_id = 100000004, activity_state = 2 } };
			link.Write(50100201, 0, r);
			link.PollUntil(() => Shows(w, "Saturdays"));
			Click(w.GetComponentsInChildren<ActivityListCell>(true).First(c => c.index == 100000004).gameObject);
			Assert.True(Shows(w, "Defend the hall"));
			Press(w, b => b.label != null && b.label.text == "Join");
			var (_, _, body) = link.Read(10100203);
			Assert.Equal(100000004, (MsgUtil.unSerialize(body, typeof(Proto10100203)) as Proto10100203).activity_id);
		}
	}

	// Joining the faction fight inside its scene opens the fighting window, which shows the time left the server gives.
	[Fact]
	public void TheFactionFightingWindowShowsTheTimeLeft()
	{
		using (ConnectionTests.Link link = Start())
		{
			PlayerData.getInstance().data.sceneId = 30101;
			Proto50100203 joined = new Proto50100203();
			joined.activity_id = 100000004;
			link.Write(50100203, 0, joined);
			Sent(link, 10400308);
			Proto50400308 r = new Proto50400308();
			r.left_time = 65;
			link.Write(50400308, 0, r);
			link.PollUntil(() => Shows(FactionFightingWindow.instance, "00:01:05"));
			Sent(link, 10400306); // then the fighters' ranking
		}
	}

	// The auction house searches on opening and shows the lots found.
	[Fact]
	public void TheAuctionWindowShowsTheLotsFound()
	{
		LanUtil.setData("100222=[{0}]{1}[-]\n100316=Each\n100317=Total");
		List<object> none = new List<object> { "-" };
		Config("auction", "lvl", none);
		Config("auction", "color", none);
		Config("auction", "sort", new List<object> { "-", "-", "-" });
		Config("auction", "money", none);
		Config("auction", "root", new Dictionary<string, object> { { "child", new List<object>() } });
		Config("item", "2010003", new Dictionary<string, object> { { "name", "Jade ring" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Popup w = Opened("auction");
			link.Read(10100501);
			Proto50100501 r = new Proto50100501();
			r.page_index = 1;
			r.total_page = 1;
			r.market_set = new List<ProtoMarketItem> { new ProtoMarketItem { item_id = 2010003, item_amount = 2, money_type = 3, money_amount = 40 } };
			link.Write(50100501, 0, r);
			link.PollUntil(() => Shows(w, "[ffffff]Jade ring[-]"));
			Assert.True(Shows(w, "Each      40\nTotal      80"));
			// a search of three pages: each pull past the list's end asks for the next page, up to the third
			AppFacade.getInstance().SendNotification("ClickAuctionSubType");
			link.Read(10100501);
			r.total_page = 3;
			r.market_set[0].money_amount = 50;
			link.Write(50100501, 0, r);
			link.PollUntil(() => Shows(w, "Each      50\nTotal      100"));
			DragList list = typeof(AuctionPanel).GetField("dragList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AuctionWindow.instance.auctionPanel) as DragList;
			list.autoRefreshNextPageCallBack();
			Assert.Equal(2, (MsgUtil.unSerialize(Sent(link, 10100501), typeof(Proto10100501)) as Proto10100501).page_index);
			r.page_index = 2;
			r.market_set[0].money_amount = 60;
			link.Write(50100501, 0, r);
			link.PollUntil(() => Shows(w, "Each      60\nTotal      120"));
			list.autoRefreshNextPageCallBack();
			Assert.Equal(3, (MsgUtil.unSerialize(Sent(link, 10100501), typeof(Proto10100501)) as Proto10100501).page_index);
			// Putting 2 of the bag's 5 rings on sale: switching to gold prices the 2 entered, not the stack.
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 0, "2010003", 5) });
			OnSaleWindow.getInstance().showWindow(PackListUtil.getInstance().getVoInBag("2010003"));
			link.Read(10100507);
			link.Write(50100507, 0, new Proto50100507 { last_copper = 3, last_gold = 7 });
			link.PollUntil(() => Shows(OnSaleWindow.instance, LanUtil.getValue("100307") + "15"));
			Click(OnSaleWindow.instance.GetComponentsInChildren<NumTextInput>(true).First(n => n.name == "numInput").transform.Find("inputBg").gameObject);
			Popup pad = ModuleConfig.getInstance().getModule("numberInput", false);
			link.PollUntil(() => { Frame(); return pad.GetComponentsInChildren<Button>(true).Any(b => b.name == "ok"); });
			Press(pad, b => b.name == "2");
			Press(pad, b => b.name == "ok");
			Click(OnSaleWindow.instance.GetComponentsInChildren<CheckBox>(true).First(c => c.name == "goldBox").gameObject);
			link.PollUntil(() => Shows(OnSaleWindow.instance, LanUtil.getValue("100307") + "14"));
			OnSaleWindow.instance.destroy();
		}
	}

	// The bag asks what its next cell costs to open and shows the goods the server lists in it; a shop pass
	// used with the shop closed opens the shop beside the bag view, whose first page has those goods to sell.
	[Fact]
	public void TheBagShowsTheGoodsTheServerLists()
	{
		TabTexts();
		Config("item", "2010004", new Dictionary<string, object> { { "name", "Herb" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			EnterWorld();
			Popup w = Opened("pack");
			Sent(link, 11400102);
			Proto51400101 r = new Proto51400101();
			r.pack_type = 2;
			r.pack_size = 20;
			r.item_list = new List<ProtoItem> { new ProtoItem { index = 0, id = 2010004, amount = 7 } };
			link.Write(51400101, 0, r);
			link.PollUntil(() => Shows(w, "7"));
			Config("npc_shop", "101", new Dictionary<string, object>());
			Config("item", "2010006", new Dictionary<string, object> { { "name", "Shop pass" }, { "color", 1L }, { "winindex", 8100L } });
			PackUtil.getInstance().useThing(MoreUtil.PackVo("2010006"));
			link.PollUntil(() => { Frame(); Popup view = ModuleConfig.getInstance().getModule("packView", false); return view != null && Shows(view, "7"); });
		}
	}

	// The gift bag dial, opened for a bag's gift bag, asks for that bag's dial, lists its goods, spins and marks
	// the goods won.
	[Fact]
	public void TheGiftBagDialListsItsGoodsAndMarksTheGoodsWon()
	{
		LanUtil.setData("110414=Spin");
		Config("item", "2010004", new Dictionary<string, object> { { "name", "Herb" }, { "color", 1L } });
		Config("item", "2010007", new Dictionary<string, object> { { "name", "Gem" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("GiftBagDial", 3));
			Popup w = ModuleConfig.getInstance().getModule("GiftBagDial", false);
			Assert.Equal(3, (MsgUtil.unSerialize(Sent(link, 11400115), typeof(Proto11400115)) as Proto11400115).item_index);
			Proto51400115 r = new Proto51400115();
			r.item_index = 3;
			r.prop_index = 1;
			r.item_set = new List<ProtoItem> { new ProtoItem { id = 2010004, amount = 2 }, new ProtoItem { id = 2010007, amount = 5 } };
			link.Write(51400115, 0, r);
			link.PollUntil(() => Shows(w, "Herb*2") && Shows(w, "Gem*5"));
			Press(w, b => b.name == "btnSpin");
			Assert.Equal(3, (MsgUtil.unSerialize(link.Read(11400116).body, typeof(Proto11400116)) as Proto11400116).item_index);
			link.Write(51400116, 0, new Proto51400116 { item_id = 2010007, item_amount = 5, prop_index = 2 });
			link.PollUntil(() => Shows(w, "[00ff00]Gem*5[-]"));
		}
	}

	// The warehouse, opened at its keeper, shows what is stored and its sort button asks the server to sort it.
	[Fact]
	public void TheWarehouseShowsWhatIsStoredAndSortsIt()
	{
		LanUtil.setData("100201=Sort");
		Config("item", "2010005", new Dictionary<string, object> { { "name", "Ore" }, { "color", 1L }, { "type", 2L } });
		using (ConnectionTests.Link link = Start())
		{
			WarehouseUtil.warehouse = null;
			WarehouseUtil.initTimes = 0; // the pages' shared count, which a storage window left open by another test keeps
			Proto51400101 stored = new Proto51400101(); // sent on entering the world
			stored.pack_type = 5;
			stored.pack_size = 20;
			stored.item_list = new List<ProtoItem> { new ProtoItem { index = 0, id = 2010005, amount = 9 } };
			link.Write(51400101, 0, stored);
			link.PollUntil(() => WarehouseUtil.warehouse != null && WarehouseUtil.warehouse[0] != null);
			EnterWorld();
			WarehouseUtil.openOnNpc = true;
			Popup w = Opened("Warehouse");
			link.PollUntil(() => Shows(w, "9"));
			Press(w, b => b.label != null && b.label.text == "Sort");
			link.Read(11402903);
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("Warehouse", -1)); // closed, its pages' count goes back to 0
		}
	}

	// Looking at another player asks for that player and shows the name and fighting force.
	[Fact]
	public void TheOtherPlayerWindowShowsThePlayerLookedAt()
	{
		LanUtil.setData("100222=[{0}]{1}[-]");
		using (ConnectionTests.Link link = Start())
		{
			OtherPlayerData.currentWantLookRoleID = 99;
			Popup w = Opened("otherPlayerInfo");
			var (_, _, body) = link.Read(10100156);
			Assert.Equal(99, (MsgUtil.unSerialize(body, typeof(Proto10100156)) as Proto10100156).role_id);
			Proto50100156 r = new Proto50100156();
			r.role_id = 99;
			r.role_name = "Bob";
			r.level = 45;
			r.career = 1;
			r.fight_force = 12345;
			link.Write(50100156, 0, r);
			link.PollUntil(() => Shows(w, "12345"));
			Assert.True(Shows(w, "[FFFFFF]Bob[-]"));
		}
	}

	// The love gift shows the amount topped up against its target; once reached, its button draws the gift.
	[Fact]
	public void TheLoveGiftShowsTheProgressAndDrawsTheGift()
	{
		Config("item", "2010003", new Dictionary<string, object> { { "name", "Elixir" }, { "color", 1L } });
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			Popup w = Opened("LoveGift");
			link.Read(11401806);
			Proto51401806 r = new Proto51401806();
			r.cur_value = 300;
			r.target_value = 300;
			r.tipsItem = new List<TipsItem> { new TipsItem { id = 2010003, amount = 1 }, new TipsItem { id = 2010003, amount = 2 } };
			link.Write(51401806, 0, r);
			link.PollUntil(() => Shows(w, "[00ff00]当前充值额度：[-][00ff00]300/300[-]"));
			GameObject draw = w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "btnDrawAward").gameObject;
			link.PollUntil(() => { Frame(); return draw.GetComponent<UIEventListener>() != null; }); // its atlas is in
			Click(draw);
			link.Read(11401807);

			// the next tier gives one award: the second slot no longer shows the last tier's
			r.target_value = 600;
			r.tipsItem.RemoveAt(1);
			link.Write(51401806, 0, r);
			link.PollUntil(() => Shows(w, "[00ff00]当前充值额度：[-][ff0000]300/600[-]"));
			Assert.False(w.GetComponentsInChildren<ToolImage>(true).First(i => i.name == "itemImage01").gameObject.activeSelf);
		}
	}

	// The fashion window asks for the clothes and lists the outfits the server gives.
	[Fact]
	public void TheFashionWindowListsTheOutfits()
	{
		Config("item", "1020001", new Dictionary<string, object> { { "name", "Red robe" }, { "color", 1L }, { "part", 2L }, { "fashion", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Popup w = Opened("fashion");
			var (_, _, body) = link.Read(11400651);
			Assert.Equal(ToolUtil.PART_CLOTH, (MsgUtil.unSerialize(body, typeof(Proto11400651)) as Proto11400651).fashion_part);
			Proto51400651 r = new Proto51400651();
			r.fashion_part = ToolUtil.PART_CLOTH;
			r.show_fashion_list = new List<int> { 1020001 };
			link.Write(51400651, 0, r);
			link.PollUntil(() => Shows(w, "Red robe"));
		}
	}

	// A login gift waiting opens the sign-in window with the days' gifts; a day's button draws that day's gift.
	[Fact]
	public void TheLoginGiftWindowOpensAndDrawsTheDaysGift()
	{
		LanUtil.setData("14=Day {0}\n101187=Draw\n101188=Draw");
		using (ConnectionTests.Link link = Start())
		{
			AppFacade.getInstance().SendNotification("sIsHaveLoginGift"); // as the HUD does on entering the world
			link.Read(11400119);
			Proto51400119 have = new Proto51400119();
			have.draw_flag = 1;
			have.reward_flag = 1;
			link.Write(51400119, 0, have);
			Sent(link, 11400117);
			Proto51400117 gifts = new Proto51400117();
			gifts.login_days = 1;
			gifts.login_reward = Enumerable.Range(0, 5).Select(i => new TipsItem { id = 1, amount = 10 + i, vip_type = 100 }).ToList();
			link.Write(51400117, 0, gifts);
			link.PollUntil(() => { Frame(); return ModuleConfig.getInstance().getModule("LoginGiftWindow", false) != null; });
			Popup w = ModuleConfig.getInstance().getModule("LoginGiftWindow", false);
			link.PollUntil(() => Shows(w, "Day 1"));
			Press(w, b => b.label != null && b.label.text == "Draw");
			var (_, _, body) = link.Read(11400118);
			Assert.Equal(1, (MsgUtil.unSerialize(body, typeof(Proto11400118)) as Proto11400118).draw_day);
		}
	}

	// The vendetta record asks for the kills and shows the players killed.
	[Fact]
	public void TheVendettaRecordShowsThePlayersKilled()
	{
		using (ConnectionTests.Link link = Start())
		{
			Popup w = Opened("VendettaRecord");
			link.Read(10401103);
			Proto50401103 r = new Proto50401103();
			r.kill_myself_list = new List<ProtoKiller> { new ProtoKiller { role_id = 5, role_name = "Cain", kill_tick = "0" } };
			link.Write(50401103, 0, r);
			link.PollUntil(() => Shows(w, "[044d83]Cain[-]"));
		}
	}
}
