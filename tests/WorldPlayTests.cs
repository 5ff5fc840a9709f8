using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using AssemblyCSharp;
using GameServer;
using Proto;
using UnityEngine;
using Xunit;

// World play and the pay window in the one world scene of WindowTests: the server's pushes come in
// on the main connection that GameLoader polls each frame, and the player's requests go out on it.
public partial class WindowTests
{
	// The world's main connection moved to a loopback link of the test; put back to the server stand-in on Dispose.
	class Push : IDisposable
	{
		public ConnectionTests.Link link;
		string host;
		int port;

		public Push()
		{
			worldScene();
			// The role drawn (its model loaded) and free to move before the player can act.
			until(delegate { return RolePlayer.getInstance().self != null && MoveUtil.canMove(); });
			Net net = (Net)ConnectionManager.getManager(); // the proxies keep its main connection
			Connection con = (Connection)net.getMainConnection();
			host = con.server;
			port = con.port;
			con.close();
			link = new ConnectionTests.Link(net);
			link.Read(); // the login request
		}

		public void Dispose()
		{
			link.net.getMainConnection().close();
			link.server.Close();
			link.listener.Stop();
			link.net.connect(host, port); // answers the login as before
		}
	}

	[Fact]
	public void AMonsterEnteringTheViewIsAddedToTheWorld()
	{
		using (Push push = new Push())
		{
			Proto80400111 m = new Proto80400111();
			m.ai_id = 900001;
			m.ai_sort = 101;
			m.pixel_x = 300;
			m.pixel_y = 200;
			m.ai_blood = 50;
			m.max_blood = 100;
			m.speed = 200;
			push.link.Write(80400111, 0, m);
			until(() => ThingUtil.getThingById(900001) != null);
			AnimalPlayer a = ThingUtil.getThingById(900001) as AnimalPlayer;
			Assert.Equal(AnKind.MONSTER, a.data.kind);
			Assert.Equal(50, ((AnData)a.data).hp);
		}
	}

	[Fact]
	public void ClickingAPointOnTheMapSendsTheWalkToTheServer()
	{
		using (Push push = new Push())
		{
			RolePlayer me = RolePlayer.getInstance();
			Vector2 from = me.currentPoint;
			GlobalVar.gameWorld.moveToForMiniMap(new Vector2(from.x + 120, from.y));
			PlayerLoop.RunFrames(3);
			Proto10400109 sent = MsgUtil.unSerialize(push.link.Read(10400109).body, typeof(Proto10400109)) as Proto10400109;
			Assert.NotEmpty(sent.step_list);
			Assert.True(sent.step_list[sent.step_list.Count - 1].pixel_x > from.x);
		}
	}

	[Fact]
	public void ADropPushedAtTheRolesFeetLiesOnTheGround()
	{
		using (Push push = new Push())
		{
			Vector2 at = RolePlayer.getInstance().currentPoint;
			Proto80400112 d = new Proto80400112();
			d.drop_id = 7001;
			d.drop_type = 3;
			d.money_type = 1;
			d.amount = 10;
			d.pixel_x = (int)at.x;
			d.pixel_y = (int)at.y;
			push.link.Write(80400112, 0, d);
			until(() => ThingUtil.getThingById(7001) != null);
			DropItemThing drop = ThingUtil.getThingById(7001) as DropItemThing;
			Assert.Equal(AnKind.DROP_ITEM, drop.itemData.kind);
			Assert.Equal(10, drop.itemData.amount);
		}
	}

	// A price cell asks the server for its flag, and the flag sends the purchase to the native SDK.
	// The SDK never answers, and the server stand-in sends no balance: no ingots arrive.
	[Fact]
	public void APayClickGoesToTheSdkAndBringsNoGoldByItself()
	{
		LanUtil.setData("102514=ingots {0}");
		// The world scene gives the role player the SDK call reads, and its server stand-in answers the flag request.
		worldScene();
		// The gold the stand-in pushes after each bag request of the world's start (81400103), in before the window opens.
		int gold = JsonDocument.Parse(File.ReadAllText(Path.Combine(StandInServer.DefaultDataDir, "msg", "81400103.json"))).RootElement.GetProperty("gold").GetInt32();
		until(() => PlayerData.getInstance().data.moneyData.gold == gold);
		SDKPlatformType platform = SDKPlatform.CUR_PLATFORM;
		string serverName = ServerConfig.serverName;
		try
		{
			SDKInterface.Create();
			SDKPlatform.CUR_PLATFORM = SDKPlatformType.syg; // a channel whose Pay call is made at once
			Dictionary<string, object> price = new Dictionary<string, object>();
			price["ingot"] = "600";
			price["rmb"] = "60";
			price["waresid"] = "3";
			PayWindow.configData = new Dictionary<string, object>();
			PayWindow.configData["1"] = price;

			menuOpen("PayWindow");
			PayWindow w = ModuleConfig.getInstance().getModule("PayWindow", false) as PayWindow;
			Assert.True(Jobs.Shows(w, "ingots " + gold));
			PlayerLoop.RunFrames(3);
			IngotListItem cell = w.GetComponentsInChildren<IngotListItem>(true)[0];
			ServerConfig.sign = "none";
			lock (AndroidJavaObject.calls) AndroidJavaObject.calls.Clear();
			UIEventListener.Get(cell.gameObject).onClick(cell.gameObject);
			string pay = "com.unity3d.player.UnityPlayer.currentActivity.Pay(60 |" + ServerConfig.market + ")";
			for (int i = 0; i < 400 && !Paid(pay); i++)
			{
				PlayerLoop.RunFrame();
				System.Threading.Thread.Sleep(5);
			}
			Assert.True(Paid(pay)); // the stand-in's flag reply carries an empty flag
			PlayerLoop.RunFrames(20);
			Assert.Equal(gold, PlayerData.getInstance().data.moneyData.gold);
			Assert.True(Jobs.Shows(w, "ingots " + gold));

			// A channel whose native side splits the fields at spaces: a server name with a space goes joined.
			SDKPlatform.CUR_PLATFORM = SDKPlatformType.youai;
			ServerConfig.serverName = "Stand-in 1";
			lock (AndroidJavaObject.calls) AndroidJavaObject.calls.Clear();
			UIEventListener.Get(cell.gameObject).onClick(cell.gameObject);
			string fields = "com.unity3d.player.UnityPlayer.currentActivity.Pay(60 " + ServerConfig.serverId + " Stand-in-1 "
				+ RolePlayer.getInstance().roleData.roleId + " ";
			Func<bool> paidFields = () => { lock (AndroidJavaObject.calls) return AndroidJavaObject.calls.Exists(c => c.StartsWith(fields)); };
			for (int i = 0; i < 400 && !paidFields(); i++)
			{
				PlayerLoop.RunFrame();
				System.Threading.Thread.Sleep(5);
			}
			Assert.True(paidFields());

			// The quick channel's last field is the rate, 10 ingots to the unit of money like the other channels' rate.
			SDKPlatform.CUR_PLATFORM = SDKPlatformType.quick;
			lock (AndroidJavaObject.calls) AndroidJavaObject.calls.Clear();
			UIEventListener.Get(cell.gameObject).onClick(cell.gameObject);
			string quick = "com.unity3d.player.UnityPlayer.currentActivity.Pay(600 60 |" + ServerConfig.market + " 10)";
			for (int i = 0; i < 400 && !Paid(quick); i++)
			{
				PlayerLoop.RunFrame();
				System.Threading.Thread.Sleep(5);
			}
			Assert.True(Paid(quick));
			menuOpen("PayWindow");
		}
		finally
		{
			SDKPlatform.CUR_PLATFORM = platform;
			ServerConfig.serverName = serverName;
		}
	}

	// A finger on a monster (on the map's tap layer, where the main camera shows it) walks the role to it and
	// attacks it with the base skill; the server's hit brings its hp to 0 and it dies.
	[Fact]
	public void AMonsterTheRoleAttacksDiesOfTheServersHit()
	{
		using (Push push = new Push())
		{
			RolePlayer me = RolePlayer.getInstance();
			Proto80400111 m = new Proto80400111();
			m.ai_id = 900002;
			m.ai_sort = 101;
			m.scene_id = PlayerData.getInstance().data.sceneId;
			m.space_id = PlayerData.getInstance().data.space_id;
			m.pixel_x = (int)me.currentPoint.x - 200; // clear of the stand-in's monster on the role's right
			m.pixel_y = (int)me.currentPoint.y;
			m.ai_blood = m.max_blood = 100;
			push.link.Write(80400111, 0, m);
			until(() => ThingUtil.getThingById(900002) != null && ThingUtil.getThingById(900002).isInitComplete);
			AnimalPlayer a = ThingUtil.getThingById(900002) as AnimalPlayer;
			Vector3 at = Camera.main.WorldToScreenPoint(GameObject.Find("Thing/900002").collider.bounds.center);
			Input.mousePosition = new Vector3(at.x, at.y, 0);
			Jobs.Click(GameObject.Find("mapClick"));
			Proto10400201 attack = MsgUtil.unSerialize(sent(push.link, 10400201), typeof(Proto10400201)) as Proto10400201;
			Assert.Equal(900002, attack.target_id);
			Assert.Equal(PlayerData.getInstance().baseSkill, attack.skill_id);

			Proto80400202 hit = new Proto80400202();
			hit.fighter_id = 900002;
			hit.fight_info = new ProtoFightInfo { type = 1, tips1 = 0, value = -100, attackor_id = me.data.roleId, skill_id = attack.skill_id, tips2 = 1 };
			push.link.Write(80400202, 0, hit);
			until(() => a.isDead);
			Assert.Equal(0, a.anData.hp);
			Assert.NotEqual(900002, FightConfig.selectedId);
		}
	}

	// The tab order (TabThing) puts the monster attacking the role first, then a player in a fight, then the other
	// monsters.
	[Fact]
	public void TheTabPutsTheRolesAttackerFirstThenAFightingPlayer()
	{
		Jobs.Config("monster_skill", "501000001", new Dictionary<string, object> { { "name", "Bite" } });
		using (Push push = new Push())
		{
			RolePlayer me = RolePlayer.getInstance();
			foreach (int id in new[] { 900003, 900004 })
			{
				Proto80400111 m = new Proto80400111();
				m.ai_id = id;
				m.ai_sort = 101;
				m.scene_id = PlayerData.getInstance().data.sceneId;
				m.space_id = PlayerData.getInstance().data.space_id;
				m.pixel_x = (int)me.currentPoint.x - (id == 900003 ? 60 : 300);
				m.pixel_y = (int)me.currentPoint.y + 100;
				m.ai_blood = m.max_blood = 100;
				push.link.Write(80400111, 0, m);
			}
			EnterPlayer(push, new Proto80400102 { role_id = 800001, name = "Ann", level = 30, career = 1, sex = 1, fight_state = 2, blood = 100, max_blood = 100 }, -200);
			until(() => new long[] { 900003, 900004, 800001 }.All(id => ThingUtil.getThingById(id) != null && ThingUtil.getThingById(id).isInitComplete));
			Proto80400201 bite = new Proto80400201 { fighter_id = 900004, target_id = me.data.roleId, skill_id = 501000001 };
			bite.target_list = new List<ProtoSkillTarget> { new ProtoSkillTarget { target_id = me.data.roleId } };
			push.link.Write(80400201, 0, bite);
			until(() => ((AnData)ThingUtil.getThingById(900004).data).attacking != null);
			TabThing.getInstance().sort();
			List<long> order = TabThing.getInstance().data.Cast<SortVO>().Select(v => v.id).ToList();
			Assert.Equal(new long[] { 900004, 800001 }, order.Take(2)); // the nearer monster 900003 after them
		}
	}

	/// <summary>Another player enters the role's scene, dx pixels to its side and 100 above.</summary>
	static void EnterPlayer(Push push, Proto80400102 u, int dx)
	{
		RolePlayer me = RolePlayer.getInstance();
		u.scene_id = PlayerData.getInstance().data.sceneId;
		u.space_id = PlayerData.getInstance().data.space_id;
		u.pixel_x = (int)me.currentPoint.x + dx;
		u.pixel_y = (int)me.currentPoint.y + 100;
		push.link.Write(80400102, 0, u);
	}

	// Another player hidden by the performance setting (no other player drawn) is drawn whole again when the
	// setting allows it: every part of the model, not only the last.
	[Fact]
	public void AnotherPlayerHiddenByThePerformanceSettingIsDrawnWholeAgain()
	{
		using (Push push = new Push())
		{
			EnterPlayer(push, new Proto80400102 { role_id = 800002, name = "Bob", level = 30, career = 1, sex = 1, blood = 100, max_blood = 100 }, 200);
			until(() => ThingUtil.getThingById(800002) != null && ThingUtil.getThingById(800002).isInitComplete);
			GameObject model = ThingUtil.getThingById(800002).self;
			GameObject[] parts = { new GameObject("body"), new GameObject("head") };
			foreach (GameObject part in parts)
				part.transform.parent = model.transform;
			SettingControl.getInstance().perpormance_level = 1;
			SettingControl.getInstance().setUserVisible();
			Assert.DoesNotContain(parts, p => p.activeSelf);
			SettingControl.getInstance().perpormance_level = 4;
			SettingControl.getInstance().setUserVisible();
			Assert.All(parts, p => Assert.True(p.activeSelf));
		}
	}

	// A money drop at the role's feet is picked up at once (the bag has room); the server's yes flies it to the role.
	[Fact]
	public void ADropAtTheRolesFeetIsPickedUp()
	{
		using (Push push = new Push())
		{
			Proto80400112 d = new Proto80400112();
			d.drop_id = 7002;
			d.drop_type = 3;
			d.money_type = 1;
			d.amount = 20;
			d.pixel_x = (int)RolePlayer.getInstance().currentPoint.x;
			d.pixel_y = (int)RolePlayer.getInstance().currentPoint.y;
			push.link.Write(80400112, 0, d);
			Proto10400002 pick;
			do
				pick = MsgUtil.unSerialize(sent(push.link, 10400002), typeof(Proto10400002)) as Proto10400002;
			while (pick.drop_id != 7002); // past the pick-up of another test's drop
			push.link.Write(50400002, 0, new Proto50400002 { drop_id = 7002 });
			until(() => ThingUtil.getThingById(7002) == null);
		}
	}

	// The server's hit that leaves the role at 0 hp shows the death window and the main window's 0 hp; its button
	// asks to revive at the safe point, and the server's revive brings the role back and closes the window.
	[Fact]
	public void TheDeathWindowsButtonRevivesTheRole()
	{
		using (Push push = new Push())
		{
			RolePlayer me = RolePlayer.getInstance();
			Proto80400202 hit = new Proto80400202();
			hit.fighter_id = me.data.roleId;
			hit.fight_info = new ProtoFightInfo { type = 1, tips1 = 0, value = -1000 };
			push.link.Write(80400202, 0, hit);
			until(() => me.isDead && PlayerDeadWindow3.instance != null && PlayerDeadWindow3.instance.isShow);
			Assert.Contains(GameObject.Find("playerPanel").GetComponentsInChildren<UILabel>(), l => l.text == "0/" + me.anData.maxHp);
			PlayerLoop.RunFrames(2);
			Jobs.Press(PlayerDeadWindow3.instance, b => b.name == "safeBtn" && b.gameObject.activeInHierarchy);
			Proto10400203 revive = MsgUtil.unSerialize(sent(push.link, 10400203), typeof(Proto10400203)) as Proto10400203;
			Assert.Equal(1, revive.relive);

			push.link.Write(50400203, 0, new Proto50400203 { pixel_x = (int)me.currentPoint.x, pixel_y = (int)me.currentPoint.y, space_id = 1 });
			hit.fight_info = new ProtoFightInfo { type = 1, tips1 = 1000, tips2 = 7 };
			push.link.Write(80400202, 0, hit);
			until(() => !me.isDead);
			Assert.Equal(1000, me.anData.hp);
			Assert.Null(PlayerDeadWindow3.instance);
		}
	}

	// A transfer the player asks for goes to the server (10400118), which moves the role with its scene push
	// (80400101): the world loads that map, places the role at the point sent and tells the server it has entered
	// (10400108). A second push brings the role back.
	[Fact]
	public void ATransferMovesTheRoleToTheMapTheServerSends()
	{
		using (Push push = new Push())
		{
			RolePlayer me = RolePlayer.getInstance();
			RoleData role = PlayerData.getInstance().data;
			Proto80400101 back = new Proto80400101 { scene_id = role.sceneId, pixel_x = (int)me.currentPoint.x, pixel_y = (int)me.currentPoint.y, space_id = role.space_id };
			AppFacade.getInstance().SendNotification("sTransferToSpecialPosition", new BaseVo { sceneId = 10200, posX = 300, posY = 400 });
			Proto10400118 ask = MsgUtil.unSerialize(sent(push.link, 10400118), typeof(Proto10400118)) as Proto10400118;
			Assert.Equal(10200, ask.scene_id);

			push.link.Write(80400101, 0, new Proto80400101 { scene_id = 10200, pixel_x = 300, pixel_y = 400, space_id = role.space_id });
			sent(push.link, 10400108);
			Assert.Equal("10200", MapConfig.currSceneId);
			Assert.Equal(10200, role.sceneId);
			Assert.Equal(new Vector2(300, 400), me.currentPoint);

			push.link.Write(80400101, 0, back);
			sent(push.link, 10400108);
			Assert.Equal(back.scene_id.ToString(), MapConfig.currSceneId);
		}
	}

	// The body of the next request of that type, running frames until the game sends it (past the heartbeats,
	// for 20 s at most).
	static byte[] sent(ConnectionTests.Link link, int type)
	{
		DateTime end = DateTime.Now.AddSeconds(20);
		for (;;)
		{
			until(() => link.server.Available > 0);
			var frame = link.Read();
			if (frame.type == type)
				return frame.body;
			Assert.True(DateTime.Now < end, "no request " + type);
		}
	}

	static bool Paid(string call)
	{
		lock (AndroidJavaObject.calls)
			return AndroidJavaObject.calls.Contains(call);
	}
}
