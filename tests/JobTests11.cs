using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests11
{
	// The panic buying window asks for the goods on sale and shows their prices.
	[Fact]
	public void ThePanicBuyingWindowShowsTheGoodsOnSale()
	{
		LanUtil.setData("101918=Was:\n101919=Now:");
		Config("item", "2010003", new Dictionary<string, object> { { "name", "Elixir" }, { "color", 1L } });
		Config("item", "2010004", new Dictionary<string, object> { { "name", "Scroll" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Open("panicBuying");
			link.Read(10101301);
			Proto50101301 r = new Proto50101301();
			r.left_activity_tick = 600;
			r.shop_list = new List<ProtoPanicItem>();
			ProtoPanicItem i = new ProtoPanicItem();
			i.item_id = 2010003;
			i.org_price = 100;
			i.price = 60;
			i.left_amount = 5;
			i.left_buy_times = 2;
			r.shop_list.Add(i);
			link.Write(50101301, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("panicBuying", false);
			link.PollUntil(() => Shows(w, "Now:60"));
			Assert.True(Shows(w, "Was:100"));

			// a later reply refills the cell with another item: its name comes with its price
			i.item_id = 2010004;
			i.price = 80;
			link.Write(50101301, 0, r);
			link.PollUntil(() => Shows(w, "Now:80"));
			Assert.True(Shows(w, "Scroll"));
		}
	}

	// The open-server activity window lists its activities and shows the first one's award rows; claiming a row
	// sends 11400008, and the reply (no award left to claim) takes the tip off the activity's row.
	[Fact]
	public void TheServingActivityWindowShowsItsAwardsAndClaimsOne()
	{
		Config("servingActivity", "repeatAward", new List<object>());
		Config("servingActivity", "itemblink", new List<object>());
		Config("servingActivity", "1008", new Dictionary<string, object> { { "link", "Mall" }, { "getway", "to the mall" } });
		Config("item", "2010003", new Dictionary<string, object> { { "name", "Elixir" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			Open("openServerActivity");
			Assert.Equal(1, (MsgUtil.unSerialize(link.Read(11400009).body, typeof(Proto11400009)) as Proto11400009).priority);
			Proto51400009 acts = new Proto51400009();
			acts.act_list = new List<PActPanelInfo> {
				new PActPanelInfo { act_index = 4, priority = 1, title = "Rush", reward_count = 1 }, new PActPanelInfo { act_index = 5, priority = 1, title = "Climb" } };
			link.Write(51400009, 0, acts);
			Assert.Equal(4, (MsgUtil.unSerialize(Sent(link, 11400007), typeof(Proto11400007)) as Proto11400007).act_index);
			Proto51400007 r = new Proto51400007();
			r.act_detail = new PActTypeItem { act_index = 4, priority = 1, first_type = 1008, content = "Rush to 50", reward_count = 1 };
			r.act_detail.reward_info = new List<PRewardItem> {
				new PRewardItem { index = 1, content = "Level 40", reward_set = new List<ProtoItem> { new ProtoItem { id = 2010003, amount = 1 } } },
				new PRewardItem { index = 2, content = "Level 50", draw_flag = 2, reward_set = new List<ProtoItem> { new ProtoItem { id = 2010003, amount = 2 } } } };
			link.Write(51400007, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("openServerActivity", false);
			link.PollUntil(() => Shows(w, "Rush") && Shows(w, "Climb") && Shows(w, "Level 40") && Shows(w, "Level 50") && Shows(w, "to the mall"));
			Transform rush = w.GetComponentsInChildren<SAButtonListItem>(true).First(b => b.data.act_index == 4).transform;
			Assert.NotNull(rush.Find("tipsSprite"));

			SAAwardListItem row = w.GetComponentsInChildren<SAAwardListItem>(true).First(i => Shows(i, "Level 40"));
			Press(row, b => b.transform.parent == row.transform);
			Proto11400008 claim = MsgUtil.unSerialize(Sent(link, 11400008), typeof(Proto11400008)) as Proto11400008;
			Assert.Equal(4, claim.act_index);
			Assert.Equal(1, claim.reward_index);
			link.Write(51400008, 0, new Proto51400008 { act_index = 4, reward_info = new List<ProtoPairObj>() });
			link.PollUntil(() => { Frame(); return rush.Find("tipsSprite") == null; });
		}
	}

	// The wonder activity window takes its themes' titles and awards waiting from the activities' panel info
	// (51400009), not a serving activity window's list (priority 1 to 5), asks for its first theme, redraws its themes
	// on the reply and shows the theme's text and awards;
	// claiming the second award asks the server for that row, and only its own claim's reply asks for the theme again;
	// a serving activity window's detail (priority 1 to 5) leaves its rows its own.
	[Fact]
	public void TheWonderActivityWindowShowsTheThemesAwardsAndClaimsOne()
	{
		LanUtil.setData("107201={0}");
		Config("item", "2010005", new Dictionary<string, object> { { "name", "Lantern oil" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			WonderActivityUtil.awardIndex = -1;
			Proto51400009 themes = new Proto51400009();
			themes.act_list = new List<PActPanelInfo> { new PActPanelInfo { title = "Lantern", reward_count = 5 }, new PActPanelInfo { title = "Kite" } };
			link.Write(51400009, 0, themes);
			Proto51400009 serving = new Proto51400009(); // the open-server activity window's list (priority 1)
			serving.act_list = new List<PActPanelInfo> { new PActPanelInfo { title = "Level rush", priority = 1 }, new PActPanelInfo { title = "Power rush", priority = 1 } };
			link.Write(51400009, 0, serving);
			Open("WonderActivityWindow");
			Popup w = ModuleConfig.getInstance().getModule("WonderActivityWindow", false);
			Assert.False(Shows(w, "Lantern"));
			Proto11400007 ask = MsgUtil.unSerialize(link.Read(11400007).body, typeof(Proto11400007)) as Proto11400007;
			Assert.Equal(0, ask.act_index);
			link.Write(51400008, 0, new Proto51400008 { act_index = 9 }); // a serving activity's claim answered
			Proto51400007 r = new Proto51400007();
			r.act_detail = new PActTypeItem();
			r.act_detail.start_tick = 1000;
			r.act_detail.stop_tick = 2000;
			r.act_detail.first_type = 1002; // a theme the first panel shows
			r.act_detail.content = "Lanterns at night";
			r.act_detail.reward_info = new List<PRewardItem> {
				new PRewardItem { index = 1, content = "Light 3", reward_set = new List<ProtoItem> { new ProtoItem { id = 2010005, amount = 1 } } },
				new PRewardItem { index = 2, content = "Light 9", reward_set = new List<ProtoItem> { new ProtoItem { id = 2010005, amount = 3 } } } };
			link.Write(51400007, 0, r);
			link.PollUntil(() => Shows(w, "Lantern") && Shows(w, "Kite") && !Shows(w, "rush") && Shows(w, "5") && Shows(w, "Lanterns at night") && Shows(w, "Light 3") && Shows(w, "Light 9"));

			WAAwardCell second = w.GetComponentsInChildren<WAAwardCell>(true).First(c => c.cellIndex == 1);
			Press(second, b => b == second.button);
			var (_, type, body) = link.Read(); // not a theme asked again for the serving activity's claim
			Assert.Equal(11400008, type);
			Proto11400008 claim = MsgUtil.unSerialize(body, typeof(Proto11400008)) as Proto11400008;
			Assert.Equal(0, claim.act_index);
			Assert.Equal(1, claim.reward_index);
			Proto51400007 rush = new Proto51400007(); // the open-server activity window's detail (priority 1), reopened meanwhile
			rush.act_detail = new PActTypeItem { priority = 1, first_type = 1002, content = "Reach level 40 first" };
			rush.act_detail.reward_info = new List<PRewardItem> { new PRewardItem { index = 3, content = "Level 30" } };
			link.Write(51400007, 0, rush);
			link.Write(51400008, 0, new Proto51400008());
			Assert.Equal(0, (MsgUtil.unSerialize(Sent(link, 11400007), typeof(Proto11400007)) as Proto11400007).act_index);
			Assert.True(Shows(w, "Lanterns at night") && Shows(w, "Light 3") && !Shows(w, "Reach level 40 first") && !Shows(w, "Level 30"));
		}
	}
	// The divination window shows its times and costs, the all-draw button the draws left and, in one set of six slots, the board's platinum prize
	// as rare; a draw takes one time off.
	[Fact]
	public void TheDivineWindowShowsItsTimesAndADrawTakesOneOff()
	{
		Config("item", "2010004", new Dictionary<string, object> { { "name", "Jade" }, { "color", 1L } });
		Config("item", "2010008", new Dictionary<string, object> { { "name", "Pearl" }, { "color", (long)ColorType.Platinum } });
		using (ConnectionTests.Link link = Start())
		{
			Open("divine");
			link.Read(11401701);
			Proto51401701 r = new Proto51401701();
			r.item_list = new List<ProtoItem> { new ProtoItem { id = 2010004, index = 3, amount = 1 }, new ProtoItem { id = 2010008, index = 4, amount = 1 } };
			r.own_list = new List<ProtoItem>();
			r.left_times = 5;
			r.max_times = 5;
			r.once_cost = new ProtoPairObj { obj_id = 3, obj_value = 20 };
			r.all_cost = new ProtoPairObj { obj_id = 3, obj_value = 80 };
			link.Write(51401701, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("divine", false);
			link.PollUntil(() => Shows(w, "5/5") && Shows(w, "20  80") && Shows(w, "101207*5"));
			DivineCellItem[] rare = w.GetComponentInChildren<UnusualPanel>().GetComponentsInChildren<DivineCellItem>(true);
			Assert.Equal(6, rare.Length);
			Assert.Equal(new[] { "2010008" }, rare.Where(c => c._data != null).Select(c => c._data.id));

			Press(w, b => b.name == "btnOnce");
			Assert.Equal(1, (MsgUtil.unSerialize(link.Read(11401705).body, typeof(Proto11401705)) as Proto11401705).type);
			Proto51401705 won = new Proto51401705();
			won.item_list = new List<ProtoItem> { new ProtoItem { id = 2010004, index = 3, amount = 1 } };
			won.left_times = 4;
			link.Write(51401705, 0, won);
			link.PollUntil(() => Shows(w, "4/5") && Shows(w, "101207*4"));
			link.Write(51401701, 0, r); // the board sent again: still one set of six slots
			link.PollUntil(() => Shows(w, "5/5"));
			Assert.Equal(6, w.GetComponentInChildren<UnusualPanel>().GetComponentsInChildren<DivineCellItem>(true).Length);
		}
	}
}
