using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;
using Xunit;

// World play (J84) and the pay window (J83) in the one world scene of WindowTests: the server's pushes come in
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

	// Picking it up is left out: DropItemThing.onPickup stops at PackListUtil.canPutInto, false with no pack data.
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

	// J83: a price cell asks the server for its flag, and the flag sends the purchase to the native SDK.
	// The SDK never answers, and the server stand-in sends no balance: no ingots arrive.
	[Fact]
	public void APayClickGoesToTheSdkAndBringsNoGoldByItself()
	{
		LanUtil.setData("102514=ingots {0}");
		// The world scene gives the role player the SDK call reads, and its server stand-in answers the flag request.
		worldScene();
		SDKPlatformType platform = SDKPlatform.CUR_PLATFORM;
		try
		{
			PlayerData.getInstance().data.moneyData.gold = 100;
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
			Assert.True(Jobs.Shows(w, "ingots 100"));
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
			Assert.Equal(100, PlayerData.getInstance().data.moneyData.gold);
			Assert.True(Jobs.Shows(w, "ingots 100"));
			menuOpen("PayWindow");
		}
		finally
		{
			SDKPlatform.CUR_PLATFORM = platform;
		}
	}

	static bool Paid(string call)
	{
		lock (AndroidJavaObject.calls)
			return AndroidJavaObject.calls.Contains(call);
	}
}
