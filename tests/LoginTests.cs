using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using AssemblyCSharp;
using GameServer;
using UnityEngine;
using Xunit;

// The login scene ("GameLogin") as the program builds it (GamePanelDll on "Panel"), played with clicks and typing as
// in start/session.txt against the server stand-in: the server list of check_session.php, then the gateway check,
// the role created on a new account and its login, up to the world scene with the role in PlayerData.
public class LoginTests : IDisposable
{
	List<string> heard = new List<string>();
	string dataPath = PlayerLoop.dataPath;

	static void click(GameObject go)
	{
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(go, "OnClick", null);
	}

	static void type(GameObject go, string text)
	{
		UIInput input = go.GetComponent<UIInput>();
		input.value = "";
		input.Type(text);
	}

	void until(string what, Func<bool> done)
	{
		StandInWeb.until(what, done, heard);
	}

	/// <summary>
	/// A new player (no PlayerPrefs) enters the login scene after the launcher set its hosts: the start panel opens
	/// the plain login panel (no SDK).
	/// </summary>
	void loginPanel()
	{
		StandInServer server = StandInWeb.Server;
		PlayerLoop.Reset();
		MsgUtil.removeAllEventListener();
		AppFacade.reset();
		FrameTimerManager.clear();
		PlayerLoop.dataPath = StandInWeb.NewPlayer();
		SDKPlatform.Init();
		// What CodeUpdateC.Start sets; the resources are read from the CDN (no local copy in this run).
		ServerConfig.center_server = "center.game.example";
		ServerConfig.cdn_server = "cdn.game.example";
		UrlManager.serverRes = true;
		UrlManager.serverRootPath = ""; // the CDN address is built anew from the host above
		server.Log = delegate (string line) { lock (heard) heard.Add(line); };

		PlayerLoop.scenes["GameLogin"] = delegate { new GameObject("Panel").AddComponent<GamePanelDll>(); };
		Application.LoadLevel("GameLogin");
		until("the login panel", delegate { return GameObject.Find("LoginID") != null; });
		PlayerLoop.RunFrames(5); // the login panel's Start sets its click
	}

	/// <summary>
	/// On the login panel, the account is typed and sent, and the server list shows its cells.
	/// </summary>
	GameObject serverList(string account)
	{
		loginPanel();
		type(GameObject.Find("LoginID"), account);
		click(GameObject.Find("LoginBg"));
		GameObject panel = GameObject.Find("serverListpanel2");
		until("the server cells", delegate { return panel.GetComponentsInChildren<ServerLIstCell>(true).Length > 0; });
		PlayerLoop.RunFrames(3); // a cell shows its data on its next FixedUpdate
		return panel;
	}

	// An account typed and cleared again before the login is pressed: the panel asks for one and stays.
	[Fact]
	public void AClearedAccountIsAskedForOnTheLoginPanel()
	{
		loginPanel();
		GameObject id = GameObject.Find("LoginID");
		type(id, "lister");
		id.GetComponent<UIInput>().value = "";
		click(GameObject.Find("LoginBg"));
		Loginregister login = GameObject.Find("LoginPanel").GetComponent<Loginregister>();
		Assert.Equal(Lang.getValue("107484"), login.errorLabel.text);
		Assert.True(login.gameObject.activeSelf);
		Assert.False(login.serverlistPanel.activeSelf);
	}

	[Fact]
	public void TheServerListShowsTheZonesAndServersOfCheckSession()
	{
		GameObject panel = serverList("lister");
		lock (heard) Assert.Contains(heard, l => l.Contains("/hhsy/api/check_session.php?r=blcs&sid=lister&"));
		// One button per zone, "my servers" (0) first, each with its label; one cell per server of the zone shown.
		List<string> zones = new List<string>();
		foreach (UILabel l in panel.GetComponentsInChildren<UILabel>(true))
			if (l.name == "label") zones.Add(l.transform.parent.name + ":" + l.text);
		Assert.Equal(2, zones.Count);
		Assert.StartsWith("0:", zones[0]);
		Assert.Equal("1:Zone 1", zones[1]);
		ServerLIstCell cell = Assert.Single(panel.GetComponentsInChildren<ServerLIstCell>(true));
		Assert.Equal("Stand-in 1", cell.GetComponentInChildren<UILabel>().text);
		// The server chosen for "start" (the newest open one, by default) and the account the center confirmed.
		Assert.Equal("127.0.0.1", JsonUtil.getString(ServerList.selectCell.data, "server_addr"));
		Assert.Equal(StandInWeb.Server.GatewayPort, JsonUtil.getInt(ServerList.selectCell.data, "server_port"));
		Assert.Equal("lister", ServerConfig.userID);

		// In each tip dialog, a button whose callback shows the next tip leaves that tip open; its own button closes it.
		void chain(Action<VoidCallback> show, Func<bool> open)
		{
			show(delegate { show(null); });
			PlayerLoop.RunFrames(3);
			click(GameObject.Find("Button1"));
			PlayerLoop.RunFrames(3);
			Assert.True(open());
			click(GameObject.Find("Button1"));
			PlayerLoop.RunFrames(3);
		}
		chain(c => TipDialog.Show("tip", c), TipDialog.IsOpen);
		chain(c => TipsDialogForAutoUpdate.Show("tip", c), TipsDialogForAutoUpdate.IsOpen);
		chain(c => TipsDialogForUpdateResource.Show("tip", c), TipsDialogForUpdateResource.IsOpen);
		chain(c => TipsDialogForResource.Show("tip", c), TipsDialogForResource.IsOpen);
	}

	[Fact]
	public void ANewAccountCreatesItsRoleLogsInAndEntersTheWorldWithIt()
	{
		GameObject panel = serverList("tester");
		bool world = false;
		PlayerLoop.scenes["test"] = delegate { world = true; new GameObject("GameLoader").AddComponent<GameLoader>(); };
		click(GameObject.Find("Button1")); // the background download prompt (not on Wi-Fi): yes
		PlayerLoop.RunFrames(3);
		click(GameObject.Find("start"));
		GameObject rolePanel = GameObject.Find("Panel").GetComponent<GamePanelDll>().rolePanel;
		until("role creation", delegate { return rolePanel.activeSelf; });
		UIInput name = rolePanel.GetComponent<GameRoleDll>().txtInput;
		until("a random name", delegate { return name.value != ""; });
		// Held at role creation (the server list's panel is gone): the gateway's heartbeat (10999999 every 2 s on
		// the validation connection) still goes out, as its answer 50999999 shows.
		int beats = 0;
		MsgUtil.addEventListener("50999999", delegate { beats++; });
		until("a heartbeat at role creation", delegate { return beats > 0; });
		Assert.True(rolePanel.activeSelf);
		type(name.gameObject, "Hero");
		click(GameObject.Find("UI Root (2D)/Camera/Anchor/Panel/rolePanel/btnStart"));
		until("the world scene", delegate { return Application.loadedLevelName == "test"; });
		Assert.True(world);
		PlayerLoop.RunFrame(); // GameLoader.Start parses the role

		string[] steps = { "gateway <- 10700101", "gateway -> 50700101", "gate <- 10600101", "gate -> 50600101",
			"gate <- 10600105", "gate -> 50600105", "gate <- 10600102", "role created: Hero", "gate <- 10600103",
			"gate -> 50600103", "gate -> 80400101" };
		lock (heard)
		{
			int at = 0;
			foreach (string step in steps)
			{
				at = heard.FindIndex(at, l => l.StartsWith(step));
				Assert.True(at >= 0, step + " missing in\n" + string.Join("\n", heard));
			}
		}
		// The created role's name and career, the rest from the role data file.
		RoleData role = PlayerData.getInstance().data;
		JsonElement file = JsonDocument.Parse(File.ReadAllText(Path.Combine(StandInWeb.Server.DataDir, "msg", "80400101.json"))).RootElement;
		Assert.Equal("Hero", role.nickname);
		Assert.Equal(PlayerPrefs.GetInt("career"), role.career);
		Assert.Equal(file.GetProperty("level").GetInt32(), role.lvl);
		Assert.Equal(file.GetProperty("scene_id").GetInt32(), role.sceneId);
		Assert.Equal(file.GetProperty("max_blood").GetInt32(), role.maxHp);
		Assert.Same(ConnectionManager.getManager().getMainConnection(), ConnectionManager.getConnection(ConnectionManager.DEFAULT));
	}

	public void Dispose()
	{
		StandInWeb.Server.Log = null;
		// What the game does before it leaves the world for the login scene (GameLoader.preDestroy) or leaves
		// the login scene (ServerProxy.OnDestroy, through PlayerLoop.Reset).
		if (GameLoader.Instance != null)
			GameLoader.Instance.preDestroy();
		PlayerLoop.Reset();
		AppFacade.reset();
		MsgUtil.removeAllEventListener();
		PlayerLoop.dataPath = dataPath;
	}
}
