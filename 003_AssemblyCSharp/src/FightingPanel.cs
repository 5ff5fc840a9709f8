/*
 * Pops up a row of clickable icons over a full-screen click catcher. A click on the empty area
 * toggles the panel, and a click on any icon hides it. Icons are laid out as two rows of four,
 * centred near x = 0. addNewIcon places each new icon by its index in the list. ResetAllIconPos
 * later packs only the active icons and resizes the backing sprite to fit one or two rows. The
 * show flag, the icon list and the name-to-position map are shared by the toggle, layout and
 * enable methods.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class FightingPanel {
	private GameObject content;
	public static FightingPanel instance;

	public int x;
	public int y;
	private CustomInlayButton fightingIcon;
	private bool show;

	/// <summary>
	/// One column step is IconWidth + IconPadding = 78, so a row's x positions are -120, -42, 36
	/// and 114.
	/// </summary>
	private int IconWidth = 70;
	private int IconHeight = 74;
	private int IconPadding = 8;
	private List<CustomInlayButton> iconList = new List<CustomInlayButton> ();
	private Dictionary<string, Vector3> iconPosDic = new Dictionary<string, Vector3> ();
	private UISprite bg;
	private UIPanel uiPanel;

	public FightingPanel (GameObject parent, CustomInlayButton Btn) {
		instance = this;
		content = UICreate.createGameObject (parent, 0, 0, 0);
		content.name = "RewardPanel";
		content.gameObject.transform.localScale = Vector3.one;

		bg = UICreate.createUISprite(content, "rewardBlcakBg", 0, 0);
		bg.pivot = UIWidget.Pivot.Bottom;
		bg.transform.localScale = Vector3.one;
		bg.SetDimensions(320, 100);
		bg.transform.localPosition = new Vector3(0, 90, 0);

		// The 1136x640 collider spans the whole panel area, so any click not taken by an icon
		// reaches thisClick and toggles the panel.
		BoxCollider bc = content.gameObject.AddComponent<BoxCollider> ();
		bc.size = new Vector3 (1136, 640, 0);
		bc.center = Vector3.zero;
		UIEventListener listener = content.AddComponent<UIEventListener> ();
		listener.onClick = thisClick;

		uiPanel = content.AddComponent<UIPanel> ();
		uiPanel.depth = PopupUtil.getNewDepth ();
	}

	private void thisClick (GameObject go) {
		showOrHide ();
	}

	/// <summary>
	/// Flips the show flag and each icon's effect, then activates or deactivates the panel. On
	/// opening it re-anchors the background and repacks the icons, because icons may have been
	/// activated or deactivated while the panel was closed.
	/// </summary>
	public void showOrHide () {
		show = !show;
		for (int i = 0, count = iconList.Count; i < count; i++) {
			CustomInlayButton icon = iconList [i];
			icon.setEffectVisible (show);
		}
		SetEnable (show);
		if (show) {
			bg.transform.localPosition = new Vector3(0, 90, 0);
			ResetAllIconPos();
		}
	}

	public CustomInlayButton addNewIcon (string name) {
		Vector2 pos;
		// The slot comes from the total list count, hidden icons included; the fifth icon (count
		// 4) starts the second row at (-120, -40).
		if (iconList.Count < 4) {// stack on bottom of screen
			pos = new Vector3 (-120 + (IconWidth + IconPadding) * iconList.Count, 40, 0);
			bg.SetDimensions (320, 100);
		} else {// add one more line
			pos = new Vector3 (-120 + (IconWidth + IconPadding) * (iconList.Count - 4), -40, 0);
			bg.SetDimensions (320, 180);
		}
		CustomInlayButton icon = MainWinUtil.getInlayIcon (content, name, "icon_"+name, "click_Mask","", IconWidth, IconHeight, (int)pos.x, (int)pos.y);
		icon.setDepth (5);

		icon.onClick = onClickHandler;
		iconPosDic [name] = pos;
		iconList.Add (icon);
		return icon;
	}

	private void RemoveIcon (CustomInlayButton icon) {
		if (icon == null)
			return;

		iconList.Remove (icon);
		icon.dispose ();

		ResetAllIconPos ();
	}

	private void onClickHandler (GameObject go) {
		ActivityIcon icon = go.GetComponent<CustomInlayButton> ();
		MyVector pos = MainWinUtil.getGoPosInWindow(icon.gameObject);
		SetEnable (false);
	}

	/// <summary>
	/// The slot index counts only active icons, so hidden ones leave no gaps. The background height
	/// follows the last active icon placed: 100 for one to four active icons, and 180 from the
	/// fifth on. If no icon is active, the height is left unchanged.
	/// </summary>
	private void ResetAllIconPos () {
		int validCount = iconList.Count;
		Vector2 pos;
		int firstLineCount = 0;
		for (int i = 0; i < validCount; i++) {
			if (iconList [i].gameObject.activeSelf)
			{
				if (firstLineCount<4)
				{
					pos = new Vector3 (-120 + (IconWidth + IconPadding) * firstLineCount, 40, 0);
					bg.SetDimensions (320, 100);
					iconList[i].setLocation (pos.x, pos.y,-10);
					firstLineCount++;
				}
				else
				{
					// From the ninth active icon on, (firstLineCount-4) keeps growing, so further
					// icons continue rightward on the second row instead of wrapping.
					pos = new Vector3 (-120 + (IconWidth + IconPadding) * (firstLineCount-4), -40, 0);
					bg.SetDimensions (320, 180);
					iconList[i].setLocation (pos.x, pos.y,-10);
					firstLineCount++;
				}
			
				iconPosDic [iconList [i].name] = pos;
			}	
		}
	}

	/// <summary>
	/// Also writes show, so a later showOrHide toggles from the state set here. A new depth is
	/// assigned only while the current depth is below 10.
	/// </summary>
	public void SetEnable (bool IsEnable) {
		show = IsEnable;
		content.gameObject.SetActive (IsEnable);
		if (uiPanel.depth < 10) uiPanel.depth = PopupUtil.getNewDepth ();
	}

	public void SetLocation (int x, int y, int z = 0) {
		this.x = x;
		this.y = y;
		content.gameObject.transform.localPosition = new Vector3 (x, y, z);
	}
}
