using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// The main window's part in the jobs (MainWinMediaor hands the game's notifications to MainPanel), in the one world
// scene of WindowTests: the server's pushes and replies come in on the main connection.
public partial class WindowTests
{
	static bool showsText(Component root, string text)
	{
		return root.GetComponentsInChildren<UILabel>(true).Any(l => l.text == text);
	}

	static string label(Component root, string name)
	{
		return root.GetComponentsInChildren<UILabel>(true).First(l => l.name == name).text;
	}

	// The body of the next request of that type, running frames until the game sends it (at most until's time).
	static byte[] asked(ConnectionTests.Link link, int type)
	{
		byte[] body = null;
		until(() =>
		{
			while (body == null && link.server.Available > 0)
			{
				var frame = link.Read();
				if (frame.type == type)
					body = frame.body;
			}
			return body != null;
		});
		return body;
	}

	// As for every dungeon, entering the hegemony scene (FuBenUtil.updateScene, as GameWorld calls it on a scene
	// change) sends "fubenEnter" to the main window, which shows the dungeon's rank panel; the panel asks for the first
	// page and lists the players ranked. "fubenButton" shows the exit button. Back in the village, the activity's
	// hegemony button opens FactionHegemontRankWindow, which asks for the ranking and lists its rows.
	[Fact]
	public void EnteringTheHegemonySceneShowsItsRankPanel()
	{
		using (Push push = new Push())
		{
			int scene = PlayerData.getInstance().data.sceneId;
			PlayerLoop.RunFrames(31); // past the world's own call for the village (GameWorld.switchUI, 30 frames after the map)
			try
			{
				PlayerData.getInstance().data.sceneId = FuBenUtil.XIAN_YU_ZHENG_BA;
				FuBenUtil.getInstance().updateScene(FuBenUtil.XIAN_YU_ZHENG_BA);
				Assert.Equal(1, (MsgUtil.unSerialize(asked(push.link, 10101802), typeof(Proto10101802)) as Proto10101802).page);
				Proto50101802 r = new Proto50101802();
				r.rank_list = new List<ProtoLWarItem> { new ProtoLWarItem { item_rank = 1, item_name = "Ann", item_resource = 420 } };
				push.link.Write(50101802, 0, r);
				until(() => showsText(FubenRankPanel.instance, "Ann") && showsText(FubenRankPanel.instance, "420"));
				Assert.True(FubenRankPanel.instance.gameObject.activeInHierarchy);
				Assert.True(DataUtils.getMainPanelGo.transform.Find("topRightPanel/pauseAndExit").gameObject.activeSelf);
			}
			finally
			{
				PlayerData.getInstance().data.sceneId = scene;
				FuBenUtil.getInstance().updateScene(scene);
			}
			Assert.False(FubenRankPanel.instance.gameObject.activeSelf); // back in the village

			FactionHegemontRankWindow w = FactionHegemontRankWindow.getInstance();
			w.show(); // what the activity's button (100000007) does
			asked(push.link, 10101802);
			Proto50101802 all = new Proto50101802();
			all.rank_list = new List<ProtoLWarItem> {
				new ProtoLWarItem { item_rank = 1, item_name = "Bo", item_resource = 900 },
				new ProtoLWarItem { item_rank = 2, item_name = "Cy", item_resource = 610 } };
			push.link.Write(50101802, 0, all);
			until(() => showsText(w, "Bo") && showsText(w, "Cy") && showsText(w, "900") && showsText(w, "610"));
			w.destroy();
		}
	}

	// Entering the faction war's dungeon (FuBenUtil.updateScene) sends "fubenFactionWarEnter" to the main window,
	// which shows the panel beside the task panel; the panel asks for the dungeon's first info and its ranking, and
	// lists the factions each reply sends.
	[Fact]
	public void EnteringTheFactionWarDungeonShowsItsFactions()
	{
		using (Push push = new Push())
		{
			int scene = PlayerData.getInstance().data.sceneId;
			PlayerLoop.RunFrames(31); // past the world's own call for the village (GameWorld.switchUI, 30 frames after the map)
			try
			{
				PlayerData.getInstance().data.sceneId = FuBenUtil.RI_YUE_ZHENG_HUI;
				FuBenUtil.getInstance().updateScene(FuBenUtil.RI_YUE_ZHENG_HUI);
				asked(push.link, 10403005);
				FactionWarInfoPanel panel = FactionWarInfoPanel.thisInstance;
				Proto50403005 first = new Proto50403005();
				first.rank_list = new List<ProtoLWarItem> {
					new ProtoLWarItem { item_rank = 1, item_name = "Azure Clan", item_resource = 30 },
					new ProtoLWarItem { item_rank = 2, item_name = "Red Clan", item_resource = 20 } };
				push.link.Write(50403005, 0, first);
				until(() => showsText(panel, "Azure Clan") && showsText(panel, "Red Clan") && showsText(panel, "30"));
				Proto50403004 ranking = new Proto50403004();
				ranking.rank_list = new List<ProtoLWarItem> {
					new ProtoLWarItem { item_rank = 1, item_name = "Red Clan", item_resource = 45 },
					new ProtoLWarItem { item_rank = 2, item_name = "Azure Clan", item_resource = 40 } };
				push.link.Write(50403004, 0, ranking);
				until(() => showsText(panel, "45") && showsText(panel, "40"));
			}
			finally
			{
				PlayerData.getInstance().data.sceneId = scene;
				FuBenUtil.getInstance().updateScene(scene);
			}
		}
	}

	// The first-charge icon follows the server's push 81401801 ("ChargeStatue"), and the accrual icon shows
	// the number of tiers waiting to be claimed in 81401804 ("updateRechargeState"), with its red dot.
	[Fact]
	public void TheRechargeIconsFollowTheServersPushes()
	{
		using (Push push = new Push())
		{
			// Two more icons of the top-right table, made as on a level-up ("lvlUp").
			Config("topRightIcon", "4", new Dictionary<string, object> { { "res", "theFirstCharge" }, { "lv", 1L }, { "type", 1L } });
			Config("topRightIcon", "5", new Dictionary<string, object> { { "res", "accrualRecharge" }, { "lv", 1L }, { "type", 1L } });
			AppFacade.getInstance().SendNotification("lvlUp");
			Dictionary<string, object> table = ConfigManager.getInstance().getMiniJson("topRightIcon") as Dictionary<string, object>;
			table.Remove("4");
			table.Remove("5");
			TopRightPanel top = TopRightPanel.instance;
			Assert.False(top.getIconByName("theFirstCharge").gameObject.activeSelf);

			push.link.Write(81401801, 0, new Proto81401801 { is_start = 1 });
			until(() => top.getIconByName("theFirstCharge").gameObject.activeSelf);

			push.link.Write(81401804, 0, new Proto81401804 { reward_states = new List<int> { 2, 1, 1, 0 }, target = 300, total = 200 });
			CustomInlayButton accrual = top.getIconByName("accrualRecharge");
			until(() => accrual.Count == 2);
			Assert.True(showsText(accrual, "2"));
			Assert.True(accrual.isHasTips);
		}
	}

	// The online award state the server pushes (81401301) comes to the main window as "onlineAwardNoti": the award
	// panel's icon, badged while an award waits. Its window shows the state, and taking the award (51401302) greys
	// the icon with the countdown to the next.
	[Fact]
	public void TheOnlineAwardIconAndWindowFollowTheAwardState()
	{
		LanUtil.setData("102501=Take");
		using (Push push = new Push())
		{
			push.link.Write(81401301, 0, new Proto81401301 { award_num = 1, left_time = 0 });
			until(() => AwardPanel.instance.GetIconByName("onLineRewards") != null);
			CustomInlayButton icon = AwardPanel.instance.GetIconByName("onLineRewards");
			Assert.True(icon.isHasTips);

			menuOpen("OnlineAwardWindow"); // what the icon sends
			asked(push.link, 11401301);
			push.link.Write(51401301, 0, null);
			push.link.Write(81401301, 0, new Proto81401301 { award_num = 1, left_time = 0 });
			Popup w = ModuleConfig.getInstance().getModule("OnlineAwardWindow", false);
			until(() => label(w, "lblNum") == "1" && label(w, "lblTime") == "00:00");
			Press(w, b => b.name == "btnGet");
			asked(push.link, 11401302);
			push.link.Write(51401302, 0, new Proto51401302 { award_num = 0, left_time = 600 });
			until(() => label(w, "lblNum") == "0" && label(w, "lblTime") == "10:00");
			Assert.False(icon.isHasTips);
			Assert.True(showsText(icon, "[b]00:10:00[-]")); // the countdown on the smaller, greyed icon
			Assert.Equal(66, icon.width);
			menuOpen("OnlineAwardWindow");
		}
	}
}

// The tabbed main windows, driven as the player does against a loopback socket of the test standing for the server.
public class MainWinTests
{
	// The first tab switch of a run (no ButtonList has started yet when the first window shows) closes the window
	// of the tab left: the talisman upgrade window's soul tab opens the soul window in its place.
	[Fact]
	public void TheFirstTabSwitchClosesThePreviousWindow()
	{
		LanUtil.setData("108400=Upgrade\n108401=Soul"); // the talisman tabs (the other lists' labels show their keys)
		using (ConnectionTests.Link link = Start())
		{
			ButtonList.dicList = null; // no tabbed window opened yet, as at the program's start
			MainWinUtil.windowName = "";
			MainWinUtil.lastClickTime = -1;
			MainWinUtil.OpenFunction("TalismanSoul", true);
			Open("TalismanUpgrade");
			Popup upgrade = ModuleConfig.getInstance().getModule("TalismanUpgrade", false);
			link.PollUntil(() => { Frame(); return upgrade.GetComponentsInChildren<Button>(true).Any(b => b.name == "TalismanSoul"); });

			Press(upgrade, b => b.name == "TalismanSoul");
			link.PollUntil(() => { Frame(); return ModuleConfig.getInstance().getModule("TalismanUpgrade", false) == null; });
			Assert.True(ModuleConfig.getInstance().getModule("TalismanSoul", false).isShow);
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TalismanSoul", -1));
		}
	}
}
