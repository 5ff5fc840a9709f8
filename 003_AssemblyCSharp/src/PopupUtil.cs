using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// The window stack. Each shown window gets a parent panel under the "window" UI object: a UIPanel
/// whose depth is the next popup depth and a full-screen collider that keeps clicks from the game
/// behind it. A dim layer sits in the top window's panel, behind the window.
/// </summary>
public class PopupUtil
{
	/// <summary>
	/// Last popup depth handed out; windows and their lists draw above it with getNewDepth.
	/// </summary>
	public static int z = 15;
	/// <summary>
	/// Windows shown and not closed since the last reset to 0.
	/// </summary>
	public static int openNum;
	/// <summary>
	/// GameObjects of the open windows, the top one last (windows destroyed with their scene drop
	/// out).
	/// </summary>
	public static List<object> openWinNameList = new List<object>();

	private static Dictionary<GameObject, GameObject> panels = new Dictionary<GameObject, GameObject>();
	private static UISprite transparentBg;
	private static float transparentBgZ;
	private static bool bgHidden;
	private static bool bgWanted;

	public static bool isOpeningWin
	{
		get
		{
			dropDestroyed();
			return openWinNameList.Count > 0;
		}
	}

	public static int getNewDepth()
	{
		return ++z;
	}

	/// <summary>
	/// Puts the window on top: it gets its parent panel on first show (kept while the window is
	/// kept), the panel a new depth, and the dim layer moves behind it.
	/// </summary>
	public static void show(GameObject win)
	{
		GameObject root = DataUtils.getWindowUIGo;
		GameObject panelGo;
		panels.TryGetValue(win, out panelGo);
		Transform parent = win.transform.parent;
		if (panelGo == null && (parent == null || (root != null && parent == root.transform)))
		{
			panelGo = new GameObject(win.name + "Panel");
			if (root != null)
			{
				panelGo.layer = root.layer;
				panelGo.transform.parent = root.transform;
			}
			panelGo.transform.localPosition = Vector3.zero;
			panelGo.transform.localScale = Vector3.one;
			panelGo.AddComponent<UIPanel>();
			BoxCollider box = panelGo.AddComponent<BoxCollider>();
			box.size = new Vector3(GlobalVar.fullScreenWidth, GlobalVar.fullScreenHeight, 0);
			win.layer = panelGo.layer;
			win.transform.parent = panelGo.transform;
			win.transform.localPosition = Vector3.zero;
			win.transform.localScale = Vector3.one;
			panels[win] = panelGo;
			parent = panelGo.transform;
		}
		if (parent != null)
		{
			parent.gameObject.SetActive(true);
			UIPanel panel = parent.GetComponent<UIPanel>();
			if (panel != null)
				panel.depth = getNewDepth();
		}
		win.SetActive(true);
		openWinNameList.Remove(win);
		openWinNameList.Add(win);
		openNum++;
		bgHidden = false;
		placeBg();
	}

	/// <summary>
	/// Takes the window off the stack. A disposed window is destroyed with its panel and its
	/// ModuleConfig entry is reset, so the next open builds a new one; otherwise it is hidden.
	/// </summary>
	public static void close(GameObject win, bool isDispose)
	{
		if (win == null)
			return;
		if (openWinNameList.Remove(win) && openNum > 0)
			openNum--;
		GameObject panelGo;
		panels.TryGetValue(win, out panelGo);
		if (transparentBg != null && panelGo != null && transparentBg.transform.parent == panelGo.transform)
			transparentBg.transform.parent = panelGo.transform.parent;
		if (isDispose)
		{
			panels.Remove(win);
			ModuleConfig.getInstance().removeModule(win.name);
			Object.Destroy(panelGo != null ? panelGo : win);
		}
		else if (panelGo != null)
		{
			panelGo.SetActive(false);
		}
		else
		{
			win.SetActive(false);
		}
		bgHidden = false;
		placeBg();
	}

	/// <summary>
	/// Closes every open window the way its close button does.
	/// </summary>
	public static void closeAllWin()
	{
		object[] wins = openWinNameList.ToArray();
		for (int i = wins.Length - 1; i >= 0; i--)
		{
			GameObject win = wins[i] as GameObject;
			Popup popup = win != null ? win.GetComponent<Popup>() : null;
			if (popup != null && popup.isShow)
				popup.destroy();
			else
				close(win, true);
		}
	}

	/// <summary>
	/// z of the dim layer; things shown over it use it.
	/// </summary>
	public static float lastGayZ()
	{
		return transparentBgZ;
	}

	public static void showTransparentBg(int z, bool isShow)
	{
		transparentBgZ = z;
		bgWanted = isShow;
		bgHidden = false;
		placeBg();
	}

	public static void SetTransparentBgZ(int z)
	{
		transparentBgZ = z;
		placeBg();
	}

	public static void SetTransparentBgAlpha(float alpha)
	{
		getBg().alpha = alpha;
	}

	public static void hideBg()
	{
		bgHidden = true;
		placeBg();
	}

	private static UISprite getBg()
	{
		if (transparentBg == null)
		{
			GameObject go = new GameObject("transparentBg");
			transparentBg = go.AddComponent<UISprite>();
			transparentBg.atlas = MyUISettings.atlas;
			transparentBg.spriteName = "black_bg";
			transparentBg.type = UISprite.Type.Sliced;
			transparentBg.color = new Color(0f, 0f, 0f, 0.5f);
			transparentBg.depth = -10;
		}
		return transparentBg;
	}

	/// <summary>
	/// The dim layer covers the screen behind the top window; with no window open it shows only
	/// while showTransparentBg asked for it. hideBg hides it until the next window opens or closes.
	/// </summary>
	private static void placeBg()
	{
		dropDestroyed();
		UISprite bg = getBg();
		GameObject top = openWinNameList.Count > 0 ? openWinNameList[openWinNameList.Count - 1] as GameObject : null;
		GameObject root = DataUtils.getWindowUIGo;
		Transform holder = top != null && top.transform.parent != null ? top.transform.parent : (root != null ? root.transform : null);
		if (holder != null)
		{
			bg.gameObject.layer = holder.gameObject.layer;
			bg.transform.parent = holder;
		}
		bg.SetDimensions((int)GlobalVar.fullScreenWidth + 200, (int)GlobalVar.fullScreenHeight + 200);
		bg.transform.localScale = Vector3.one;
		bg.transform.localPosition = new Vector3(0, 0, transparentBgZ);
		bg.gameObject.SetActive(!bgHidden && (top != null || bgWanted));
	}

	private static void dropDestroyed()
	{
		openWinNameList.RemoveAll(delegate(object o) { return (o as GameObject) == null; });
	}
}
