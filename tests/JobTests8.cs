using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests8
{
	// A CustomInlayButton takes clicks once its atlas has come in.
	static void Click(ConnectionTests.Link link, CustomInlayButton b)
	{
		link.PollUntil(() => { Frame(); return b.GetComponent<UIEventListener>() != null; });
		UICamera.Notify(b.gameObject, "OnClick", null);
	}

	// The level award window shows the rewards the server lists and claims one.
	[Fact]
	public void TheLevelAwardWindowShowsTheRewardsAndClaimsOne()
	{
		LanUtil.setData("100361=At {0}\n100363=Lv\n100353=Claim\n100354=Claimed");
		using (ConnectionTests.Link link = Start())
		{
			Open("LevelAward");
			link.Read(11401451);
			Proto51401451 r = new Proto51401451();
			r.rewards_info = new List<ProtoLvlReward>();
			ProtoLvlReward a = new ProtoLvlReward();
			a.level = 35;
			a.validate = 1;
			a.items = new List<ProtoItem>();
			r.rewards_info.Add(a);
			link.Write(51401451, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("LevelAward", false);
			link.PollUntil(() => Shows(w, string.Format(LanUtil.getValue(100361), "35" + LanUtil.getValue("100363"))));
			Press(w, b => b.name == "GetBtn");
			var (_, _, body) = link.Read(11401452);
			Assert.Equal(35, (MsgUtil.unSerialize(body, typeof(Proto11401452)) as Proto11401452).level);
			Proto51401452 got = new Proto51401452();
			got.level = 35;
			link.Write(51401452, 0, got);
			link.PollUntil(() => Shows(w, LanUtil.getValue(100354)));
		}
	}

	// The sacrifice window shows the offerings left and makes the advanced offering.
	[Fact]
	public void TheSacrificeWindowShowsTheOfferingsLeftAndOffers()
	{
		LanUtil.setData("102200=Left {0}");
		using (ConnectionTests.Link link = Start())
		{
			Open("SacrificeWindow");
			link.Read(11400357);
			Proto51400357 r = new Proto51400357();
			r.item = new ProtoItem();
			r.item.id = 3;
			r.money_amount = 500;
			r.n_left_times = 4;
			r.s_left_times = 2;
			link.Write(51400357, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("SacrificeWindow", false);
			link.PollUntil(() => Shows(w, string.Format(LanUtil.getValue(102200), 4)) && Shows(w, string.Format(LanUtil.getValue(102200), 2)));
			UICamera.Notify(w.GetComponentsInChildren<AtlasButton>(true).First(b => b.name == "ButtonAdvanced").gameObject, "OnClick", null);
			var (_, _, body) = link.Read(11400358);
			Assert.Equal(1, (MsgUtil.unSerialize(body, typeof(Proto11400358)) as Proto11400358).type);
			Proto51400358 done = new Proto51400358();
			done.crit_times = 1;
			link.Write(51400358, 0, done);
			Sent(link, 11400357); // the balls asked for again
			// The normal offering with too little bound gold warns each time until "no more tips" is ticked.
			SacrificeUtil.normal_consume = 50;
			PlayerData.getInstance().data.moneyData.bind_gold = 10;
			PlayerData.getInstance().data.moneyData.gold = 100;
			NoMoreTipsWindow.tipsDic2.Remove("SacrificeBindGoldNotEnough");
			GameObject normal = w.GetComponentsInChildren<UIEventListener>(true).First(l => l.onClick != null && l.onClick.Method.Name == "OnNormalButtonDidClick").gameObject;
			for (int i = 0; i < 2; i++)
			{
				Jobs.Click(normal);
				GameObject tips = null;
				link.PollUntil(() => { Frame(); return (tips = GameObject.Find("NoMoreTipsWindow")) != null; });
				Press(tips.transform, b => b.label != null && b.label.text == LanUtil.getValue("100203"));
				Assert.Equal(0, (MsgUtil.unSerialize(link.Read(11400358).body, typeof(Proto11400358)) as Proto11400358).type);
			}
			NoMoreTipsWindow.tipsDic2.Remove("SacrificeBindGoldNotEnough");
		}
	}

	// The first charge window shows its rewards, and claiming them closes it.
	[Fact]
	public void TheFirstChargeWindowShowsItsRewardsAndClaimsThem()
	{
		Config("item", "206000086", new Dictionary<string, object> { { "name", "First blade" }, { "color", 4L } });
		Config("item", "2010003", new Dictionary<string, object> { { "name", "Gold potion" }, { "color", 1L } });
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			PlayerData.getInstance().data.career = 1;
			Open("FirstCharge");
			link.Read(11401801);
			Proto51401801 r = new Proto51401801();
			r.has_awards = 1;
			r.display_item = new ProtoItem();
			r.awards_item = new List<ProtoItem> { new ProtoItem(), new ProtoItem() };
			r.awards_item[1].id = 2010003;
			r.awards_item[1].amount = 6;
			link.Write(51401801, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("FirstCharge", false);
			link.PollUntil(() => Shows(w, "6"));
			Click(link, w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "getBtn"));
			link.Read(11401802);
			link.Write(51401802, 0, null);
			link.PollUntil(() => { Frame(); return !w.isShow; });
		}
	}

	// The wealthy-from-sky window lists the winners the server sends.
	[Fact]
	public void TheWealthyFromSkyWindowListsTheWinners()
	{
		Config("wealthyFromSky", "context", "{0} won range {1}: {2}");
		Config("wealthyFromSky", "rule", "Recharge and win");
		using (ConnectionTests.Link link = Start())
		{
			Open("WealthyFromSkyWindow");
			link.Read(10101101);
			Proto50101101 r = new Proto50101101();
			r.rank_list = new List<ProtoRechargeRank> { new ProtoRechargeRank() };
			r.rank_list[0].player_name = "Ann";
			r.rank_list[0].which_range = 2;
			r.rank_list[0].award_money = 888;
			link.Write(50101101, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("WealthyFromSkyWindow", false);
			link.PollUntil(() => Shows(w, "Ann won range 2: 888"));
		}
	}

	// The AI dungeon window shows the dungeon of the server's panel and enters it.
	[Fact]
	public void TheAIDungeonWindowShowsTheDungeonAndEntersIt()
	{
		Config("seven_script_rank", "1", new Dictionary<string, object> { { "desc", "Tower" } });
		Config("item", "2010091", new Dictionary<string, object> { { "name", "Tower seal" }, { "color", 1L } });
		List<object> award = new List<object> { 2010091L, 1L, 0L };
		Config("seven_script_rank", "3", new Dictionary<string, object> { { "desc", "Dragon lair" }, { "single_script_awards", new List<object> {
			new Dictionary<string, object> { { "rank", 1L }, { "rank_max", 1L }, { "title_txt", "rank 1" }, { "awards", new List<object> { award, award, award, award } } },
			new Dictionary<string, object> { { "rank", 2L }, { "rank_max", 10L }, { "title_txt", "rank 2-10" }, { "awards", new List<object> { award } } } } } });
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			Open("aiFuBen");
			Popup w = ModuleConfig.getInstance().getModule("aiFuBen", false);
			Sent(link, 10101201); // asked for once its atlas has come in
			Proto50101201 r = new Proto50101201();
			r.current_script_type = 3;
			link.Write(50101201, 0, r);
			link.PollUntil(() => Shows(w, "[u]Dragon lair[/u]"));
			// today's dungeon comes to the front slot
			Assert.Equal(new Vector3(484, -244, -3), w.GetComponentsInChildren<InlayButtonForAIFuBen>(true).First(b => b.name == "3_btn").transform.localPosition);
			Press(w, b => b.name == "enterBtn");
			var (_, _, body) = link.Read(10101204);
			Assert.Equal(1, (MsgUtil.unSerialize(body, typeof(Proto10101204)) as Proto10101204).script_sort);

			// the rank window lays out every award tier, past one of more than three awards
			Press(w, b => b.name == "rankBtn");
			Popup rank = ModuleConfig.getInstance().getModule("aiFuBenRank", false);
			link.PollUntil(() => Shows(rank, "rank 2-10"));
		}
	}

	// The towards-welkin vote window shows the duel the server sends and bets on the attacker.
	[Fact]
	public void TheTowardsWelkinWindowShowsTheDuelAndVotes()
	{
		Config("towardsWelkin", "voteMoney", new List<object> { 100L, 500L });
		using (ConnectionTests.Link link = Start())
		{
			Open("TowardsWelkinWindow");
			var (_, _, body) = link.Read(10401204);
			Assert.Equal(0, (MsgUtil.unSerialize(body, typeof(Proto10401204)) as Proto10401204).is_close);
			Proto50401204 r = new Proto50401204();
			r.attacker_id = 55;
			r.attacker_id_list = new List<long> { 55 };
			r.attacker_info = new ProtoCQAttackerInfo();
			r.attacker_info.role_id = 55;
			r.attacker_info.role_name = "Bob";
			r.defencer_info_list = new List<ProtoTeamer> { new ProtoTeamer() };
			r.defencer_info_list[0].role_name = "Cid";
			r.bet_flag = 1;
			link.Write(50401204, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("TowardsWelkinWindow", false);
			link.PollUntil(() => Shows(w, "Bob") && Shows(w, "Cid"));
			Press(w, b => b.name == "voteBtn1");
			(_, _, body) = link.Read(11402001);
			Proto11402001 vote = MsgUtil.unSerialize(body, typeof(Proto11402001)) as Proto11402001;
			Assert.Equal(55, vote.attacker);
			Assert.Equal(1, vote.left_or_right);
			Assert.Equal(100, vote.stake);

			// a duel under way (state 1) with its only attacker shown stays on that page and asks no more
			r.state = 1;
			r.attacker_info.role_name = "Dan";
			link.Write(50401204, 0, r);
			link.PollUntil(() => Shows(w, "Dan"));

			// nor does one with no attackers listed
			r.attacker_id_list = new List<long>();
			r.attacker_info.role_name = "Eve";
			link.Write(50401204, 0, r);
			link.PollUntil(() => Shows(w, "Eve"));
		}
	}

	// The arena shows the player's rank and the rivals the server sends, and challenges one.
	[Fact]
	public void TheArenaShowsTheRivalsAndChallengesOne()
	{
		LanUtil.setData("110500=Rank:");
		using (ConnectionTests.Link link = Start())
		{
			if (GameWorld.main_camera == null)
				GameWorld.main_camera = new GameObject("main camera").AddComponent<Camera>();
			Open("area");
			Popup w = ModuleConfig.getInstance().getModule("area", false);
			Sent(link, 10101001); // asked for a frame after the window is built
			Proto50101001 r = new Proto50101001();
			r.rank = 12;
			r.left_times = 3;
			r.area_role = new List<ProtoAreaRole> { new ProtoAreaRole() };
			r.area_role[0].id = 99;
			r.area_role[0].name = "Rival";
			r.area_role[0].rank = 11;
			r.area_record = new List<ProtoAreaRecord>();
			link.Write(50101001, 0, r);
			link.PollUntil(() => Shows(w, LanUtil.getValue("110500") + 12) && Shows(w, "Rival"));
			AreaListItem rival = w.GetComponentsInChildren<AreaListItem>(true).First(c => c.GetComponentsInChildren<UILabel>(true).Any(l => l.text == "Rival"));
			UICamera.Notify(rival.gameObject, "OnClick", null);
			var (_, _, body) = link.Read(10101003);
			Assert.Equal(11, (MsgUtil.unSerialize(body, typeof(Proto10101003)) as Proto10101003).rank);
		}
	}

	// The accrual recharge window shows the pushed top-up total, claims a tier and shows the pushed claim.
	[Fact]
	public void TheAccrualRechargeWindowShowsTheTotalAndClaimsATier()
	{
		LanUtil.setData("101914=Top up {0}\n101904=Claim\n101905=Claimed");
		// The tiers table is a list, which Jobs.Config does not make.
		Dictionary<string, object> all = typeof(ConfigManager).GetField("objDic", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(ConfigManager.getInstance()) as Dictionary<string, object>;
		all["accrualRecharge"] = new List<object> { new Dictionary<string, object> { { "money", 600L }, { "award", new List<object>() } } };
		AccrualRechargeUtil.data = null;
		using (ConnectionTests.Link link = Start())
		{
			Proto81401804 state = new Proto81401804();
			state.target = 1000;
			state.total = 600;
			state.reward_states = new List<int> { 1 };
			link.Write(81401804, 0, state);
			link.PollUntil(() => AccrualRechargeUtil.data != null && AccrualRechargeUtil.data.total == 600);
			Open("accrualRechareWindow");
			Popup w = ModuleConfig.getInstance().getModule("accrualRechareWindow", false);
			link.PollUntil(() => Shows(w, string.Format(LanUtil.getValue("101914"), 600)));
			Press(w, b => b.label != null && b.label.text == LanUtil.getValue("101904"));
			var (_, _, body) = link.Read(11401804);
			Assert.Equal(0, (MsgUtil.unSerialize(body, typeof(Proto11401804)) as Proto11401804).index);
			state.reward_states = new List<int> { 2 };
			link.Write(81401804, 0, state);
			link.PollUntil(() => Shows(w, LanUtil.getValue("101905")));
		}
	}

	// The feedback tab of the settings shows the saved draft and submits the ticket.
	[Fact]
	public void TheFeedbackTabShowsTheDraftAndSubmitsIt()
	{
		Config("sdkContact", "jtest", new Dictionary<string, object> { { "contact", "Mail us" } });
		string channel = ServerConfig.channel;
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			SettingWindow.tabIndex = 0;
			ServerConfig.channel = "jtest"; // the launcher's, whose contact the form shows
			Open("SettingWindow");
			Popup w = ModuleConfig.getInstance().getModule("SettingWindow", false);
			link.PollUntil(() => { Frame(); return w.GetComponentsInChildren<CustomInlayButton>(true).Any(b => b.name == "4"); });
			Click(link, w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "4"));
			Sent(link, 10100901);
			Proto50100901 draft = new Proto50100901();
			draft.type = 2;
			draft.title = "Lag";
			draft.content = "The map stutters";
			link.Write(50100901, 0, draft);
			link.PollUntil(() => Shows(w, "Lag") && Shows(w, "Mail us"));
			Press(w, b => b.name == "submitBtn");
			var (_, _, body) = link.Read(10100903);
			Proto10100903 sent = MsgUtil.unSerialize(body, typeof(Proto10100903)) as Proto10100903;
			Assert.Equal("Lag", sent.title);
			Assert.Equal(2, sent.type); // the draft's category, sent 1-based as it was saved
			Assert.Equal(1, sent.is_submit);
			// The reply tab and back: the form is made again and shows the next draft, of the last category.
			TabbedPane pane = w.GetComponentsInChildren<FeedBackPanel>(true).First().transform.parent.parent.GetComponent<TabbedPane>();
			UICamera.Notify(pane.titleList[1].gameObject, "OnPress", true);
			UICamera.Notify(pane.titleList[0].gameObject, "OnPress", true);
			Sent(link, 10100901);
			link.Write(50100901, 0, new Proto50100901 { type = 4, title = "Crash", content = "On the map" });
			link.PollUntil(() => Shows(w, "Crash"));
			Press(w, b => b.name == "submitBtn");
			Assert.Equal(4, (MsgUtil.unSerialize(link.Read(10100903).body, typeof(Proto10100903)) as Proto10100903).type);
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("SettingWindow", 0, ModuleParam.ACTION_CLOSE));
			ServerConfig.channel = channel;
		}
	}
}
