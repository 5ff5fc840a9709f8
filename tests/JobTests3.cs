using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;
using static Jobs;

// Player jobs driven as the player does, against a loopback socket of the test standing for the game server.
public class JobTests3
{
	// The skill window asks for the skill list, shows the learned level and asks to upgrade the skill.
	[Fact]
	public void TheSkillWindowShowsTheLearnedLevelAndAsksToUpgrade()
	{
		LanUtil.setData("101703=Lv.{0}");
		Config("player_skill", "skillList", new Dictionary<string, object> { { "0", new Dictionary<string, object> { { "skill", new List<object> { 1001L } } } } });
		Config("player_skill", "1001", new Dictionary<string, object> { { "name", "Fireball" }, { "magic", new List<object> { 10L, 12L, 14L } }, { "useLvl", new List<object> { 1L, 1L, 1L } }, { "reMark", "{0} {1}" } });
		using (ConnectionTests.Link link = Start())
		{
			Open("skill");
			link.Read(10400701);
			Proto50400701 r = new Proto50400701();
			r.scheme_skill_list = new List<int> { 0, 1001, 0, 0, 0 };
			r.skill_list = new List<ProtoSkill> { new ProtoSkill { skill_id = 1001, skill_level = 2 } };
			link.Write(50400701, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("skill", false);
			link.PollUntil(() => Shows(w, "Lv.2"));
			Press(w, b => b.name == "skillUpgrade");
			Assert.Equal(1001, (MsgUtil.unSerialize(link.Read(10400711).body, typeof(Proto10400711)) as Proto10400711).skill_id);
		}
	}

	// The VIP window asks for the VIP state and shows how much gold the next level still needs.
	[Fact]
	public void TheVipWindowShowsTheGoldLeftToTheNextLevel()
	{
		LanUtil.setData("110362=Top up {0} for VIP{1}");
		Config("vip", "vipList", new List<object> { 100L });
		Config("vip", "100", new Dictionary<string, object> { { "id", 1L }, { "name", "VIP1" }, { "reMark", "Free revives" } });
		using (ConnectionTests.Link link = Start())
		{
			GlobalVar.mapClickCollider = new GameObject("map").AddComponent<BoxCollider>(); // the world's map collider, which the window turns off
			Open("vip");
			link.Read(11400804);
			Proto51400804 r = new Proto51400804();
			r.gold = 40;
			r.need_gold = 100;
			r.vip_gift = new List<ProtoVipGift>();
			link.Write(51400804, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("vip", false);
			link.PollUntil(() => Shows(w, "Top up 60 for VIP1") && Shows(w, "Free revives"));
			// The outfits the server gives: the VIP1 card's activate button uses that type.
			link.Write(51400805, 0, new Proto51400805 { vip_fashion_set = new List<ProtoPairObj> { new ProtoPairObj { obj_id = 3, obj_value = 100 } } });
			VipItem card = w.GetComponentsInChildren<VipItem>(true).Single();
			link.PollUntil(() => { Frame(); return card.activateBtn.gameObject.activeSelf; });
			Frame();
			UICamera.Notify(card.activateBtn.gameObject, "OnClick", null);
			Assert.Equal(100, (MsgUtil.unSerialize(link.Read(11400806).body, typeof(Proto11400806)) as Proto11400806).fashion_item_id[0]);
		}
	}

	// The pet window asks for the player's pets and lists them by name; a mix, skill copy or fuse buy the server refuses changes nothing.
	[Fact]
	public void ThePetWindowListsThePlayersPets()
	{
		Config("pet", "petNumberLimit", new Dictionary<string, object> { { "lvlArr", new List<object> { 1L } }, { "numberArr", new List<object> { 3L } }, { "maxNumber", 6L } });
		Config("item", "2010008", new Dictionary<string, object> { { "name", "Fuse pill" }, { "color", 1L } });
		Dictionary<string, object> pill = new Dictionary<string, object> { { "id", 2010008L }, { "exp", 10L }, { "count", 1L }, { "price", 5L } };
		Config("pet", "fuseTool", new List<object> { pill, pill, pill });
		using (ConnectionTests.Link link = Start())
		{
			Open("cutePet");
			link.Read(11400502);
			Proto51400502 r = new Proto51400502();
			r.beast_set = new List<ProtoBaseBeastInfo> { new ProtoBaseBeastInfo { beast_id = 5, beast_name = "Fluffy", beast_sort = 1001, beast_force = 300 } };
			link.Write(51400502, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("cutePet", false);
			link.PollUntil(() => ShowsPart(w, "Fluffy")); // in the colour of its aptitude

			// A mix the server refuses opens no success window, and the mix window may send again.
			Open("MixSkillWindow");
			MixSkillWindow.instance.canSend = false; // as a press of mix leaves it
			link.Write(51400512, 5, null);
			link.PollUntil(() => { Frame(); return MixSkillWindow.instance.canSend; });
			Assert.Null(GameObject.Find("MixSuccess"));
			// A skill copy the server refuses after the copy window was closed changes nothing.
			MountAndPetDataCenter.currentVO = null; // no pet's details asked for here (another test's may linger)
			Click(w.GetComponentsInChildren<TabButton>(true).First(b => b.name == "5_tab").gameObject);
			Frame(); // the skill tab's buttons
			Click(w.GetComponentsInChildren<Button>(true).First(b => b.label != null && b.label.text == "获得技能").gameObject);
			PlayerLoop.RunFrames(3);
			ModuleConfig.getInstance().getModule("GetSkillWindow", false).destroy();
			bool refused = false;
			MsgUtil.addEventListener("51400510", delegate (object bc) { refused = true; });
			link.Write(51400510, 5, null);
			link.PollUntil(() => refused);
			// A fuse buy the server refuses leaves the bar as the last reply set it.
			PetFuseAddWindow.petId = 5;
			Open("UpdateFuse");
			Popup fuse = ModuleConfig.getInstance().getModule("UpdateFuse", false);
			link.Write(51400522, 0, new Proto51400522 { beast_id = 5, conbine_value = 30, total_value = 100 });
			link.PollUntil(() => Shows(fuse, "30/100"));
			int heard = 0;
			MsgUtil.addEventListener("51400522", delegate (object bc) { heard++; });
			link.Write(51400522, 5, null);
			link.PollUntil(() => heard == 1);
			Assert.True(Shows(fuse, "30/100"));
		}
	}

	// Once the last pet is gone, the details and the guard tab are reset, and the next pet of the same kind
	// shows its model and its name again.
	[Fact]
	public void TheNextPetShowsAgainAfterTheLastWasGone()
	{
		Config("petGrowUp", "aptitude", new List<object> { 0L, 20L, 40L, 60L, 80L, 100L }); // the six name colours the guard tab reads
		Config("pet", "petNumberLimit", new Dictionary<string, object> { { "lvlArr", new List<object> { 1L } }, { "numberArr", new List<object> { 3L } }, { "maxNumber", 6L } });
		Config("pet", "1001", new Dictionary<string, object> { { "modelID", "70000001" } });
		using (ConnectionTests.Link link = Start())
		{
			Open("cutePet");
			link.Read(11400502);
			GiveFluffy(link);
			Popup w = ModuleConfig.getInstance().getModule("cutePet", false);
			PetInfomations info = null;
			link.PollUntil(() => { Frame(); info = w.GetComponentsInChildren<PetInfomations>(true).FirstOrDefault(); return info != null && info.transform.Find("70000001(Clone)") != null; });
			link.Write(51400502, 0, new Proto51400502 { beast_set = new List<ProtoBaseBeastInfo>() }); // the last pet let go: the details are reset
			link.PollUntil(() => { Frame(); return info.transform.Find("70000001(Clone)") == null; });
			GiveFluffy(link); // a pet of the same kind comes in, and is asked for
			link.PollUntil(() => { Frame(); return info.transform.Find("70000001(Clone)") != null; });

			link.PollUntil(() => { Frame(); return w.GetComponentsInChildren<TabButton>(true).Any(b => b.name == "4_tab"); });
			Click(w.GetComponentsInChildren<TabButton>(true).First(b => b.name == "4_tab").gameObject);
			PetProtect guard = null;
			System.Func<bool> named = () => { Frame(); guard = w.GetComponentsInChildren<PetProtect>(true).FirstOrDefault(); return guard != null && guard.GetComponentsInChildren<UILabel>(true).Any(l => l.gameObject.activeInHierarchy && l.text.Contains("Fluffy")); };
			link.PollUntil(named);
			link.Write(51400502, 0, new Proto51400502 { beast_set = new List<ProtoBaseBeastInfo>() }); // the last pet let go
			link.PollUntil(() => !named());
			GiveFluffy(link);
			link.PollUntil(named);
		}
	}

	// The server lists one pet, Fluffy, and answers the window's ask for its details.
	static void GiveFluffy(ConnectionTests.Link link)
	{
		Proto51400502 r = new Proto51400502();
		r.beast_set = new List<ProtoBaseBeastInfo> { new ProtoBaseBeastInfo { beast_id = 5, beast_name = "Fluffy", beast_sort = 1001, beast_force = 300 } };
		link.Write(51400502, 0, r);
		Sent(link, 11400501);
		link.Write(51400501, 0, new Proto51400501 { beast_id = 5, beast_sort = 1001, beast_name = "Fluffy" });
	}

	// The mount window asks for the mount and shows its grade's name; browsing to a shape above the reached one
	// names the grade that unlocks it.
	[Fact]
	public void TheMountWindowShowsTheMountsGrade()
	{
		LanUtil.setData("104928=Unlocks at {0}");
		List<object> eight = new List<object> { 1L, 2L, 3L, 4L, 5L, 6L, 7L, 8L };
		// Two steps, unlocked at grades 1 and 5, each with its shapes under its start shape.
		Dictionary<string, object> shapes = new Dictionary<string, object> { { "600000101", new List<object> { 600000101L, 600000102L, 600000103L } }, { "600000201", new List<object> { 600000201L, 600000202L, 600000203L } } };
		Config("mountEvolution", "mount", new Dictionary<string, object> { { "mountShapeLvl", new List<object> { 1L, 5L } }, { "mountStartShape", new List<object> { 600000101L, 600000201L } }, { "mountShapeID", shapes } });
		Config("mountEvolution", "3", new Dictionary<string, object> { { "name", "Swift Horse" }, { "needDanMedicineID", 2010003L }, { "needDanMedicine", 2L }, { "currentProperty", eight }, { "addProperty", eight }, { "dummy", 600000103L } });
		Config("mountEvolution", "5", new Dictionary<string, object> { { "name", "Flying Horse" } });
		Config("item", "2010003", new Dictionary<string, object> { { "name", "Mount pill" }, { "color", 1L } });
		Cdn(); // the browse arrows answer once their atlas is in
		using (ConnectionTests.Link link = Start())
		{
			Open("mount");
			link.Read(11400401);
			Proto51400401 r = new Proto51400401();
			r.mount_grade = 3;
			r.mount_shape = 600000101;
			link.Write(51400401, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("mount", false);
			link.PollUntil(() => Shows(w, "Swift Horse"));
			CustomInlayButton right = w.GetComponentsInChildren<CustomInlayButton>(true).First(b => b.name == "rightBtn");
			link.PollUntil(() => { Frame(); return right.GetComponent<UIEventListener>() != null; });
			UICamera.Notify(right.gameObject, "OnClick", null);
			link.PollUntil(() => Shows(w, "Unlocks at Flying Horse[-]"));
		}
	}

	// The mount equipment window asks for the panel and shows the mount's totals.
	[Fact]
	public void TheMountEquipmentWindowShowsTheMountsTotals()
	{
		LanUtil.setData("104902=Attack:");
		using (ConnectionTests.Link link = Start())
		{
			Open("MountEquip");
			link.Read(11400414);
			Proto51400414 r = new Proto51400414();
			r.attr = new List<int> { 120, 2, 3, 4, 5, 6, 7 };
			r.mount_id = 600001001;
			link.Write(51400414, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("MountEquip", false);
			link.PollUntil(() => ShowsPart(w, "Attack:120\n"));
		}
	}

	// Talking to an NPC asks for its tasks, the NPC speaks the task's words and clicking on accepts it; as the talk turns
	// from the player's line to the NPC's, the player's model dims.
	[Fact]
	public void TheNpcSpeaksItsTaskAndAClickAcceptsIt()
	{
		Config("truck", "30001", new Dictionary<string, object> { { "task_name", "Wolves" }, { "words", new Dictionary<string, object> { { "accept", "Bring me ten pelts" } } } });
		Config("robot", "1001", new Dictionary<string, object> { { "name", "Elder" } });
		// The talk of accepting it: the player's line, then the NPC's.
		Config("taskTalk", "30001", new Dictionary<string, object> { { "1", new List<object> {
			new Dictionary<string, object> { { "npcId", "u" }, { "speak", new List<object> { "What troubles you?" } } },
			new Dictionary<string, object> { { "npcId", "1001" }, { "speak", new List<object> { "Bring me ten pelts" } } } } } });
		Config("player_skill", SkillConst.BASIC_SKILL[1].ToString(), new Dictionary<string, object>()); // the base skill of the role player
		using (ConnectionTests.Link link = Start())
		{
			PlayerData.getInstance().data.career = 1; // a role has a career, whose hand the talk's dimming looks in first
			RolePlayer.getInstance(); // the world's role, whose hand paths the dimming reads
			// The role's model, loaded as the world's role has it: the talk makes its model of the player at once.
			bool loaded = false;
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(AnUtil.getUserCId(1, 1), PlayerData.getInstance().data.category), p => loaded = true);
			link.PollUntil(() => { Frame(); return loaded; });
			NpcTalkConfig.selectNpcId = 1001;
			Open("npcTalk");
			Assert.Equal(1001, (MsgUtil.unSerialize(link.Read(11400329).body, typeof(Proto11400329)) as Proto11400329).npc_id);
			Popup w = ModuleConfig.getInstance().getModule("npcTalk", false);
			Transform pointer = null;
			link.PollUntil(() => { Frame(); return (pointer = w.transform.Find("direction")) != null; }); // the pointer, loaded before the task list comes
			Proto51400329 r = new Proto51400329();
			r.task_list = new List<ProtoTaskInfo> { new ProtoTaskInfo { task_id = 30001, status = TaskState.COMPLETE } };
			link.Write(51400329, 0, r);
			link.PollUntil(() => Shows(w, "hero") && Shows(w, "What troubles you?") && pointer.gameObject.activeSelf); // said: the pointer shows
			UICamera.Notify(w.getParent().gameObject, "OnClick", null); // on to the NPC's line: the player's model dims, the pointer hides
			Assert.Contains(w.transform.Find("0/avatar").GetComponentsInChildren<Renderer>(), p => p.material.color == new Color(0.5f, 0.5f, 0.5f, 1));
			Assert.False(pointer.gameObject.activeSelf);
			link.PollUntil(() => Shows(w, "Elder") && Shows(w, "Bring me ten pelts")); // typed out in full
			UICamera.Notify(w.getParent().gameObject, "OnClick", null); // past the last line: the task is accepted
			Assert.Equal(30001, (MsgUtil.unSerialize(link.Read(11400326).body, typeof(Proto11400326)) as Proto11400326).task_id);

			// A drama whose speaker is an effect named without a category speaks its line, and a click past it closes the talk.
			Config("newbie", "9001", new List<object> { new Dictionary<string, object> { { "npcId", "9" }, { "effectSrc", "GUI_xianzhe" }, { "npcName", "Sage" }, { "speak", new List<object> { "Follow me" } } } });
			Config("taskModel", "GUI_xianzhe", new Dictionary<string, object> { { "x", -388 }, { "y", -200 } }); // where the talk puts the effect
			DramaPopup.play("9001");
			PlayerLoop.RunFrames(3);
			w = ModuleConfig.getInstance().getModule("npcTalk", false);
			link.PollUntil(() => Shows(w, "Sage") && Shows(w, "Follow me")); // typed out in full
			UICamera.Notify(w.getParent().gameObject, "OnClick", null); // past the last line: the talk closes
			Assert.Null(NpcTalkPopup.instance);
			DramaPopup.Destory(); // as the drama's own end does
			DramaControl.getInstance().canMove = true;
		}
	}

	// The enhancement window asks for the worn weapon's enhancement and shows the stones it costs.
	[Fact]
	public void TheEnhancementWindowShowsTheStonesTheWornWeaponCosts()
	{
		LanUtil.setData("100222=[{0}]{1}[-]");
		Config("equipProperty", "1", new Dictionary<string, object> { { "refine_process", new List<object> { 10L, 20L } }, { "refine_result", new List<object>() },
			{ "refine_attr_type", 1L }, { "cost_perfect_item", new List<object> { new List<object>(), new List<object>() } } });
		Config("item", "1040001", new Dictionary<string, object> { { "name", "Iron sword" }, { "part", 4L }, { "color", 1L } });
		Config("item", "2010009", new Dictionary<string, object> { { "name", "Forge stone" }, { "color", 1L } });
		using (ConnectionTests.Link link = Start())
		{
			EquipVO sword = new EquipVO();
			sword.getInstanceEquipVo(sword, "1040001");
			sword.index = 4;
			PlayerInfoUtil.equipList[4] = sword; // worn, as the body list puts it
			PlayerEquipBase.selectIndex = -1;
			Open("equipintensify");
			Assert.Equal(1040001, (MsgUtil.unSerialize(link.Read(11400600).body, typeof(Proto11400600)) as Proto11400600).item_id);
			Proto51400600 r = new Proto51400600();
			r.refine_value = 40;
			r.cost_item = new List<ProtoPairObj> { new ProtoPairObj { obj_id = 2010009, obj_value = 3 } };
			link.Write(51400600, 0, r);
			Popup w = ModuleConfig.getInstance().getModule("equipintensify", false);
			link.PollUntil(() => ShowsPart(w, "Forge stone"));
			PlayerInfoUtil.equipList.Clear();
		}
	}

	// The character window asks for the kill value and shows it with the role's level.
	[Fact]
	public void TheCharacterWindowShowsTheKillValue()
	{
		LanUtil.setData("110327=Kills: {0}\n110325=Level {0}");
		Config("player_skill", SkillConst.BASIC_SKILL[0].ToString(), new Dictionary<string, object>()); // the base skill the role player is made with
		using (ConnectionTests.Link link = Start())
		{
			RolePlayer.getInstance().initThingData(PlayerData.getInstance().data); // the world's role, as GameWorld makes it
			Open("playerInfo");
			link.Read(10400801);
			link.Write(50400801, 0, new Proto50400801 { killing_value = 12 });
			Popup w = ModuleConfig.getInstance().getModule("playerInfo", false);
			link.PollUntil(() => Shows(w, "Kills: 12") && Shows(w, "Level 30"));
		}
	}

	// Using a horn opens the horn window, and the shout typed there is sent on pressing send.
	[Fact]
	public void TheShoutTypedInTheHornWindowIsSent()
	{
		LanUtil.setData("110243=Send\n110246=Horns: {0}");
		using (ConnectionTests.Link link = Start())
		{
			ToolVO horn = new ToolVO();
			horn.id = "2010100";
			horn.counts = 2;
			SendHornWindow w = SendHornWindow.getInstance();
			w.showWindow(horn); // as the bag does on using a horn
			PlayerLoop.RunFrames(3);
			Assert.True(Shows(w, "Horns: 2"));
			UIInput input = w.GetComponentsInChildren<UIInput>(true)[0];
			input.value = "";
			input.Type("Selling swords");
			Press(w, b => b.label != null && b.label.text == "Send");
			Assert.Equal("Selling swords", (MsgUtil.unSerialize(link.Read(11400001).body, typeof(Proto11400001)) as Proto11400001).content);
		}
	}

	// A label holding the text within its colour codes.
	static bool ShowsPart(Component w, string text)
	{
		Frame();
		return w.GetComponentsInChildren<UILabel>(true).Any(l => l.text != null && l.text.Contains(text));
	}
}
