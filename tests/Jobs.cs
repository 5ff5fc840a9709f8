using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using Proto;
using UnityEngine;

// What the job tests share: the game linked to a test socket standing for the server, and the player's
// ways of opening windows and reading them.
public static class Jobs
{
	// A Button acts on the press.
	public static void Press(Component root, System.Func<Button, bool> which)
	{
		Button b = root.GetComponentsInChildren<Button>(true).First(which);
		UICamera.Notify(b.gameObject, "OnPress", true);
		UICamera.Notify(b.gameObject, "OnPress", false);
	}

	// As AppFacadeTests.Start: the game's link to the test socket, the proxies and the icon atlases.
	internal static ConnectionTests.Link Start()
	{
		AppFacade.reset();
		ModuleConfig.getInstance().reset(); // windows another test built, open or not
		PopupUtil.openWinNameList.Clear();
		ConnectionTests.Link link = new ConnectionTests.Link();
		link.Read(); // the login request
		PlayerData.getInstance().data = null;
		AppFacade.getInstance().startUp();
		// The window layer of the scene, which the windows and their item pools hang under.
		if (GameObject.Find("window") == null)
			new GameObject("window").AddComponent<UIPanel>();
		Proto80400101 role = new Proto80400101();
		role.role_id = 7;
		role.name = "hero";
		role.level = 30;
		PlayerData.getInstance().parsePlayerData(ProtobufNet.Serialize(role));
		MyUISettings.atlas = new GameObject("iconantlas1").AddComponent<UIAtlas>();
		MyUISettings.atlas2 = new GameObject("iconantlas2").AddComponent<UIAtlas>();
		MyUISettings.atlas3 = new GameObject("iconantlas3").AddComponent<UIAtlas>();
		MyUISettings.HeitiFont = new GameObject("heiti_font").AddComponent<UIFont>(); // the font LoadResource loads
		// The tip table as MainWinProxy reads it on entering the world, with no tip configured.
		if (TipsConfig.getConfig() == null)
			Config("sysTips", "singleTip", new Dictionary<string, object>());
		TipsIconVo.InitStatues();
		ToolIconUtil.setData(""); // the icon table as loaded, every item on the default icon
		PackListUtil.getInstance().setDataProvides(20, new List<PackUpdateVO>()); // an empty bag, as PackCommand stores it
		FrameTimerManager.clear(); // timers another test's windows left
		// A fresh alert stack: another test's messages would wait for ever on the timers just cleared.
		typeof(OperateAlert).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return link;
	}

	public static void Open(string module)
	{
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(module));
		PlayerLoop.RunFrames(3);
	}

	// A frame with the rest of GameLoader.Update: its frame timers (the lists build their cells on
	// them) and the loads of LoadManager.
	public static void Frame()
	{
		PlayerLoop.RunFrame();
		FrameTimerManager.frameHandle();
		LoadManager.getInstance().OnFrame();
	}

	// Also runs a frame, as the game does between polls of the link.
	public static bool Shows(Component w, string text)
	{
		Frame();
		return w.GetComponentsInChildren<UILabel>(true).Any(l => l.text == text);
	}

	// A config table as ConfigManager holds it once loaded (name -> parsed JSON); an entry is added
	// to the table already there, which the configs' static caches may hold.
	public static void Config(string name, string key, object value)
	{
		Dictionary<string, object> all = typeof(ConfigManager).GetField("objDic", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(ConfigManager.getInstance()) as Dictionary<string, object>;
		Dictionary<string, object> table = ConfigManager.getInstance().getMiniJson(name) as Dictionary<string, object>;
		if (table == null)
			all[name] = table = new Dictionary<string, object>();
		table[key] = value;
	}

	// The body of the next request of that type, running frames until the game sends it (from a timer or a load).
	internal static byte[] Sent(ConnectionTests.Link link, int type)
	{
		byte[] body = null;
		link.PollUntil(() =>
		{
			Frame();
			while (body == null && link.server.Available > 0)
			{
				var (_, t, b) = link.Read();
				if (t == type)
					body = b;
			}
			return body != null;
		});
		return body;
	}

	// The windows' own art (atlases, images) from the CDN of the server stand-in's web part; a button drawn from an
	// atlas takes clicks once it has come in.
	public static void Cdn()
	{
		ServerConfig.cdn_server = "127.0.0.1:" + StandInWeb.Server.WebPort;
		UrlManager.serverRes = true;
	}

	// Pressed, released and clicked, as NGUI's camera does.
	public static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(go, "OnClick", null);
	}
}
