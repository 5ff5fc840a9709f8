/*
 * Builds a horizontal strip of menu buttons from entries of the form "moduleId:iconName", such as
 * the SOCIALIZE and JEWEL_BOX lists. Each button is named after its icon name, and a click opens
 * the matching module through a menuOpen notification. folded toggles the strip. Each time the
 * strip opens, update shows only unlocked buttons, packs them left to right and sizes the
 * background to fit.
 */
using AssemblyCSharp;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BottomMenuNode
{
	public static List<string> SOCIALIZE;
	public static List<string> JEWEL_BOX;
	private List<string> icons;
	private GameObject content;
	private UISprite bg;
	static BottomMenuNode()
	{
		List<string> socialize = new List<string>();
		// The number before the colon is the tip module id looked up in TipsIconVo.tipsStatue. The
		// part after the colon is the button and sprite name.
		socialize.Add("1045:friend");
		socialize.Add("0:rank");
		socialize.Add("1005:achievement");
		BottomMenuNode.SOCIALIZE = socialize;
		List<string> jewelBox = new List<string>();
		jewelBox.Add("0:talisman");
		BottomMenuNode.JEWEL_BOX = jewelBox;
	}
	public BottomMenuNode(GameObject parent, List<string> list)
	{
		this.icons = list;
		this.content = UICreate.createGameObject(parent, 0f, 0f, 0f);
		this.bg = UICreate.createUISprite(this.content, "rewardBlcakBg", 0f, 0f, null, null, 0);
		this.bg.pivot = UIWidget.Pivot.Left;
		for (int i = 0; i < this.icons.Count; i++)
		{
			string iconName = this.icons[i].Split(new char[]
			{
				':'
			})[1];
			CustomInlayButton inlayIcon = MainWinUtil.getInlayIcon(this.content, iconName, "expBtnNormal", "expBtnSelect", "", 78, 78, 0, 0, true);
			inlayIcon.setDepth(1);
			inlayIcon.onClick = new UIEventListener.VoidDelegate(this.onClick);
			UISprite uISprite = UICreate.createUISprite(inlayIcon.gameObject, "icon_" + iconName, 0f, 0f, null, null, 0);
			uISprite.depth = 2;
		}
	}
	private void onClick(GameObject g)
	{
		// rank and talisman open modules under different names. Any other button opens the module
		// with the same name as the button.
		if (g.name == "rank")
		{
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("ranking", 0, 0, null));
		}
		else
		{
			if (g.name == "talisman")
			{
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("TalismanUpgrade", 0, 0, null));
			}
			else
			{
				AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam(g.name, 0, 0, null));
			}
		}
	}
	public bool isOpen()
	{
		// Checks the raw icon names, without the level rule for rank or the talisman mapping that
		// the private isOpen uses.
		for (int i = 0; i < this.icons.Count; i++)
		{
			if (MainWinUtil.IsOpenedFunction(this.icons[i].Split(new char[]
			{
				':'
			})[1], false))
			{
				return true;
			}
		}
		return false;
	}
	public void setLocation(Vector3 p)
	{
		// The background's pivot is at its left edge, so shifting left by half its width centers
		// the strip on p. For example, a width of 300 moves the strip 150 to the left.
		this.content.transform.localPosition = p + new Vector3(-this.bg.width / 2, 0f, 0f);
	}
	public void setVisible(bool b)
	{
		this.content.SetActive(b);
	}
	public void folded()
	{
		this.content.SetActive(!this.content.activeSelf);
		if (this.content.activeSelf)
		{
			this.update();
		}
	}
	private void update()
	{
		int num = 0;
		for (int i = 0; i < this.icons.Count; i++)
		{
			string[] array = this.icons[i].Split(new char[]
			{
				':'
			});
			string tipModuleId = array[0];
			string iconName = array[1];
			if (TipsIconVo.tipsStatue.ContainsKey(int.Parse(tipModuleId)))
			{
				this.content.transform.Find(iconName).GetComponent<CustomInlayButton>().ShowTips(TipsIconVo.tipsStatue[int.Parse(tipModuleId)] == 1);
			}
			// Locked buttons are hidden but still placed in the next free slot, and the next
			// unlocked button then takes that slot. Example: friend open, rank locked and
			// achievement open gives x values of 50, 150 (hidden) and 150, and a background width
			// of 200.
			this.content.transform.Find(iconName).gameObject.SetActive(this.isOpen(iconName));
			this.content.transform.Find(iconName).GetComponent<CustomInlayButton>().setLocation(num * 100 + 50f, 0f, -10f);
			if (this.isOpen(iconName))
			{
				num++;
			}
		}
		this.bg.width = num * 100;
		this.bg.transform.localPosition = Vector3.zero;
	}
	private bool isOpen(string module)
	{
		if (module == "rank")
		{
			// rank unlocks at player level 30 instead of through the function table.
			return PlayerData.getInstance().data.lvl >= 30;
		}
		if (module == "talisman")
		{
			module = "TalismanUpgrade";
		}
		return MainWinUtil.IsOpenedFunction(module, false);
	}
}
