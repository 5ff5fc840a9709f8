using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Main-window rules: which functions the server has opened for the player, which windows hide the
/// main panels or replace each other, feature switches, icon building and shared timings.
/// calWinScale(5 arguments) is in the launcher's part of this class.
/// </summary>
public partial class MainWinUtil
{
	/// <summary>
	/// Feature switches of this server and platform.
	/// </summary>
	public static bool isOpenCharge = true;
	public static bool isOpenFristCharge = true;
	public static bool isOpenFund = true;
	public static bool isOpenLoveGift = true;
	public static bool isOpenMail = true;
	public static bool isOpenMallGift = true;
	public static bool isOpenRank = true;
	public static bool isOpenTrade = true;
	public static bool isOpenTreasure = true;
	public static bool isInServingActivityPeriod = false;

	/// <summary>
	/// Tween times in seconds: main panels sliding in and out, a new icon flying in, a window
	/// scaling toward its icon.
	/// </summary>
	public static float flashShowTime = 0.3f;
	public static float flashHideTime = 0.3f;
	public static float newIconShowTime = 0.5f;
	public static float showWinTime = 0.2f;

	public static float startTime;
	public static float lastClickTime;
	public static bool isFirstInit;
	public static int mainUIDepth;
	public static Vector3 lastScaleTargetPos = Vector3.zero;

	/// <summary>
	/// The open window of the tabbed main windows, the one it replaced, and the one being closed
	/// because it was replaced.
	/// </summary>
	public static string windowName = "";
	public static string preWindowName = "";
	public static string currentCloseingWindowName = "";

	private static HashSet<string> openedFunctions = new HashSet<string>();
	private static List<string> iconPanels = new List<string>();
	private static List<string> expPanels = new List<string>();

	public static float fullScreenWidth
	{
		get { return GlobalVar.fullScreenWidth; }
	}

	public static float fullScreenHeight
	{
		get { return GlobalVar.fullScreenHeight; }
	}

	/// <summary>
	/// Scale of a full-screen window of that design size on this screen.
	/// </summary>
	public static float calWinScale(int winW, int winH)
	{
		return calWinScale(winW, winH, true, Screen.width, Screen.height);
	}

	/// <summary>
	/// The moduleName config: per function [window title, text shown while it is closed, icon].
	/// </summary>
	public static Dictionary<string, object> GetModuleConfig()
	{
		return ConfigManager.getInstance().getMiniJson("moduleName") as Dictionary<string, object>;
	}

	/// <summary>
	/// True when the function is open (the server's opened-module list, then OpenFunction calls).
	/// A closed function shows its closed text when showTip.
	/// </summary>
	public static bool IsOpenedFunction(string name, bool showTip = true)
	{
		if (name != null && openedFunctions.Contains(name))
			return true;
		if (showTip && name != null)
		{
			string tip = JsonUtil.getString(GetModuleConfig(), name + ".1");
			if (!string.IsNullOrEmpty(tip))
				OperateAlert.getInstance().show(tip);
		}
		return false;
	}

	public static void OpenFunction(string name, bool isOpen)
	{
		if (isOpen)
			openedFunctions.Add(name);
		else
			openedFunctions.Remove(name);
	}

	/// <summary>
	/// Opens every function of the moduleName config (debug keys).
	/// </summary>
	public static void openAllModule()
	{
		Dictionary<string, object> config = GetModuleConfig();
		if (config == null)
			return;
		foreach (string name in config.Keys)
			openedFunctions.Add(name);
	}

	/// <summary>
	/// A link "module_..." can be followed when the module is a window and its function is open.
	/// </summary>
	public static bool IsCanJump(string url)
	{
		string module = url.Split('_')[0];
		try
		{
			ModuleConfig.getInstance().getModule(module, false);
		}
		catch (KeyNotFoundException)
		{
			return false;
		}
		return IsOpenedFunction(module, true);
	}

	/// <summary>
	/// Windows not listed in ModuleConfig.otherOpenModule (the ones allowed beside others) hide
	/// the main panels while open; the last of them to close shows the panels again.
	/// </summary>
	public static bool isContainIconPanel(string name)
	{
		return iconPanels.Contains(name) || ModuleConfig.otherOpenModule.Contains(name);
	}

	public static void AddIconPanel(string name)
	{
		if (!iconPanels.Contains(name))
			iconPanels.Add(name);
	}

	/// <summary>
	/// Called when a window has finished closing.
	/// </summary>
	public static void removeIcon(string name)
	{
		if (currentCloseingWindowName == name)
			currentCloseingWindowName = "";
		if (iconPanels.Remove(name) && iconPanels.Count == 0)
			AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);
	}

	/// <summary>
	/// The tabbed main windows (ButtonList groups) replace each other: opening one closes the
	/// previous one. The first of them shows before its ButtonList has started (ButtonList.Start
	/// builds the groups), so the windows of the groups are listed here too.
	/// </summary>
	public static bool isContainExpPanel(string name)
	{
		return tabWindows.Contains(name) || ButtonList.isContain(name);
	}

	private static List<string> tabWindows = new List<string>
	{
		"pack", "CompoundWindow", "EquipResolve", "Warehouse", "equipintensify", "equipupgrade", "EquipToOrange",
		"equipwash", "EquipInlay", "EquipInherit", "playerInfo", "skill", "fashion", "wingWindow", "flyUpWindow",
		"ChangeLifeWindow", "friend", "marriage", "Sworn", "mapWorld", "prop", "divine", "ranking", "achievement",
		"cutePet", "mount", "MountEquip", "MountIllusion", "TalismanUpgrade", "TalismanSoul"
	};

	public static void AddPanel(string name)
	{
		expPanels.Remove(name);
		expPanels.Add(name);
	}

	/// <summary>
	/// A closed tabbed window leaves the list; the open window becomes the one before it.
	/// </summary>
	public static void closeWin(string name)
	{
		if (!expPanels.Remove(name))
			return;
		if (windowName == name)
			windowName = expPanels.Count > 0 ? expPanels[expPanels.Count - 1] : "";
	}

	/// <summary>
	/// Depths handed to the main panels, counted from mainUIDepth.
	/// </summary>
	public static int getMainPanelNextDepth()
	{
		return ++mainUIDepth;
	}

	public static bool canSelected(ThingData data)
	{
		return data != null && data.canSelect;
	}

	/// <summary>
	/// Where the object is in the window layer: the point windows opened from it scale from and
	/// back to.
	/// </summary>
	public static MyVector getGoPosInWindow(GameObject go)
	{
		GameObject root = DataUtils.getWindowUIGo;
		Vector3 pos = root != null ? root.transform.InverseTransformPoint(go.transform.position) : go.transform.position;
		return new MyVector(pos);
	}

	public static CustomButton getIcon(GameObject p, string name, string normalPath, string clickPath, string disablePath, int w, int h, int x, int y)
	{
		return UICreate.createCustomButton(p, name, normalPath, clickPath, disablePath, x, y, w, h);
	}

	public static CustomInlayButton getInlayIcon(GameObject p, string name, string normalPath, string clickPath, string disablePath, int w, int h, int x, int y, bool needBold = true)
	{
		CustomInlayButton btn = UICreate.createCustomInlayButton(p, name, normalPath, clickPath, disablePath, x, y, null, "MyUISettings", needBold);
		btn.setSize(w, h);
		return btn;
	}

	/// <summary>
	/// While the map files of the exit's scene are still in the background download (listed for
	/// update and not yet stored), the download is resumed and the exit waits.
	/// </summary>
	public static bool isNeedToLoadNewResources(ExitEffect exit)
	{
		ExitData data = exit.data as ExitData;
		if (data == null || AutoUpdateUtil.isUpdatingBgOver || AutoUpdateUtil.modelUpdateDic.Count == 0)
			return false;
		string folder = "maps/s" + MapUtil.getSceneSrc(data.sceneId) + "/";
		foreach (KeyValuePair<string, AutoUpdateVo> kv in AutoUpdateUtil.modelUpdateDic)
		{
			AutoUpdateVo stored;
			if (kv.Key.Contains(folder) && (!AutoUpdateUtil.allFilesDic.TryGetValue(kv.Key, out stored) || stored.md5 != kv.Value.md5))
			{
				UpdateResourceBackground.continueToUpdate();
				return true;
			}
		}
		return false;
	}
}
