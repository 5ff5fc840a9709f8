using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests9
{
	// The faction escort window shows the runs left the server sends and asks for the chosen car.
	[Fact]
	public void TheFactionEscortWindowShowsTheRunsLeftAndChoosesACar()
	{
		LanUtil.setData("102413=Runs left:{0}");
		using (ConnectionTests.Link link = Start())
		{
			Open("factionExpressCarWindow");
			link.Read(10100646);
			link.Write(50100646, 0, new Proto50100646 { left_times = 4 });
			Popup w = ModuleConfig.getInstance().getModule("factionExpressCarWindow", false);
			link.PollUntil(() => Shows(w, "Runs left:4"));
			Press(w, b => b.name == "Button");
			Assert.Equal((int)FactionExpressCarType.Bronze, (MsgUtil.unSerialize(link.Read(10100645).body, typeof(Proto10100645)) as Proto10100645).type);
		}
	}

	// The wings window asks for the player's wings, shows the first one's level and puts it on; a level-up
	// lacking feathers offers to buy only the missing ones (5 needed, 2 held: 3 at 10 gold).
	[Fact]
	public void TheWingsWindowShowsTheWingLevelAndPutsItOn()
	{
		LanUtil.setData("102800=Lv.{0}\n100525=Pay {0} for {2}\n100203=OK\n106512=Get {0}");
		Dictionary<string, object> stage = new Dictionary<string, object> { { "pro", new List<object> { 1L, 2L } }, { "content", "" }, { "process", 10L } };
		List<object> cost = new List<object> { new List<object> { 2010011L, 5L }, new List<object> { 0L, 0L } };
		Config("item", "2010011", new Dictionary<string, object> { { "name", "Feather" }, { "color", 1L }, { "goldPrice", 10L } });
		Config("wing", "wingId", new List<object> { 1L });
		Config("wing", "1", new Dictionary<string, object> { { "name", "Phoenix" }, { "active_skill", new List<object> { 5001L, 10L } }, { "property", new List<object> { "attack", "defence" } },
			{ "cost_item", new List<object> { cost, cost, cost, cost } }, { "wingItem", new List<object>() }, { "level", new List<object> { 0L, 10L, 20L } }, { "lvlCondiction", new List<object> { stage, stage, stage } }, { "active_wing_level", new List<object>() } });
		using (ConnectionTests.Link link = Start())
		{
			PlayerData.getInstance().data.career = 1;
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 3, "2010011", 2) });
			Open("wingWindow");
			link.Read(11401901);
			Popup w = ModuleConfig.getInstance().getModule("wingWindow", false);
			link.Write(51401901, 0, new Proto51401901()); // no wing yet: the first is previewed unactivated, its model higher up
			link.PollUntil(() => Shows(w, "Get Phoenix"));
			Proto51401901 r = new Proto51401901();
			r.wing_list = new List<ProtoWing> { new ProtoWing { wing_id = 1, wing_level = 3 } };
			link.Write(51401901, 0, r);
			link.PollUntil(() => Shows(w, "Phoenix Lv.3"));
			Assert.Equal(new Vector3(230, -370, -200), w.GetComponentsInChildren<Transform>(true).First(t => t.name == "rotationPlayer").localPosition); // back down on its background
			Press(w, b => b.name == "equipBtn");
			Assert.Equal(1, (MsgUtil.unSerialize(link.Read(11401903).body, typeof(Proto11401903)) as Proto11401903).wing_id);
			Press(w, b => b.name == "lvlUpBtn");
			GameObject tips = null;
			link.PollUntil(() => { Frame(); return (tips = GameObject.Find("NoMoreTipsWindow")) != null && Shows(tips.transform, "Pay 30 for 3"); });
			Press(tips.transform, b => b.label != null && b.label.text == "OK");
			Assert.Equal(1, (MsgUtil.unSerialize(link.Read(11401902).body, typeof(Proto11401902)) as Proto11401902).auto_buy);
		}
	}

	// The fund window shows the cards' days left and prices the server sends, and claims a card's award.
	[Fact]
	public void TheFundWindowShowsTheCardsAndClaimsTheAward()
	{
		LanUtil.setData("102503=Days left:{0}\n102504=Price:{0}\n102519={0}/{1}");
		using (ConnectionTests.Link link = Start())
		{
			Open("FundWindow");
			link.Read(11400006);
			Proto51400006 r = new Proto51400006();
			r.state_set = new List<int> { 0, 1 };
			r.left_times_set = new List<int> { 0, 3 };
			r.price_set = new List<int> { 30, 98 };
			r.total_recharge = 5;
			link.Write(51400006, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("FundWindow", false);
			link.PollUntil(() => Shows(w, "Days left:3"));
			Assert.True(Shows(w, "5/30"));
			Assert.True(Shows(w, "Price:98"));
			Press(w.GetComponentsInChildren<FundDetailView>(true).First(v => v.name == "MonthView"), b => true);
			Proto11400005 claim = MsgUtil.unSerialize(link.Read(11400005).body, typeof(Proto11400005)) as Proto11400005;
			Assert.Equal((int)FundCardType.Month, claim.type);
		}
	}

	// The lucky chest window asks for the activity's state and shows the player's rank and score in it.
	[Fact]
	public void TheLuckyChestWindowShowsTheRankAndScore()
	{
		Cdn();
		LanUtil.setData("104707=Chest rank:{0}\n104708=Chest score:{0}");
		using (ConnectionTests.Link link = Start())
		{
			Open("OPENBOX");
			Assert.Equal(100000022, (MsgUtil.unSerialize(link.Read(11402101).body, typeof(Proto11402101)) as Proto11402101).activity_id);
			Proto51402101 r = new Proto51402101();
			r.rank = 5;
			r.score = 120;
			r.item_list = new List<ProtoItem>();
			link.Write(51402101, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("OPENBOX", false);
			link.PollUntil(() => Shows(w, "Chest rank:5"));
			Assert.True(Shows(w, "Chest score:120"));
		}
	}

	// The top war rank window asks for the first page and lists the ranks, the player's own row in green.
	[Fact]
	public void TheTopWarRankWindowListsTheRanks()
	{
		LanUtil.setData("107260=My rank:{0}");
		using (ConnectionTests.Link link = Start())
		{
			Open("TopWarRankWindow");
			Proto10401303 ask = MsgUtil.unSerialize(link.Read(10401303).body, typeof(Proto10401303)) as Proto10401303;
			Assert.Equal(1, ask.is_fresh);
			Proto50401303 r = new Proto50401303();
			r.my_rank = 2;
			r.peak_war_list = new List<ProtoPeakWarRank>();
			r.peak_war_list.Add(new ProtoPeakWarRank { rank = 1, role_name = "Ann" });
			r.peak_war_list.Add(new ProtoPeakWarRank { rank = 2, role_name = "hero" });
			link.Write(50401303, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("TopWarRankWindow", false);
			link.PollUntil(() => Shows(w, "Ann"));
			Assert.True(Shows(w, "[00ff00]hero"));
			Assert.True(Shows(w, "My rank:2"));
		}
	}

	// The escort car window shows the runs left the server sends and starts a run with the chosen car.
	[Fact]
	public void TheEscortCarWindowShowsTheRunsLeftAndStartsARun()
	{
		LanUtil.setData("102413=Runs left:{0}");
		Config("selfDelivery", "cars", new Dictionary<string, object> { { "0", new Dictionary<string, object> { { "name", "Bronze car" }, { "health", 100L }, { "money", new List<object> { 1L, 500L } } } } });
		using (ConnectionTests.Link link = Start())
		{
			Open("SelfDeliveryWindow");
			link.Read(10401523);
			link.Write(50401523, 0, new Proto50401523 { left_times = 2 });
			Popup w = ModuleConfig.getInstance().getModule("SelfDeliveryWindow", false);
			link.PollUntil(() => Shows(w, "Runs left:2"));
			Press(w, b => b.name == "startBtn");
			PlayerLoop.RunFrames(3);
			Press(MyAlert.getInstance(), b => b.label != null && b.label.text == MyAlert.OK_STR);
			Assert.Equal(0, (MsgUtil.unSerialize(link.Read(10401522).body, typeof(Proto10401522)) as Proto10401522).type);
		}
	}

	// The compound window asks for its first category's recipes, lists how many the bag's materials make, and makes one.
	[Fact]
	public void TheCompoundWindowListsTheRecipesAndMakesOne()
	{
		Config("equipProperty", "4", new Dictionary<string, object> { { "type", new List<object> { 301L } }, { "301", new Dictionary<string, object> { { "name", "Gems" } } } });
		Config("item", "2016501", new Dictionary<string, object> { { "name", "Ruby" }, { "color", 1L } });
		Config("item", "2016502", new Dictionary<string, object> { { "name", "Shard" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 1, "2016502", 6) });
			Open("CompoundWindow");
			Proto11401601 ask = MsgUtil.unSerialize(link.Read(11401601).body, typeof(Proto11401601)) as Proto11401601;
			Assert.Equal(301, ask.shop_type);
			Proto51401601 r = new Proto51401601();
			r.shop_type = 301;
			r.item_list = new List<ProtoShopItem> { new ProtoShopItem { item_id = 2016501, need_item = new List<ProtoPairObj> { new ProtoPairObj { obj_id = 2016502, obj_value = 2 } } } };
			link.Write(51401601, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("CompoundWindow", false);
			link.PollUntil(() => Shows(w, "3")); // 6 shards, 2 a ruby
			Press(w, b => b.name == "compoundBtn");
			Proto11401602 make = MsgUtil.unSerialize(link.Read(11401602).body, typeof(Proto11401602)) as Proto11401602;
			Assert.Equal((301, 2016501, 1), (make.shop_type, make.item_id, make.buy_amount));
		}
	}

	// The change life window asks for the rebirth state and shows the level it needs.
	[Fact]
	public void TheChangeLifeWindowShowsTheLevelNeeded()
	{
		LanUtil.setData("107516=Needs level {0}\n107518=Cultivation {0}/{1}");
		using (ConnectionTests.Link link = Start())
		{
			Open("ChangeLifeWindow");
			link.Read(11402701);
			Proto51402701 r = new Proto51402701();
			r.level = 30;
			r.need_lvl = 80;
			r.cultivation = 100;
			r.cur_cultivation = 40;
			link.Write(51402701, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("ChangeLifeWindow", false);
			link.PollUntil(() => Shows(w, "Needs level 80"));
			Assert.True(Shows(w, "Cultivation 100/40"));
		}
	}

	// The boss window asks for the first floor's bosses and shows where the first one is and who last killed it.
	[Fact]
	public void TheBossWindowShowsTheFloorsBoss()
	{
		LanUtil.setData("107803=Lair:{0}");
		List<object> award = new List<object>();
		for (int i = 0; i < 6; i++)
			award.Add(new Dictionary<string, object> { { "id", "2016701" } });
		Config("item", "2016701", new Dictionary<string, object> { { "name", "Ogre horn" }, { "color", 2L } });
		Config("boss", "30001", new Dictionary<string, object> { { "name", "Ogre" }, { "level", "40" }, { "color", "1" }, { "location", "Misty cave" }, { "award", award } });
		using (ConnectionTests.Link link = Start())
		{
			BossMainWindow.currentSelect = 0;
			Open("BossMainWindow");
			link.Read(10401102);
			Proto80401101 r = new Proto80401101();
			r.boss_info = new List<ProtoShusanBoss> { new ProtoShusanBoss { boss_sort = 30001, boss_id = 9, floor = 0, last_role_name = "Ann", left_times = 2 } };
			link.Write(50401102, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("BossMainWindow", false);
			link.PollUntil(() => Shows(w, "Lair:Misty cave"));
			Assert.True(Shows(w, "Ann"));
		}
	}

	// The treasure window asks for the draw costs and shows them on its draw buttons.
	[Fact]
	public void TheTreasureWindowShowsTheDrawCosts()
	{
		Config("treasure", "edgeItemList", new List<object> { 2010001L });
		Config("treasure", "centerItemList", new List<object> { 2010001L, 2010001L, 2010001L });
		using (ConnectionTests.Link link = Start())
		{
			Open("Treasure");
			link.Read(11400902);
			Proto51400902 r = new Proto51400902();
			r.cost_one = new List<int> { 20 };
			r.cost_ten = new List<int> { 180 };
			r.cost_fifty = new List<int> { 850 };
			link.Write(51400902, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("Treasure", false);
			link.PollUntil(() => Shows(w, "180"));
			Assert.True(Shows(w, "850"));
		}
	}

	// The fly up window, once its atlas is in, asks for the player's realm and shows it.
	[Fact]
	public void TheFlyUpWindowShowsTheRealmReply()
	{
		Cdn();
		LanUtil.setData("108300=Mortal,Sage\n110453={0} stage {1}");
		using (ConnectionTests.Link link = Start())
		{
			Open("flyUpWindow");
			Popup w = ModuleConfig.getInstance().getModule("flyUpWindow", false);
			Sent(link, 11402301);
			Proto51402301 r = new Proto51402301();
			r.cur_realm = 1;
			r.cur_step = 3;
			link.Write(51402301, 0, r);
			link.PollUntil(() => Shows(w, "Mortal stage 3"));
		}
	}

	// The flower window gives the chosen flower to the player picked before, and the server's answer is shown.
	[Fact]
	public void TheFlowerWindowGivesAFlowerAndShowsItWasSent()
	{
		LanUtil.setData("110399=Flowers sent");
		using (ConnectionTests.Link link = Start())
		{
			MarryUtil.selectedUserId = 42;
			Open("chooseFlowerWindow");
			Popup w = ModuleConfig.getInstance().getModule("chooseFlowerWindow", false);
			Press(w.GetComponentsInChildren<GiveFlowerCell>(true)[1], b => true); // the 99 gold flower
			Proto10101406 give = MsgUtil.unSerialize(link.Read(10101406).body, typeof(Proto10101406)) as Proto10101406;
			Assert.Equal((42L, 200001005, 1), (give.receiver_id, give.item_id, give.item_num));
			link.Write(50101406, 0, null);
			link.PollUntil(() => Alerted("Flowers sent"));
		}
	}

	// A message of OperateAlert, which floats above the windows.
	static bool Alerted(string text)
	{
		Frame();
		return Object.FindObjectsOfType(typeof(UILabel)).Any(l => ((UILabel)l).text == "[ffee02]" + text + "[-]");
	}
}
