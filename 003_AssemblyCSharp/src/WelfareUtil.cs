using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

/// <summary>
/// The welfare window's shared state, its configs and its highlights.
/// </summary>
public class WelfareUtil
{
	/// <summary>Depth of the welfare window; its lists and panels go above it.</summary>
	public static int depth;
	/// <summary>Ids of the window's entries (welfareConfig keys), filled from the server's list.</summary>
	public static List<object> contentItems = new List<object>();
	/// <summary>The entry to open first; cleared once the player picks one.</summary>
	public static string defaultPanel;
	/// <summary>Unread notices, shown as a tip on the welfare buttons.</summary>
	public static int notice_num;

	// daily sign-in: today's cell, whether its award is taken (0 not yet), the award cycle and the check-point link flag (1 shows it)
	public static int currentIndex;
	public static int award;
	public static int currentCycle;
	public static int showCheckPointLink;

	// liveness: points now and the award points already taken
	public static int currentLiveness;
	public static List<int> received_award_list = new List<int>();

	public static List<ProtoExpRestore> expRestoreList = new List<ProtoExpRestore>();
	/// <summary>Items of each gift pack, by pack id.</summary>
	public static Dictionary<int, List<ProtoItem>> giftDetailList = new Dictionary<int, List<ProtoItem>>();

	/// <summary>Set once a gift cell took the default highlight.</summary>
	public static bool initShowGiftBg = false;
	public static UIAtlasSimpleBg giftLightBg;
	private static UIAtlasSimpleBg lightBg;

	private static Dictionary<string, object> _config;
	private static Dictionary<string, object> _livenessConfig;
	private static Dictionary<string, object> _expRestoreConfig;
	private static Dictionary<string, object> _welfareConfig;

	/// <summary>The sign-in config ("checkin"): "cycles" -> cycle -> awards.</summary>
	public static Dictionary<string, object> config
	{
		get { return _config ?? (_config = ConfigManager.getInstance().getMiniJson("checkin") as Dictionary<string, object>); }
	}

	/// <summary>The liveness config: "award_point" and "awards".</summary>
	public static Dictionary<string, object> livenessConfig
	{
		get { return _livenessConfig ?? (_livenessConfig = ConfigManager.getInstance().getMiniJson("liveness") as Dictionary<string, object>); }
	}

	/// <summary>Missed-experience activities by activity id: "icon", "name".</summary>
	public static Dictionary<string, object> expRestoreConfig
	{
		get { return _expRestoreConfig ?? (_expRestoreConfig = ConfigManager.getInstance().getMiniJson("expRestore") as Dictionary<string, object>); }
	}

	/// <summary>The window's entries by id: "name".</summary>
	public static IDictionary welfareConfig
	{
		get
		{
			if (_welfareConfig == null)
				_welfareConfig = ConfigManager.getInstance().getMiniJson("welfare") as Dictionary<string, object>;
			return _welfareConfig ?? new Dictionary<string, object>();
		}
	}

	/// <summary>Id of the entry to open: the default one, else the first.</summary>
	public static string showDefaultPanel()
	{
		if (defaultPanel == null && contentItems.Count > 0)
			defaultPanel = contentItems[0].ToString();
		return defaultPanel;
	}

	/// <summary>Moves the highlight of the chosen entry onto the given cell. The type is the callers' and draws alike.</summary>
	public static void showLightBg(GameObject go, bool show, int type = 0)
	{
		lightBg = moveBg(lightBg, go, UrlManager.ModuleAtlasPath("BossSystem", "btn_yellow", "uiatlas"), 70, -32, 129, 64);
		lightBg.gameObject.SetActive(show);
	}

	/// <summary>Moves the highlight of the chosen gift pack onto the given cell. The type is the callers' and draws alike.</summary>
	public static void showGiftBg(GameObject go, bool show, int type = 0)
	{
		giftLightBg = moveBg(giftLightBg, go, UrlManager.ModuleAtlasPath("checkin", "itemSelect", "uiatlas"), 100, 0, 255, 213);
		giftLightBg.gameObject.SetActive(show);
	}

	private static UIAtlasSimpleBg moveBg(UIAtlasSimpleBg bg, GameObject go, string url, int x, int y, int w, int h)
	{
		if (bg == null)
		{
			bg = UICreate.createUIAtlasSimpleBg(go, url, x, y, w, h);
		}
		else
		{
			bg.transform.parent = go.transform;
		}
		bg.setLocation(x, y, 0);
		return bg;
	}

	/// <summary>Called when the window closes: drops the highlights and the default entry.</summary>
	public static void Dispose()
	{
		if (lightBg != null)
			lightBg.Clean();
		lightBg = null;
		if (giftLightBg != null)
			giftLightBg.Clean();
		giftLightBg = null;
		initShowGiftBg = false;
		defaultPanel = null;
	}
}
