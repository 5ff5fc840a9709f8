using System;
using System.IO;
using System.Text.Json;
using System.Threading;
using AssemblyCSharp;
using GameServer;
using UnityEngine;
using Xunit;

// Windows opened from the world scene through "menuOpen", the way the main window opens every job.
public partial class WindowTests
{
	const string MODULE = "SettingWindow";

	static StandInServer server;

	/// <summary>
	/// The world scene as the program reaches it: the main connection logged in to the server stand-in and the role
	/// pushed (80400101), the login scene's atlases loaded, then the "test" scene's GameLoader loading the configs,
	/// starting the facade and the world. Built again only when another test's link took it down; the world's tests
	/// are this one class, run first (Order), so that they share the first world (RolePlayer, a singleton, keeps its
	/// state, and a second world does not draw the role again).
	/// </summary>
	public static void worldScene()
	{
		if (GameLoader.Instance != null && GlobalVar.gameWorld != null && GlobalVar.gameWorld.isInitialize)
			return;
		PlayerLoop.Reset();
		ModuleConfig.getInstance().reset(); // windows another test built, open or not
		PopupUtil.openWinNameList.Clear();
		if (server == null)
		{
			server = new StandInServer(StandInServer.DefaultDataDir);
			server.Start();
		}
		ServerConfig.cdn_server = "127.0.0.1:" + server.WebPort;
		UrlManager.serverRes = true;

		Net net = new Net();
		ConnectionManager.setManager(net);
		net.connect("127.0.0.1", server.GatePort);
		ConnectionManager.getConnection().sendMsg(new BaseCmd(10600103));
		until(delegate { ConnectionManager.getConnection().onBagTimer(); return net.getSelectedRole() != null; });
		// StartPanel adds LoadResource in the login scene.
		new GameObject("loadResource").AddComponent<LoadResource>();
		until(delegate { return MyUISettings.atlas3 != null; });
		PlayerLoop.scenes["test"] = delegate { new GameObject("GameLoader").AddComponent<GameLoader>(); };
		Application.LoadLevel("test");
		until(delegate { return GlobalVar.gameWorld != null && GlobalVar.gameWorld.isInitialize; });
	}

	static void until(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(20);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "the world scene was not reached");
			PlayerLoop.RunFrame();
			Thread.Sleep(5);
		}
	}

	static void menuOpen(string name, int action = ModuleParam.ACTION_AUTO)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(name, 0, action));
		PlayerLoop.RunFrames(3);
	}

	// The main window's head shows the level and name of the role the server pushed at login.
	[Fact]
	public void TheMainWindowShowsTheRolesLevelAndName()
	{
		worldScene();
		JsonElement file = JsonDocument.Parse(File.ReadAllText(Path.Combine(StandInServer.DefaultDataDir, "msg", "80400101.json"))).RootElement;
		UILabel[] head = GameObject.Find("playerPanel").GetComponentsInChildren<UILabel>();
		Assert.Contains(head, l => l.text == "[" + file.GetProperty("name").GetString() + "]");
		Assert.Contains(head, l => l.text == file.GetProperty("level").GetInt32() + LanUtil.getValue("100363"));
	}

	// The main window's menu opens a registered window, and a second open closes it.
	[Fact]
	public void ASecondMenuOpenClosesTheWindowTheFirstOpened()
	{
		worldScene();
		int depth = PopupUtil.z;
		menuOpen(MODULE);
		Popup win = ModuleConfig.getInstance().getModule(MODULE, false);
		Assert.True(win.isShow);
		Assert.True(win.gameObject.activeInHierarchy);
		// Its own panel under the window layer, drawn above what was open before, on top of the stack.
		Assert.Same(DataUtils.getWindowUIGo.transform, win.transform.parent.parent);
		Assert.True(win.getParentDepth() > depth);
		Assert.Same(win.gameObject, PopupUtil.openWinNameList[PopupUtil.openWinNameList.Count - 1]);

		menuOpen(MODULE);
		Assert.Null(ModuleConfig.getInstance().getModule(MODULE, false));
		Assert.DoesNotContain(win.gameObject, PopupUtil.openWinNameList);
		Assert.True(win == null); // destroyed with its panel
	}

	[Fact]
	public void OpenAndCloseActionsDoNotToggle()
	{
		worldScene();
		menuOpen(MODULE, ModuleParam.ACTION_CLOSE);
		Assert.Null(ModuleConfig.getInstance().getModule(MODULE, false)); // a close builds no window

		menuOpen(MODULE, ModuleParam.ACTION_OPEN);
		menuOpen(MODULE, ModuleParam.ACTION_OPEN);
		Popup win = ModuleConfig.getInstance().getModule(MODULE, false);
		Assert.True(win.isShow);
		Assert.Equal(1, PopupUtil.openWinNameList.FindAll(delegate (object o) { return o == (object)win.gameObject; }).Count);

		menuOpen(MODULE, ModuleParam.ACTION_CLOSE);
		Assert.Null(ModuleConfig.getInstance().getModule(MODULE, false));
	}
}
