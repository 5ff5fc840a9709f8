using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Equipment, bag, feedback, treasure and auto-hook jobs that stopped short, driven as the player does against a
// loopback socket of the test standing for the game server.
public class JobTests13
{
	// A message of OperateAlert, which floats above the windows, after a frame.
	static bool Alerted(string text)
	{
		Frame();
		return Object.FindObjectsOfType(typeof(UILabel)).Any(l => ((UILabel)l).text == "[ffee02]" + text + "[-]");
	}

	// Reads the main connection in the frame's updates, before the windows' own, as GameLoader.Update does.
	class Pump : MonoBehaviour
	{
		public IConnection con;

		void Update()
		{
			con.onBagTimer();
		}
	}

	// With an orange sword worn (it has no to-orange cost), the to-orange window still opens, and the violet
	// helm's row shows the helm now and as orange.
	[Fact]
	public void TheToOrangeWindowOpensWithAnOrangePieceWorn()
	{
		LanUtil.setData("100511=Def\n100222=[{0}]{1}[-]");
		Config("item", "1020201", new Dictionary<string, object> { { "name", "Flame sword" }, { "color", 5L }, { "use_lvl", 30L }, { "part", 1L }, { "attack", 180L } });
		Config("item", "1020102", new Dictionary<string, object> { { "name", "Violet helm" }, { "color", 4L }, { "use_lvl", 30L }, { "part", 2L }, { "defence", 50L } });
		Config("item", "1020202", new Dictionary<string, object> { { "name", "Flame helm" }, { "color", 5L }, { "use_lvl", 30L }, { "part", 2L }, { "defence", 90L } });
		Config("item", "2010009", new Dictionary<string, object> { { "name", "Stone" }, { "color", 1L } });
		List<object> stones = new List<object> { new List<object> { 2010009L, 1L }, new List<object> { 2010009L, 1L } };
		Config("equipProperty", "13", new Dictionary<string, object> { { "uprising_cost", new List<object> { new Dictionary<string, object> { { "equip_lvl", 30L },
			{ "item", new List<object> { stones } }, { "cost_money", new List<object> { new List<object> { 1000L, 1000L } } } } } } });
		using (ConnectionTests.Link link = Start())
		{
			PlayerInfoUtil.equipList.Clear();
			PlayerEquipBase.selectCell = null;
			PlayerEquipBase.selectIndex = -1;
			foreach (var (slot, id) in new[] { (1, "1020201"), (2, "1020102") })
			{
				EquipVO e = MoreUtil.PackVo(id) as EquipVO;
				e.packType = 1;
				e.index = slot;
				PlayerData.getInstance().data.equipList[slot] = PlayerInfoUtil.equipList[slot] = e;
			}
			Open("EquipToOrange");
			Popup w = ModuleConfig.getInstance().getModule("EquipToOrange", false);
			EquipListCell helm = null;
			link.PollUntil(() => { Frame(); helm = w.GetComponentsInChildren<EquipListCell>(true).FirstOrDefault(c => c.GetComponentsInChildren<UILabel>(true).Any(l => l.text.Contains("Violet helm"))); return helm != null; });
			Click(helm.gameObject);
			link.PollUntil(() => Shows(w, "Def：50\n") && Shows(w, "Def：[00ff00]90[-]\n"));
			PlayerInfoUtil.equipList.Clear();
		}
	}

	// On entering the world the opened modules come (the newbie guide reads its table then), and the goods
	// the server pushes into the bag after a purchase show in it.
	[Fact]
	public void TheBagShowsTheGoodsPushedIntoIt()
	{
		Config("item", "2010017", new Dictionary<string, object> { { "name", "Tea" }, { "color", 1L } });
		Config("functionNotice", "functionNotice", new List<object>()); // no function to announce
		Config("newGuard", "directUseThing", new Dictionary<string, object> { { "value", new List<object> { 2010018L } } });
		using (ConnectionTests.Link link = Start())
		{
			GlobalVar.coolManager = new CoolDownManager();
			GlobalVar.toolLockManager = new ToolLockManager();
			if (GameObject.Find("bottomMiddle") == null)
				new GameObject("bottomMiddle"); // the main window's part the bottom menu (ExpPanel) is placed by
			AppFacade.getInstance().SendNotification("sGetOpenedModules"); // as GameWorld.initPlayer does
			link.Read(10400110);
			link.Write(50400110, 0, new Proto50400110 { module_list = new List<string>() });
			Open("pack");
			Popup w = ModuleConfig.getInstance().getModule("pack", false);
			Proto81400101 got = new Proto81400101();
			got.pack_type = 2;
			got.pack_item_list = new List<ProtoItem> { new ProtoItem { index = 0, id = 2010017, amount = 6 }, new ProtoItem { index = 1, id = 2010017, amount = 4 } };
			link.Write(81400101, 0, got);
			link.PollUntil(() => Shows(w, "6") && Shows(w, "4"));
		}
	}

	// The feedback draft the server keeps, come before the form's first frame, stays in the form; the
	// submitted ticket's reply says it is submitted.
	[Fact]
	public void TheFeedbackFormKeepsTheDraftAndSaysTheTicketIsSubmitted()
	{
		LanUtil.setData("106673=Submitted");
		Config("sdkContact", "jtest", new Dictionary<string, object> { { "contact", "Mail us" } });
		string channel = ServerConfig.channel;
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			SettingWindow.tabIndex = 0;
			ServerConfig.channel = "jtest";
			Pump pump = new GameObject("pump").AddComponent<Pump>();
			pump.con = link.net.getMainConnection();
			Open("SettingWindow");
			Popup w = ModuleConfig.getInstance().getModule("SettingWindow", false);
			CustomInlayButton tab = null;
			link.PollUntil(() => { Frame(); tab = w.GetComponentsInChildren<CustomInlayButton>(true).FirstOrDefault(b => b.name == "4"); return tab != null && tab.GetComponent<UIEventListener>() != null; });
			UICamera.Notify(tab.gameObject, "OnClick", null);
			Frame(); // the form is made and asks for the draft
			link.Read(10100901);
			link.Write(50100901, 0, new Proto50100901 { type = 2, title = "Lag", content = "The map stutters" });
			Frame(); // the draft is read before the form's first update
			Assert.Equal("Lag", w.GetComponentsInChildren<TextInput>(true).First(t => t.name == "titleInput").getText());
			Object.Destroy(pump.gameObject);
			Press(w, b => b.name == "submitBtn");
			Assert.Equal(1, (MsgUtil.unSerialize(link.Read(10100903).body, typeof(Proto10100903)) as Proto10100903).is_submit);
			link.Write(50100903, 0, null);
			link.PollUntil(() => Alerted("Submitted"));
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("SettingWindow", 0, ModuleParam.ACTION_CLOSE));
			ServerConfig.channel = channel;
		}
	}

	// The fifty-draw button asks for fifty draws, and the chest window shows the fifty goods of the reply.
	[Fact]
	public void TheFiftyDrawShowsTheGoodsDrawn()
	{
		Config("item", "2010019", new Dictionary<string, object> { { "name", "Pearl" }, { "color", 2L } });
		Config("treasure", "edgeItemList", new List<object> { 2010019L });
		Config("treasure", "centerItemList", new List<object> { 2010019L, 2010019L, 2010019L });
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			Open("Treasure");
			link.Read(11400902);
			link.Write(51400902, 0, new Proto51400902 { cost_one = new List<int> { 20 }, cost_ten = new List<int> { 180 }, cost_fifty = new List<int> { 850 } });
			Popup w = ModuleConfig.getInstance().getModule("Treasure", false);
			CustomInlayButton fifty = null;
			link.PollUntil(() => { Frame(); fifty = w.GetComponentsInChildren<CustomInlayButton>(true).FirstOrDefault(b => b.name == "btnDrawFiftyTimes"); return fifty != null && fifty.GetComponent<UIEventListener>() != null; });
			UICamera.Notify(fifty.gameObject, "OnClick", null);
			Sent(link, 11400905);
			Proto51400905 r = new Proto51400905();
			r.item_list = Enumerable.Range(0, 50).Select(i => new ProtoItem { id = 2010019, index = i, amount = 1 }).ToList();
			link.Write(51400905, 0, r);
			link.PollUntil(() => { Frame(); ChestOpenWindow c = Object.FindObjectsOfType(typeof(ChestOpenWindow)).FirstOrDefault() as ChestOpenWindow; return c != null && c.GetComponentsInChildren<ToolImage>(true).Count(i => i.Value != null && i.Value.id == "2010019") >= 10; });
		}
	}

	// The hook tab shows the hook settings the server keeps; its hook button sends the settings as the player
	// changed them and starts hooking, which the server is told of, as of its end.
	[Fact]
	public void TheHookTabShowsTheServersSettingsAndSendsTheChangedOnes()
	{
		Cdn();
		using (ConnectionTests.Link link = Start())
		{
			AppFacade.getInstance().SendNotification("sHookingInfo"); // as GameWorld.initPlayer does
			link.Read(11401003);
			ProtoHookDetail kept = new ProtoHookDetail { auto_use_drug = 1, auto_revive = 1 };
			kept.life_and_magic.AddRange(new[] { 40, 60 });
			kept.transfer_hp.AddRange(new[] { 30, 30 });
			kept.auto_use_scroll.AddRange(new[] { 0, 0 });
			link.Write(51401003, 0, new Proto51401003 { hook = kept });
			link.PollUntil(() => HookUtil.autoRevive);
			SettingWindow.tabIndex = 3;
			Open("SettingWindow");
			Popup w = ModuleConfig.getInstance().getModule("SettingWindow", false);
			CheckBox revive = null;
			link.PollUntil(() => { Frame(); revive = w.GetComponentsInChildren<CheckBox>(true).FirstOrDefault(b => b.name == "autoRevive"); return revive != null && revive.Selected; });
			UICamera.Notify(w.GetComponentsInChildren<CheckBox>(true).First(b => b.name == "autoAvoidBoss").gameObject, "OnClick", null);
			Press(w, b => b.label != null && b.label.text == LanUtil.getValue(101800)); // the hook button
			ProtoHookDetail sent = (MsgUtil.unSerialize(Sent(link, 11401002), typeof(Proto11401002)) as Proto11401002).hook;
			Assert.Equal((1, 1), (sent.auto_revive, sent.auto_avoid_boss));
			Assert.Equal(new List<int> { 40, 60 }, sent.life_and_magic);
			link.Read(11401005);
			HookControl.Instance.Stop();
			link.Read(11401006);
			SettingWindow.tabIndex = 0;
			HookUtil.autoRevive = HookUtil.autoAvoidBoss = false; // as before the reply
			HookUtil.lifeAndMagic = new[] { 50, 50 };
		}
	}
}
