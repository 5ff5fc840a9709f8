using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Equipment, achievement and online-award jobs driven as the player does, against a loopback socket
// of the test standing for the game server.
public class JobTests5
{
	// The achievement window asks for the achievements, shows the reply, and its claim button asks for the award.
	[Fact]
	public void TheAchievementWindowShowsTheAchievementsAndClaimsOne()
	{
		LanUtil.setData("100353=Claim\n100358=Goal:");
		Dictionary<string, object> ach = new Dictionary<string, object> { { "index", 105001L }, { "name", "First blood" },
			{ "target", new Dictionary<string, object> { { "desc", "{0}/{1}" }, { "amount", new List<object> { 10L } } } },
			{ "award", new List<object> { new Dictionary<string, object> { { "kind", "property" }, { "type", "attack" }, { "amount", 5L } } } } };
		Config("achievement", "show_prop_amount", 100L);
		Config("achievement", "show_prop_name", "attack");
		Config("achievement", "achieve_type", new List<object> { 1L });
		Config("achievement", "1", new Dictionary<string, object> { { "name", "Combat" }, { "detail", new List<object> { ach } } });
		using (ConnectionTests.Link link = Start())
		{
			Open("achievement");
			link.Read(11401101);
			Proto51401101 r = new Proto51401101();
			r.progress = 20;
			r.achieve_list = new List<ProtoAchieveDetail> { new ProtoAchieveDetail { type = 1, sub_id = 105001, progress = 3, is_done = 1, draw_status = 1 } };
			link.Write(51401101, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("achievement", false);
			link.PollUntil(() => Shows(w, "First blood") && Shows(w, "Goal:[ff0000]3[-]/10"));

			Press(w, b => b.label != null && b.label.text == "Claim");
			Proto11401102 claim = MsgUtil.unSerialize(link.Read(11401102).body, typeof(Proto11401102)) as Proto11401102;
			Assert.Equal(1, claim.type);
			Assert.Equal(105001, claim.sub_id);
		}
	}

	// The online award window asks for the award state, and its button takes the award.
	[Fact]
	public void TheOnlineAwardWindowAsksForTheAwardAndTakesIt()
	{
		LanUtil.setData("102501=Take");
		using (ConnectionTests.Link link = Start())
		{
			Open("OnlineAwardWindow");
			link.Read(11401301);
			Press(ModuleConfig.getInstance().getModule("OnlineAwardWindow", false), b => b.name == "btnGet");
			link.Read(11401302);
		}
	}

	// The item table of the equipment jobs: swords of part 1 (the weapon), the stone they cost and a gem.
	static void Items()
	{
		Config("item", "1010101", new Dictionary<string, object> { { "name", "Iron sword" }, { "color", 4L }, { "use_lvl", 30L }, { "part", 1L }, { "attack", 100L } });
		Config("item", "1010102", new Dictionary<string, object> { { "name", "Steel sword" }, { "color", 4L }, { "use_lvl", 40L }, { "part", 1L }, { "attack", 150L } });
		Config("item", "1010201", new Dictionary<string, object> { { "name", "Orange sword" }, { "color", 5L }, { "use_lvl", 30L }, { "part", 1L }, { "attack", 180L } });
		Config("item", "2010009", new Dictionary<string, object> { { "name", "Stone" }, { "color", 1L } });
		Config("item", "201101001", new Dictionary<string, object> { { "name", "Ruby" }, { "color", 2L } });
	}

	// An equipment piece worn in the given slot, made from the item table as the bag makes it.
	static EquipVO Wear(int slot, string id)
	{
		PlayerInfoUtil.equipList.Clear();
		PlayerEquipBase.selectCell = null; // the list selects its first row
		PlayerEquipBase.selectIndex = -1;
		EquipVO e = MoreUtil.PackVo(id) as EquipVO;
		e.packType = 1;
		e.index = slot;
		PlayerData.getInstance().data.equipList[slot] = e;
		return PlayerInfoUtil.equipList[slot] = e;
	}

	// The upgrade window shows the worn sword, its button asks to upgrade it, and the reply shows the upgraded sword.
	[Fact]
	public void TheUpgradeWindowUpgradesTheWornSword()
	{
		LanUtil.setData("100510=Atk");
		Items();
		Config("item", "2010010", new Dictionary<string, object> { { "name", "Lock stone" }, { "color", 1L } });
		Config("equipProperty", "2", new Dictionary<string, object> { { "uprising_lvl", 30L }, { "uprising_color", 4L }, { "uprising_cost", new List<object> {
			new Dictionary<string, object> { { "equip_lvl", 30L }, { "item", new List<object> { new List<object> { new List<object> { new List<object> { 2010009L, 1L }, new List<object> { 2010010L, 1L } } } } },
				{ "cost_money", new List<object> { new List<object> { 1000L } } } } } } });
		using (ConnectionTests.Link link = Start())
		{
			Wear(1, "1010101");
			Open("equipupgrade");
			Popup w = ModuleConfig.getInstance().getModule("equipupgrade", false);
			link.PollUntil(() => Shows(w, "Atk：100\n"));
			Press(w, b => b.name == "oneBtn");
			Proto11400602 ask = MsgUtil.unSerialize(link.Read(11400602).body, typeof(Proto11400602)) as Proto11400602;
			Assert.Equal((1010101, 1, 1), (ask.item_id, ask.pkg_type, ask.pkg_index));
			// short of copper, with "don't ask again" ticked: the upgrade is asked again, paid with gold
			NoMoreTipsWindow.tipsDic2["pack_copper_not_enough"] = true;
			link.Write(51400602, 0, new Proto51400602 { item_id = 1010101, pkg_type = 1, pkg_index = 1, lack_copper = 500 });
			ask = MsgUtil.unSerialize(Sent(link, 11400602), typeof(Proto11400602)) as Proto11400602;
			NoMoreTipsWindow.tipsDic2.Remove("pack_copper_not_enough");
			PackUtil.useGold = 0;
			Assert.Equal((1010101, 1, 1, 1), (ask.item_id, ask.pkg_type, ask.pkg_index, ask.is_force_buy));
			link.Write(51400602, 0, new Proto51400602 { aim_item_id = 1010102, item_id = 1010101, pkg_type = 1, pkg_index = 1 });
			link.PollUntil(() => Shows(w, "Atk：150\n"));
			// a bound sword, the first stone unbound and the second bound: the upgrade would unbind it, so it asks first
			EquipVO bound = Wear(1, "1010101");
			bound.bind = 2;
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 0, "2010009", 5, 0), new PackUpdateVO(2, 1, "2010010", 5, 2) });
			AppFacade.getInstance().SendNotification("TransEquipInfo", bound);
			Press(w, b => b.name == "oneBtn");
			PlayerLoop.RunFrames(5);
			Press(MyAlert.getInstance(), b => b.label != null && b.label.text == MyAlert.OK_STR);
			Assert.Equal(1010101, (MsgUtil.unSerialize(Sent(link, 11400602), typeof(Proto11400602)) as Proto11400602).item_id);
			PlayerInfoUtil.equipList.Clear();
		}
	}

	// The to-orange window shows the worn sword's orange stats, its button asks to make it orange, and after the reply the list shows the orange sword.
	[Fact]
	public void TheToOrangeWindowMakesTheWornSwordOrange()
	{
		LanUtil.setData("100510=Atk\n100222=[{0}]{1}[-]"); // the colored names of the list
		Items();
		Config("equipProperty", "13", new Dictionary<string, object> { { "uprising_cost", new List<object> { new Dictionary<string, object> { { "equip_lvl", 30L },
			{ "item", new List<object> { new List<object> { new List<object> { 2010009L, 1L } } } }, { "cost_money", new List<object> { new List<object> { 1000L } } } } } } });
		using (ConnectionTests.Link link = Start())
		{
			Wear(1, "1010101");
			Open("EquipToOrange");
			Popup w = ModuleConfig.getInstance().getModule("EquipToOrange", false);
			link.PollUntil(() => Shows(w, "Atk：[00ff00]180[-]\n"));
			Press(w, b => b.name == "oneBtn");
			Proto11400622 ask = MsgUtil.unSerialize(link.Read(11400622).body, typeof(Proto11400622)) as Proto11400622;
			Assert.Equal((1010101, 1, 1), (ask.item_id, ask.pkg_type, ask.pkg_index));
			Wear(1, "1010201"); // as the server's equipment update leaves it
			link.Write(51400622, 0, new Proto51400622 { aim_item_id = 1010201 });
			link.PollUntil(() => Row(w, "Orange sword") != null); // the list is refreshed once the success effect is over
			PlayerInfoUtil.equipList.Clear();
		}
	}

	// The resolve window puts the bag's sword in with one key, its button asks to resolve it, and the reply shows what came out.
	[Fact]
	public void TheResolveWindowResolvesTheBagsSword()
	{
		LanUtil.setData("107562=You got:");
		Items();
		Config("equipProperty", "12", new Dictionary<string, object>());
		using (ConnectionTests.Link link = Start())
		{
			PlayerInfoUtil.equipList.Clear();
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 5, "1010101", 1) { equipData = new PackEquipUpdateVO() } });
			Open("EquipResolve");
			Popup w = ModuleConfig.getInstance().getModule("EquipResolve", false);
			Press(w, b => b.name == "oneKeyBtn");
			Press(w, b => b.name == "handleBtn");
			Proto11400623 ask = MsgUtil.unSerialize(link.Read(11400623).body, typeof(Proto11400623)) as Proto11400623;
			Assert.Equal((1010101, 5), (ask.pack_item_list[0].id, ask.pack_item_list[0].index));
			link.Write(51400623, 0, new Proto51400623 { result_item_list = new List<ProtoItem> { new ProtoItem { id = 2010009, amount = 3 } } });
			link.PollUntil(() => Seen("Stone")); // on the result popup, made by the reply
		}
	}

	// The inlay window lists the bag's gems; the player picks a hole's plus and then a gem, which asks to inlay it, and the reply shows it in the hole.
	[Fact]
	public void TheInlayWindowInlaysAGemIntoTheWornSword()
	{
		LanUtil.setData("107656=Drag gems in");
		Items();
		List<object> hole = new List<object> { 0L, 0L, 0L };
		Config("equipProperty", "10", new Dictionary<string, object> { { "insert_hole_num", Enumerable.Repeat<object>(hole, 8).ToList() }, { "attr_type", new List<object>() } });
		Cdn(); // the holes' plus buttons answer once their atlas is in
		using (ConnectionTests.Link link = Start())
		{
			EquipVO sword = Wear(1, "1010101");
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 3, "201101001", 2) });
			Open("EquipInlay");
			Popup w = ModuleConfig.getInstance().getModule("EquipInlay", false);
			InlayCell first = w.GetComponentsInChildren<InlayCell>(true).First(c => c.name == "inlayCell_0");
			// The bag's gems, listed after half a second, and the hole's plus, drawn once its atlas is in.
			link.PollUntil(() => Shows(w, "Ruby") && first.addBtn.GetComponent<UISprite>() != null);
			UICamera.Notify(first.addBtn.gameObject, "OnClick", null);
			InlayCell gem = w.GetComponentsInChildren<InlayCell>(true).First(c => !c.name.StartsWith("inlayCell_") && c.dragImage.Value != null);
			UICamera.Notify(gem.dragImage.gameObject, "OnClick", null);
			Proto11400617 ask = MsgUtil.unSerialize(link.Read(11400617).body, typeof(Proto11400617)) as Proto11400617;
			Assert.Equal((1, 201101001, 1010101, 1, 1), (ask.operate, ask.jewel_des_id, ask.equip_id, ask.equip_type, ask.equip_index));
			sword.jewel_list = new List<ProtoPairObj> { new ProtoPairObj { obj_id = 201101001 } }; // as the server's equipment update leaves it
			link.Write(51400617, 0, new Proto51400617 { equip_id = 1010101 });
			link.PollUntil(() => Shows(first, "Ruby"));
			PlayerInfoUtil.equipList.Clear();
		}
	}

	// The wash window asks for the worn sword's wash attributes and shows them; its wash button asks to wash it.
	[Fact]
	public void TheWashWindowShowsTheWornSwordsAttributesAndWashesIt()
	{
		LanUtil.setData("100510=Atk\n100533=Wash");
		Items();
		Config("equipProperty", "5", new Dictionary<string, object> { { "color", 4L }, { "lucky_value", 100L }, { "cost_item", new List<object> { new List<object> { 2010009L, 1L } } } });
		using (ConnectionTests.Link link = Start())
		{
			Wear(1, "1010101").washInfo = new EquipWashInfo();
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 3, "2010009", 5) });
			Open("equipwash");
			Proto11400620 ask = MsgUtil.unSerialize(link.Read(11400620).body, typeof(Proto11400620)) as Proto11400620;
			Assert.Equal((1010101, 1, 1), (ask.item_id, ask.item_type, ask.item_index));
			ProtoEquipPolishAttrInfo atk = new ProtoEquipPolishAttrInfo { attr_type = 0, color = 2, cur_value = 15 };
			link.Write(51400620, 0, new Proto51400620 { item_id = 1010101, luck_value = 20,
				attr_list = new List<ProtoEquipPolishStruct> { new ProtoEquipPolishStruct { equip_polish_info = new List<ProtoEquipPolishAttrInfo> { atk } } } });
			Popup w = ModuleConfig.getInstance().getModule("equipwash", false);
			link.PollUntil(() => Shows(w, "Atk: +15"));
			MainWinUtil.lastClickTime = -1; // no click in the last 0.3 s, though the clock may have just started
			Press(w, b => b.name == "washBtn");
			Proto11400619 wash = MsgUtil.unSerialize(link.Read(11400619).body, typeof(Proto11400619)) as Proto11400619;
			Assert.Equal((1010101, 1, 1), (wash.item_id, wash.item_type, wash.item_index));
			PlayerInfoUtil.equipList.Clear();
		}
	}

	// With an attribute locked and lock stones enough but no wash stone, the wash asks to buy the stone first.
	[Fact]
	public void TheWashWindowAsksToBuyTheStoneALockedWashLacks()
	{
		LanUtil.setData("100510=Atk\n100203=OK");
		Items();
		Config("item", "2010010", new Dictionary<string, object> { { "name", "Lock stone" }, { "color", 1L } });
		Config("equipProperty", "5", new Dictionary<string, object> { { "color", 4L }, { "lucky_value", 100L }, { "cost_item", new List<object> { new List<object> { 2010009L, 1L } } }, { "cost_lock", 2010010L } });
		using (ConnectionTests.Link link = Start())
		{
			Wear(1, "1010101").washInfo = new EquipWashInfo { currWashInfo = { new EquipWashGroupVO { color = 2, currPro = 15 } } }; // washed before
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 3, "2010010", 5) });
			Open("equipwash");
			link.Read(11400620);
			ProtoEquipPolishAttrInfo atk = new ProtoEquipPolishAttrInfo { attr_type = 0, color = 2, cur_value = 15 };
			link.Write(51400620, 0, new Proto51400620 { item_id = 1010101, luck_value = 20,
				attr_list = new List<ProtoEquipPolishStruct> { new ProtoEquipPolishStruct { equip_polish_info = new List<ProtoEquipPolishAttrInfo> { atk } } } });
			Popup w = ModuleConfig.getInstance().getModule("equipwash", false);
			link.PollUntil(() => Shows(w, "Atk: +15"));
			CustomInlayButton lock1 = w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "lockbtn1");
			link.PollUntil(() => { Frame(); return lock1.GetComponent<UIEventListener>()?.onClick != null && lock1.collider.enabled; }); // once its atlas is in
			UICamera.Notify(lock1.gameObject, "OnClick", null);
			MainWinUtil.lastClickTime = -1;
			Press(w, b => b.name == "washBtn");
			GameObject tips = null;
			link.PollUntil(() => { Frame(); return (tips = GameObject.Find("NoMoreTipsWindow")) != null && tips.GetComponentsInChildren<Button>(true).Any(b => b.label != null && b.label.text == "OK"); });
			Press(tips.transform, b => b.label != null && b.label.text == "OK");
			Proto11400619 wash = MsgUtil.unSerialize(link.Read(11400619).body, typeof(Proto11400619)) as Proto11400619;
			Assert.Equal(1, wash.is_auto_buy);
			Assert.Equal(new List<int> { 1 }, wash.lock_list);
			// with "don't ask again" stored, the wash and the batch wash go through at once, buying the stone
			NoMoreTipsWindow.tipsDic2["washEquip"] = NoMoreTipsWindow.tipsDic2["volumeWashEquip"] = true;
			MainWinUtil.lastClickTime = -1;
			Press(w, b => b.name == "washBtn");
			wash = MsgUtil.unSerialize(link.Read(11400619).body, typeof(Proto11400619)) as Proto11400619;
			Assert.Equal((0, 1), (wash.is_batch, wash.is_auto_buy));
			Press(w, b => b.name == "volumeWashBtn");
			link.Read(11400620);
			link.Write(51400620, 0, new Proto51400620 { item_id = 1010101, is_batch = 1, luck_value = 20,
				attr_list = new List<ProtoEquipPolishStruct> { new ProtoEquipPolishStruct { equip_polish_info = new List<ProtoEquipPolishAttrInfo> { atk } } } });
			link.PollUntil(() => Shows(EquipVolumeWashWindow.getInstance(), "20/100"));
			Press(EquipVolumeWashWindow.getInstance(), b => b.name == "volumeWashBtn");
			wash = MsgUtil.unSerialize(link.Read(11400619).body, typeof(Proto11400619)) as Proto11400619;
			NoMoreTipsWindow.tipsDic2.Remove("washEquip");
			NoMoreTipsWindow.tipsDic2.Remove("volumeWashEquip");
			Assert.Equal((1, 1), (wash.is_batch, wash.is_auto_buy));
			PlayerInfoUtil.equipList.Clear();
		}
	}

	// The inherit window takes the bag's +5 sword and then the new sword, its button asks to pass the +5 on, and the reply shows the new sword at +5.
	[Fact]
	public void TheInheritWindowPassesTheEnhancementToTheNewSword()
	{
		LanUtil.setData("107670=Inherit\n100222=[{0}]{1}[-]"); // the colored names of the list
		Items();
		Config("equipProperty", "11", new Dictionary<string, object> { { "cost_item", "2010009" }, { "cost_num", new Dictionary<string, object> { { "4", new List<object> { 1L, 1L, 1L } } } } });
		using (ConnectionTests.Link link = Start())
		{
			PlayerInfoUtil.equipList.Clear();
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 3, "1010101", 1) { equipData = new PackEquipUpdateVO { intensity_level = 5 } },
				new PackUpdateVO(2, 4, "1010102", 1) { equipData = new PackEquipUpdateVO() }, new PackUpdateVO(2, 5, "2010009", 5) });
			Open("EquipInherit");
			Popup w = ModuleConfig.getInstance().getModule("EquipInherit", false);
			EquipListCell row = null;
			link.PollUntil(() => (row = Row(w, "Iron sword+5")) != null);
			UICamera.Notify(row.gameObject, "OnClick", null);
			link.PollUntil(() => (row = Row(w, "Steel sword")) != null);
			UICamera.Notify(row.gameObject, "OnClick", null);
			Press(w, b => b.name == "inheritBtn");
			Proto11400616 ask = MsgUtil.unSerialize(link.Read(11400616).body, typeof(Proto11400616)) as Proto11400616;
			Assert.Equal((1010101, 3, 1010102, 4, 1), (ask.src_item.item_id, ask.src_item.item_index, ask.des_item.item_id, ask.des_item.item_index, ask.operate));
			// with "don't ask again" stored, a short stone no longer stops the inherit: it goes buying the stone
			NoMoreTipsWindow.tipsDic2["InheritEquip"] = true;
			PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO> { new PackUpdateVO(2, 3, "1010101", 1) { equipData = new PackEquipUpdateVO { intensity_level = 5 } },
				new PackUpdateVO(2, 4, "1010102", 1) { equipData = new PackEquipUpdateVO() } });
			UICamera.Notify(w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "closeBtn_1").gameObject, "OnClick", null);
			link.PollUntil(() => (row = Row(w, "Steel sword")) != null);
			UICamera.Notify(row.gameObject, "OnClick", null);
			MainWinUtil.lastClickTime = -1;
			Press(w, b => b.name == "inheritBtn");
			NoMoreTipsWindow.tipsDic2.Remove("InheritEquip");
			Assert.Equal(1, (MsgUtil.unSerialize(link.Read(11400616).body, typeof(Proto11400616)) as Proto11400616).auto_buy);
			(PackListUtil.getInstance().getData(4) as EquipVO).intensifyLevel = 5; // as the server's bag update leaves it
			link.Write(51400616, 0, new Proto51400616 { item_des_id = 1010102 });
			EquipImage inherited = w.GetComponentsInChildren<EquipImage>(true).First(i => i.name == "baseImage_1");
			link.PollUntil(() => Shows(inherited, "[FFFF00]+5[-]"));
		}
	}

	// The row of an equipment list that names the given piece.
	static EquipListCell Row(Component w, string name)
	{
		Frame();
		return w.GetComponentsInChildren<EquipListCell>(true).FirstOrDefault(c => c.GetComponentsInChildren<UILabel>(true).Any(l => l.text.Contains(name)));
	}


	// A text on any window or popup on screen, after a frame.
	static bool Seen(string text)
	{
		Frame();
		return Object.FindObjectsOfType(typeof(UILabel)).Any(l => ((UILabel)l).text == text);
	}
}
